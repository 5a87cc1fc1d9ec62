/*
 * Supports the structured-form EMR screens. It lists the forms a user may open on a date, fills an
 * EMRChartFormsModel with personal, insurance, reception, doctor and admission data, and turns
 * form attributes whose names start with CS into values written into spread cells. Form templates
 * arrive as bytes or XML strings and are written under the application's temp folder as
 * F<code>.ss7 or F<code>.xml, which are then loaded into a spread or searched for attributes. Save
 * ties these together: it checks certification, refreshes the form settings on the key, chooses
 * between updating and creating a record, then stores the chart-form row, the compressed spread
 * with any images, the auto-load field values and the logs. Delete removes the same kinds of
 * records, logging each one first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using lanviNix.Cert;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using static lanviNix.clsCert;
using System.Xml;
using static Spread_Utility.SpreadUtility;
using cspRepositories.EMR;
using System.Runtime.CompilerServices;

/// <summary>
/// 정형서식에서 사용하는 모듈입니다. (서식 저장, xml 형태의 string 파일, 이미지 파일 불러오기, 이미지 파일 생성)
/// </summary>
/// 
namespace lanviNix
{
  public partial class EMRFormData
  {
    /// <summary>
    /// Holds the code and display name of one form as GetMrFormList builds it; both are trimmed,
    /// and a DB null column gives an empty string rather than null.
    /// </summary>
    public struct EMRFormModel
    {
      public string mrfCode;
      public string mrfName;
    }

    /// <summary>
    /// 지정된 파일들을 삭제합니다. (오류는 무시합니다.)
    /// </summary>
    public static void DeleteFiles(params string[] FullFileArr)
    {
      // Each path is handled on its own, so a failure on one (locked file, bad path, no
      // permission) is swallowed and the loop goes on to the next; passing no arguments does
      // nothing.
      foreach (string fullFile in FullFileArr)
      {
        try
        {
          // CompareString treats null the same as an empty string, so both null and "" entries are
          // skipped before File.Exists is consulted.
          if (Operators.CompareString(fullFile, "", false) == 0)
          {
            continue;
          }
          if (File.Exists(fullFile)) File.Delete(fullFile);
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Returns the forms linked through emrusersform whose mrform validity window covers ymd,
    /// optionally narrowed to one user and by extra SQL, in euf_seq order. ymd is compared as text,
    /// so it must use the same layout as mrf_symd and mrf_eymd for the range test to hold.
    /// </summary>
    public static List<EMRFormModel> GetMrFormList(string ymd, string userID = null, string whereQuery = null)
    {
      var listEmrform = new List<EMRFormModel>();
      // DISTINCT collapses repeated code/name pairs, which arise when several users link the same
      // form and no user filter is applied.
      string sqlstring = $@"
SELECT DISTINCT euf_mrfcode, euf_mrfname FROM emrusersform
INNER JOIN mrform 
ON euf_mrfcode = mrf_code 
WHERE mrf_symd <= '{SqlEscape(ymd)}' 
AND mrf_eymd >= '{SqlEscape(ymd)}' ";

      // Strings.Trim returns "" for null, so both a null and a blank userID skip the per-user
      // filter and list forms linked to any user.
      if (Strings.Trim(userID) != "")
      {
        sqlstring += $@"
AND euf_user = '{SqlEscape(userID)}' ";
      }

      // whereQuery is appended as raw SQL right after the date conditions and before ORDER BY, so
      // it must carry its own leading AND or OR; an empty string adds nothing.
      if (whereQuery != null)
      {
        sqlstring += $@"{whereQuery}";
      }
      sqlstring += " ORDER BY euf_seq ASC ";

      // The query runs against the emr database on the shared connection; when no rows match, an
      // empty list is returned, not null.
      DataTable dt = modCommon.My_SELECT(modCommon.myCon, sqlstring, "emr");
      if (dt.Rows.Count > 0)
      {
        for (int i = 0; i <= dt.Rows.Count - 1; i++)
        {
          DataRow dr = dt.Rows[i];
          // Adding "" to the column value turns DBNull into an empty string before trimming, so a
          // null code or name becomes an empty field instead of throwing.
          EMRFormModel emrform = new EMRFormModel()
          {
            mrfCode = Strings.Trim((dr["euf_mrfcode"] + "")),
            mrfName = Strings.Trim((dr["euf_mrfname"] + "")),
          };


          listEmrform.Add(emrform);
        }
      }
      dt.Dispose();
      return listEmrform;
    }

    #region ecfKey modelView에 값 넣기

    /// <summary>
    /// Fills ecfKey from four lookups keyed by its Chart, Ymd, Saup, Yuhyung and Jinchal, which the
    /// caller must already have set; none of these methods sets Yuhyung. Order matters: BhSeek
    /// writes Jdymd and jdTime from Ymd and the current clock, and JdSeek then overwrites both from
    /// reception data, so running JdSeek first would leave the clock values in place.
    /// </summary>
    public static void SetEMRChartFormModel_Injuk(ref EMRChartFormsModel ecfKey)
    {
      // 인적사항
      WjSeek(ref ecfKey);
      // 보험정보
      BhSeek(ref ecfKey);
      // 접수정보
      JdSeek(ref ecfKey);
      // 진료과별 정보
      DoctorSeek(ref ecfKey);
    }

    /// <summary>
    /// Copies admission data for the chart on Ymd into the key. BsCode is looked up only when an
    /// admission date was found; without one it becomes "" instead of keeping a value from an
    /// earlier call.
    /// </summary>
    public static void SetEMRChartFormModel_It(ref EMRChartFormsModel ecfKey)
    {
      clsIt.Itch mit = clsIt.GetIbwonData(ecfKey.Chart, ecfKey.Ymd, "it_ibymd, it_teymd, it_ibtime, it_tetime");
      ecfKey.Ibymd = mit.ibYmd;
      ecfKey.BsCode = Conversions.ToString(Operators.CompareString(mit.ibYmd, "", false) == 0 ? "" : clsIt.GetBsCode(ecfKey.Chart, ecfKey.Ymd, mit.ibYmd));
      ecfKey.Teymd = mit.teYmd;
      ecfKey.ibTime = mit.ibTime;
      ecfKey.teTime = mit.teTime;
    }

    #endregion

    #region xml 형태의 file 초반 생성
    /// <summary>
    /// Writes xmlStr to StartupPath\temp\F&lt;mrfCode&gt;.xml using Encoding.Default and returns
    /// that path. A blank or null string (Trim gives "" for null) writes nothing and returns "".
    /// The temp folder must already exist, or the FileStream constructor throws.
    /// </summary>
    public static string XmlFileCreate(string mrfCode, string xmlStr)
    {
      if (Strings.Trim(xmlStr) == "")
      {
        return "";
      }

      string xmlFile = $@"{Application.StartupPath}\temp\F{mrfCode}.xml";
      // The old file is removed first because OpenOrCreate does not truncate: writing a shorter
      // string over a longer file would otherwise leave the old file's trailing bytes after the
      // new content.
      if (File.Exists(xmlFile)) File.Delete(xmlFile);

      using (FileStream xml = new FileStream(xmlFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
      {
        xml.Write(Encoding.Default.GetBytes(xmlStr), 0, Encoding.Default.GetBytes(xmlStr).Length);
        xml.Close();
      }
      return xmlFile;
    }
    #endregion
    #region fss 불러오기 / file 생성

    /// <summary>
    /// .ss7 의 기록을 불러옵니다.
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="srcFile"></param>
    /// <param name="AllowCellOverFlow"></param>
    /// <returns></returns>
    public static bool LoadFssFile(FpSpread spr, string srcFile, bool AllowCellOverFlow)
    {
      // A missing file returns false before the spread is touched, so the caller's sheet keeps its
      // current content and settings.
      if (!File.Exists(srcFile))
      {
        return false;
      }

      // The kind of file is taken from the last four characters in upper case: "a.xls" gives
      // ".XLS" and "a.xlsx" gives "XLSX", and both open as Excel; ".SS7" opens a native spread
      // file. Any other ending opens nothing, yet the steps below still adjust the current active
      // sheet and the method returns true.
      string ext = Strings.UCase(Strings.Right(srcFile, 4));
      if (Operators.CompareString(ext, ".XLS", false) == 0 | Operators.CompareString(ext, "XLSX", false) == 0)
      {
        spr.OpenExcel(srcFile, "");
      }
      else if (Operators.CompareString(ext, ".SS7", false) == 0)
      {
        spr.Open(srcFile);

      }

      // The header settings apply only to the sheet that is active after loading, not to other
      // sheets in a multi-sheet file.
      SheetView sheet = spr.ActiveSheet;
      sheet.RowHeader.Visible = false;
      sheet.ColumnHeader.Visible = false;

      // validation error 해결책
      // 때에 따라 validation error가 납니다.
      // 임시로 spr의 맨 오른쪽 맨 아래 셀을 체크하여
      // null 이거나 비어 있는 문자열인 경우 공백을 넣어 오류를 방지하도록 설정합니다.
      var lastCell = sheet.Cells[sheet.RowCount - 1, sheet.ColumnCount - 1];
      // Only a null or empty-string value is padded with one space; any other value, including a
      // non-string one, is left alone. The index uses RowCount - 1 and ColumnCount - 1, so the
      // sheet must have at least one row and one column.
      if (lastCell.Value == null || (lastCell.Value is string && (string)lastCell.Value == ""))
      {
        lastCell.Value = " ";
      }

      // 복사하기 스크립트 안되는 현상 방지
      spr.GetInputMap(InputMapMode.WhenFocused).Put(new Keystroke(Keys.C, Keys.Control),
        RuntimeHelpers.GetObjectValue(SpreadActions.ClipboardCopy));

      // Overflow is set last from the caller's flag; SetEMRChartFormModel_MRFormSetting stores a
      // value of this kind in ecfKey.AllowCellOverFlow, true only when mrf_etc6 starts with "1".
      spr.AllowCellOverflow = AllowCellOverFlow;
      return true;
    }

    /// <summary>
    /// Turns stored form bytes into StartupPath\temp\F&lt;mrfCode&gt;.ss7 and returns that path for
    /// LoadFssFile. HTML.SpreadSaveToFile writes to the same path, so loading and saving one form
    /// code share and overwrite a single temp file.
    /// </summary>
    public static string FssFileCreate(object FssBuf,  string mrfCode, string mrfEtc3)
    {
      string fssFile = Application.StartupPath + "\\temp\\F" + mrfCode + ".ss7";
      // A null buffer returns null before anything is deleted, so an existing file for the code
      // stays on disk. A non-null FssBuf that is not a byte array throws InvalidCastException at
      // the casts below.
      if (FssBuf == null)
      {
        return null;
      }

      if (File.Exists(fssFile)) File.Delete(fssFile);

      // A trimmed mrf_etc3 equal to "2" marks the bytes as compressed, and they are expanded into
      // the file; any other value, including null or blank, writes the bytes unchanged.
      if (Operators.CompareString(Strings.Trim(mrfEtc3), "2", false) == 0)
      {
        modCommon.DecompressFile_FromByte((Byte[])FssBuf, fssFile);
      }
      else
      {
        WriteAllBytes(fssFile, (Byte[])FssBuf);
      }
      return fssFile;
    }

    /// <summary>
    /// Replaces the file at Path with buf and reports the outcome as a bool instead of throwing:
    /// any exception from the delete or the write, such as a missing folder, a locked file or a
    /// null buffer, returns false.
    /// </summary>
    public static bool WriteAllBytes(string Path, byte[] buf)
    {
      try
      {
        if(File.Exists(Path))
        {
          File.Delete(Path);
        }
        System.IO.File.WriteAllBytes(Path, buf);
      }
      catch (Exception)
      {
        
        return false;
      }

      return true;
    }
    #endregion

    /// <summary>
    /// MRFORM의 유효기준 구분에 따라 유효기간이 저장됩니다.
    /// </summary>
    public static void GetYuhyoDate(string Chart, string Ymd, string YuhyoGubun, int YuhyoValue, ref DateTime sDate, ref DateTime eDate)
    {
      // The digits of Ymd are reshaped by the mask, so an eight-digit yyyyMMdd value becomes
      // yyyy-MM-dd text before ToDate; a value that does not form a real date makes ToDate throw.
      sDate = Conversions.ToDate(Strings.Format(Conversion.Val(Ymd), "0000-00-00"));
      // eDate stays DateTime.MinValue for any YuhyoGubun other than 1 to 4, and for gubun 1 when
      // the chart has no admission on Ymd.
      eDate = DateTime.MinValue;
      double num = Conversion.Val(YuhyoGubun);
      // YuhyoGubun is read with Val, so " 2" and "2abc" both pick the year branch, and a blank or
      // non-numeric value gives 0. Branches 2 to 4 add YuhyoValue years, months or days to sDate
      // and step back one day, which makes the end inclusive: 1 month from the first of a month
      // ends on that month's last day, and 7 days from a given day end six days later.
      if (num == 1d)
      {
        // 입원기간 적용인 경우
        clsIt.Itch mit = clsIt.GetIbwonData(Chart, Ymd, "it_ibymd, it_teymd");
        // With an admission found, the period starts at the admission date instead of Ymd and ends
        // at the discharge date; an empty or invalid discharge date counts as still admitted and
        // ends the period at 9999-12-31.
        if (Operators.CompareString(mit.ibYmd, "", false) != 0)
        {
          sDate = Conversions.ToDate(Strings.Format(Conversion.Val(mit.ibYmd), "0000-00-00"));
          if (Information.IsDate(Strings.Format(Conversion.Val(mit.teYmd), "0000-00-00")))
          {
            eDate = Conversions.ToDate(Strings.Format(Conversion.Val(mit.teYmd), "0000-00-00"));
          }
          else
          {
            eDate = Conversions.ToDate("9999-12-31");
          }
        }
      }
      else if (num == 2d)
      {
        // 년 단위
        eDate = sDate.AddYears(YuhyoValue).AddDays(-1d);
      }
      else if (num == 3d)
      {
        // 월 단위
        eDate = sDate.AddMonths(YuhyoValue).AddDays(-1d);
      }
      else if (num == 4d)
      {
        // 일 단위
        eDate = sDate.AddDays(YuhyoValue).AddDays(-1d);
      }

    }

    /// <summary>
    /// Reads the form's stored mrf_xml and writes it to the temp XML file, handing the path back
    /// through xmlpFile. Any exception is logged and returns false; a blank stored XML still
    /// returns true but leaves xmlpFile as "".
    /// </summary>
    static bool LoadPreviewFile(string mrfCode, ref string xmlpFile)
    {
      try
      {
        var model = MRFormData.GetModel(mrfCode, "mrf_xml", null);
        xmlpFile = XmlFileCreate(mrfCode, model.xml);
      }
      catch (Exception ex)
      {
        modCommon.ErrLog2(ex.Message, true);
        return false;
      }

      return true;
    }

    #region SetEMRChartFormModel에서 이용하는 함수
    /// <summary>
    /// Copies personal data for ecfkey.Chart. The jumin column is requested through the SQL text
    /// that modCommon.Decryptsql returns, placed in the column list next to the plain columns.
    /// </summary>
    static void WjSeek(ref EMRChartFormsModel ecfkey)
    {
      var wjModel = WjData.GetModel(ecfkey.Chart,
        $@"wj_birthday, wj_post, wj_bunji, wj_juso, wj_fymd, wj_tel, wj_hptel, wj_enctype, {modCommon.Decryptsql("wj_jumin", "wj_jumin")}",
        null, false
        );

      ecfkey.Jumin = wjModel.jumin;
      ecfkey.Birth = wjModel.birthday;
      ecfkey.Post = wjModel.post;
      ecfkey.Bunji = wjModel.bunji;
      ecfkey.Juso = wjModel.juso;
      ecfkey.Fymd = wjModel.fymd;
      ecfkey.Tel = wjModel.tel;
      ecfkey.HpTel = wjModel.hptel;
    }

    /// <summary>
    /// Copies insurance data from the BhData record chosen by GetModel_LastYmd for Chart and Ymd,
    /// then derives display names. For Yuhyung "05" it adds the Jongbl name, and for "07" and "08"
    /// it maps the same upchemyung, saupkiho, sagoymd and okymd columns onto different key fields.
    /// </summary>
    static void BhSeek(ref EMRChartFormsModel ecfkey)
    {
      var bhModel = BhData.GetModel_LastYmd(ecfkey.Chart, ecfkey.Ymd,
      $@"bh_saupkiho, bh_piboname, bh_jungno, bh_jongbl, bh_kwange, bh_upchemyung, bh_sungkiho, bh_sagoymd, bh_okymd, bh_enctype, {modCommon.Decryptsql("bh_pibojumin", "bh_pibojumin")}");

      ecfkey.YuhyungName = YuhyungNameSeek(ecfkey.Yuhyung);
      ecfkey.Saupkiho = bhModel.saupkiho;
      // Must follow the Saupkiho copy on the previous line; SaupNameSeek returns null, not "",
      // when no jh row matches.
      ecfkey.SaupName = SaupNameSeek(ecfkey.Saupkiho);
      ecfkey.Piboname = bhModel.piboname;
      ecfkey.PiboJumin = bhModel.pibojumin;
      ecfkey.Jungno = bhModel.jungno;
      ecfkey.Jongbl = bhModel.jongbl;
      // JongName is cleared first so that a key already holding a name does not keep it for a type
      // other than "05".
      ecfkey.JongName = "";
      if (Operators.CompareString(Strings.Trim(ecfkey.Yuhyung), "05", false) == 0)
      {
        ecfkey.JongName = JongNameSeek(ecfkey.Jongbl);
      }
      ecfkey.Kwangye = bhModel.kwange;
      // For "07" the upchemyung column is read as the car number and saupkiho as Gahaeja, while
      // for "08" the same columns fill Upchemyung and Sungkiho; any other type leaves all eight of
      // these key fields unchanged.
      if (Operators.CompareString(Strings.Trim(ecfkey.Yuhyung), "07", false) == 0)
      {
        // 자동차보험
        ecfkey.CarNO = bhModel.upchemyung;
        ecfkey.Gahaeja = bhModel.saupkiho;
        ecfkey.SagoDate = bhModel.sagoymd;
        ecfkey.SagoTime = bhModel.okymd;
      }
      else if (Operators.CompareString(Strings.Trim(ecfkey.Yuhyung), "08", false) == 0)
      {
        // 산재보험
        ecfkey.Upchemyung = bhModel.upchemyung;
        ecfkey.Sungkiho = bhModel.saupkiho;
        ecfkey.Sagoymd = bhModel.sagoymd;
        ecfkey.Okymd = bhModel.okymd;
      }
      // When reached through SetEMRChartFormModel_Injuk, JdSeek runs next and replaces both
      // values. jdTime is the current clock as HHmmss, so 14:05:09 gives "140509".
      ecfkey.Jdymd = ecfkey.Ymd;
      ecfkey.jdTime = Strings.Format(DateTime.Now, "HHmmss");
    }

    /// <summary>
    /// Takes the first row JdData returns for the key's Saup, Chart, Ymd, Yuhyung and Jinchal; with
    /// no rows a new JdModel supplies the values, so Jdymd and jdTime are overwritten either way.
    /// </summary>
    static void JdSeek(ref EMRChartFormsModel ecfkey)
    {
      List<JdModel> jdList = JdData.GetList("jd_ymd, jd_time", ecfkey.Saup, ecfkey.Chart, ecfkey.Ymd, ecfkey.Yuhyung, ecfkey.Jinchal, null);
      JdModel jdModel = jdList.Count > 0 ? jdList[0] : new JdModel();

      ecfkey.Jdymd = jdModel.ymd;
      ecfkey.jdTime = jdModel.time;
    }

    /// <summary>
    /// Copies the doctor's fields for Jinchal on Ymd. KwamokNameSeek receives doctor.kwamok by
    /// reference after it has already been copied to ecfkey.Kwamok, so any change the call makes to
    /// it does not reach the key.
    /// </summary>
    static void DoctorSeek(ref EMRChartFormsModel ecfkey)
    {
      clsKicho.DoctorStruct doctor = clsKicho.GetDoctorInfo(ecfkey.Jinchal, ecfkey.Ymd,
        new string[] { "doctor_name", "doctor_myung", "doctor_meonheo", "doctor_kwamok", "doctor_etc4", "doctor_etc5" });

      ecfkey.Doctor = doctor.name;
      ecfkey.License = doctor.meonheo;
      ecfkey.JinchalMyung = doctor.myung;
      ecfkey.Kwamok = doctor.kwamok;
      ecfkey.KwamokName = modCommon.KwamokNameSeek(modCommon.myCon, ref doctor.kwamok);
      ecfkey.SpecialLicense = doctor.etc4;
      ecfkey.DoctorEng = doctor.etc5;
    }
    /// <summary>
    /// Maps a trimmed Yuhyung code to its display name: "04" through "09" each have a label, and
    /// any other code, blank or null gives "".
    /// </summary>
    static string YuhyungNameSeek(string Yuhyung)
    {
      string value = "";
      string a = Strings.Trim(Yuhyung);
      if( Operators.CompareString(a, "04", false) == 0 )
      {
        value = "건강보험";
      }
      else if( Operators.CompareString(a, "05", false) == 0 )
      {
        value = "의료급여";
      }
      else if( Operators.CompareString(a, "06", false) == 0 )
      {
        value = "일반환자";
      }
      else if ( Operators.CompareString(a, "07", false) == 0 )
      {
        value = "자동차보험";
      }
      else if (  Operators.CompareString(a, "08", false) == 0 )
      {
        value = "산재보험";
      }
      else if( Operators.CompareString(a, "09", false) == 0 )
      {
        value = "보험100%";
      }
      return value;
    }

    /// <summary>
    /// Looks up jh_saupmyung for a saupkiho in the database named by WSREC.DBDir and returns the
    /// trimmed first match, or null when none exists.
    /// </summary>
    static string SaupNameSeek(string Saupkiho)
    {
      string result = null;
      string sqlstring = $@"
SELECT jh_saupmyung FROM jh 
WHERE jh_saupkiho = '{SqlEscape(Saupkiho)}' ";

      DataTable tmpdt = modCommon.My_SELECT(modCommon.myCon, sqlstring, modCommon.WSREC.DBDir);
      if (tmpdt.Rows.Count > 0)
      {
        result = Strings.Trim((tmpdt.Rows[0]["jh_saupmyung"] + ""));
      }
      tmpdt.Dispose();

      return result;
    }

    /// <summary>
    /// Maps a trimmed Jongbl code to its label; only "1", "2", "4", "7" and "9" have one, so a code
    /// such as "3" gives "".
    /// </summary>
    static string JongNameSeek(string Jongbl)
    {
      string value = "";
      string a = Strings.Trim(Jongbl);
      if( Operators.CompareString(a, "1", false) == 0 )
      {
        value = "1종";
      }
      else if( Operators.CompareString(a, "2", false) == 0 )
      {
        value = "2종";
      }
      else if( Operators.CompareString(a, "4", false) == 0 )
      {
        value = "행려";
      }
      else if( Operators.CompareString(a, "7", false) == 0 )
      {
        value = "2종장애";
      }
      else if( Operators.CompareString(a, "9", false) == 0 )
      {
        value = "외국인/노숙자";
      }
      return value;
    }
    #endregion


    #region 별표서식 입력정보 가져오기

    /// <summary>
    /// Returns one column from the first returned operation row for the chart where op_y_symd,
    /// op_symd or op_h_symd equals Ymd and op_dc is not '1'. Index 1, 2 or 3 picks the column
    /// listed under that case, and 0 or any other value falls back to op_susulmyung. With no match
    /// the result is "".
    /// </summary>
    static string GetOperationData(string Chart, string Ymd, int Index = 0)
    {
      string result = "";

      string itemName = "op_susulmyung";
      switch (Index)
      {
        case 1:
          itemName = "op_jindanmyung";
          break;

        case 2:
          itemName = "op_doctorname";
          break;

        case 3:
          itemName = "op_doctor";
          break;
      }

      string sqlstring = $@"
        SELECT {itemName} FROM operation 
        WHERE op_chart = '{SqlEscape(Chart)}'
        AND (
                op_y_symd = '{SqlEscape(Ymd)}'
                OR op_symd = '{SqlEscape(Ymd)}'
                OR op_h_symd = '{SqlEscape(Ymd)}'
        )
        AND op_dc <> '1' ";

      DataTable tmpdt = modCommon.My_SELECT(modCommon.myCon, sqlstring, modCommon.WSREC.DBDir);
      if (tmpdt.Rows.Count > 0)
      {
        result = Strings.Trim((tmpdt.Rows[0][0] + ""));
      }
      tmpdt.Dispose();

      // For Index 3 the op_doctor value is passed to doctorNameSeek with Ymd and its result is
      // returned instead; an empty value skips that lookup.
      if(result != "" && Index == 3)
      {
        result = modCommon.doctorNameSeek(result, Ymd);
      }

      return result;
    }
    #endregion

    /// <summary>
    /// XmlElement에 속성을 추가하고 값을 지정합니다.
    /// </summary>
    public static void InsertAttribute(XmlDocument oDom, XmlElement oNode, string AttrName, string AttrValue)
    {
      // SetNamedItem replaces any attribute already on the node under the same name. The value is
      // set on the same attribute object afterwards, so it still appears on the node. oDom must
      // own oNode, because an attribute created by another document cannot be attached.
      XmlAttribute attr = oDom.CreateAttribute(AttrName);
      oNode.Attributes.SetNamedItem(attr);
      attr.Value = AttrValue;
    }

    /// <summary>
    /// Null becomes "" before escaping, so a null argument yields an empty '' literal.
    /// MySqlHelper.EscapeString escapes quote and backslash characters, and its result is meant
    /// only for the single-quoted literals built in this class.
    /// </summary>
    static string SqlEscape(string value)
    {
      return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
    }

    #region 속성값 저장
    /// <summary>
    /// Describes one form element as InjukInsert and ElementValueInsert use it: Name drives the CS
    /// value lookup and becomes the cell Tag, Type picks the cell kind, Row and Col locate the cell
    /// (zero- or one-based depending on NewGubun), Size caps text length and Value holds the text
    /// written.
    /// </summary>
    public struct FormAttribute
    {
      public string mraCode;
      public string mrdName;
      public string Name;
      public string Type;
      public string inputType;
      public string Value;
      public int Row;
      public int Col;
      public int Size;
      public string MultiLine;
      public string Items;
      public string Formula;
    }
    #endregion

    #region 이미지 파일로 만들기(정형서식 이미지 처리 안됨) - Image 클래스를 사용합니다.

    #region HTM/HTML/XMLS 파일에 대한 공통사항

    /// <summary>
    /// htm/html 파일에 대한 상호보환적인 메소드
    /// </summary>
    public partial class HTML
    {
      /// <summary>
      /// 스프레드를 FSS 파일로 저장합니다.
      /// </summary>
      public static string SpreadSaveToFile(FpSpread spr, string mrfCode)
      {
        // Saves the whole spread to the same temp .ss7 path that FssFileCreate uses, replacing the
        // file loaded for that form; Save then compresses this file for storage. The temp folder
        // must already exist.
        var FssFile = $@"{Application.StartupPath}\temp\F{mrfCode}.ss7";
        spr.Save(FssFile, false);
        return FssFile;
      }



      /// <summary>
      /// Builds the next yearly serial number for a form. The first four characters of Ymd form the
      /// year prefix, the largest emrf_etc1 among rows whose emrf_ymd starts with that prefix is
      /// read, and one is added. With no rows the result is the prefix followed by 000001; a stored
      /// maximum of YYYY000041 becomes YYYY000042.
      /// </summary>
      public static string GetMaxYeonNO(string Ymd, string mrfCode)
      {
        string tmpymd = Strings.Left(Ymd, 4);
        string result = tmpymd + "000001";
        EMRF_Model emrfMaxModel = EMRF_Data.GetModel(mrfCode, 0L, 0, null, "MAX(emrf_etc1) AS yeonno", $@"AND emrf_ymd LIKE '{SqlEscape(tmpymd)}%'");
        if(Operators.CompareString(emrfMaxModel.yeonNo, "", false) != 0)
        {
          // Val parses the stored maximum and the sum is printed back as a string, so the year
          // part comes from the stored value and the prefix is not applied again here.
          result = (Conversion.Val(emrfMaxModel.yeonNo) + 1).ToString();
        }

        return result;
      }

      /// <summary>
      /// 선택된 서식에 해당되는 항목 몇개를 ecfKey에 세팅해준다.
      /// </summary>
      public static void SetEMRChartFormModel_MRFormSetting(ref EMRChartFormsModel ecfKey, string mrfCode)
      {
        // Every form-dependent field is cleared first so a blank mrfCode leaves no settings from a
        // previously chosen form. IncompleteTitle is the exception: it is written only inside the
        // branch below, so with a blank code it keeps its old value.
        ecfKey.efGubun = null;
        ecfKey.OnedayOverlab = null;
        ecfKey.YuhyoGubun = null;
        ecfKey.YuhyoValue = 0;
        ecfKey.efNotAutoSave = null;
        ecfKey.AllowCellOverFlow = false;

        ecfKey.mrfName = null;
        ecfKey.mrfLClass = null;
        ecfKey.mrfMClass = null;
        ecfKey.mrfSClass = null;
        ecfKey.mrfKind = null;

        ecfKey.mrfScanType = null;

        // Strings.Trim treats null as "", so a null code also skips the database read.
        if (Strings.Trim(mrfCode) != "")
        {
          var model = MRFormData.GetModel(mrfCode, "mrf_name, mrf_lclass, mrf_mclass, mrf_sclass, mrf_kind"
                                                    + ", mrf_efgubun, mrf_onedayoverlab, mrf_yuhyogubun, mrf_yuhyovalue"
                                                    + ", mrf_etc2"    // mrf_scantype
                                                    + ", mrf_etc4"    // 자동저장 안되는 서식
                                                    + ", mrf_etc6"    // Spread 셀 오버플로우 여부
                                                    + ", mrf_etc7", null);  // 요양급여 기록지 완성 여부 판단을 위한 필드

          ecfKey.efGubun = model.efGubun;
          ecfKey.OnedayOverlab = model.oneDayOverlab;
          ecfKey.YuhyoGubun = model.yuhyoGubun;
          ecfKey.YuhyoValue = (int)model.yuhyoValue;
          ecfKey.efNotAutoSave = model.etc4;
          // Only the first character of mrf_etc6 counts: "1" or "10" enables cell overflow, and
          // anything else, including an empty value, disables it.
          ecfKey.AllowCellOverFlow = Strings.Left(model.etc6, 1) == "1";

          ecfKey.mrfName = model.name;
          ecfKey.mrfLClass = model.lClass;
          ecfKey.mrfMClass = model.mClass;
          ecfKey.mrfSClass = model.sClass;
          ecfKey.mrfKind = model.kind;

          ecfKey.mrfScanType = model.etc2;
          ecfKey.IncompleteTitle= model.etc7;
        }
      }
      #endregion
      #region 인적사항 관련

      /// <summary>
      /// 인적사항관련 : 나이, 생년월일, 병실코드(bscode), 작성일, 차트번호 등
      /// </summary>
      /// <param name="mAttr"></param>
      /// <param name="ecfkey"></param>
      /// <param name="mUsrR"></param>
      static void InjukInsert(ref FormAttribute mAttr, EMRChartFormsModel ecfkey, cspVarSetup.clsVarSetup.userRecord mUsrR)
      {
        // Fills mAttr.Value for attribute names that start with CS in any case, using the key, the
        // user record, the site records or the operation table; other names leave mAttr untouched.
        // The name is first reduced by AttrNameSeek to a known key such as CSBED, or kept whole
        // when no key matches, and the part after the two leading characters is then lower-cased
        // and matched by prefix against each case in turn.
        var struInjukBuj = new
        {
          buj = "",
        };

        // cs이름을 가진 경우에
        if (Operators.CompareString(Strings.UCase(Strings.Left(mAttr.Name, 2)), "CS", false) == 0)
        {
          // "CSBED01" maps to CSBED, so its suffix is dropped; "CSSEXKOR" has no key in its letter
          // group and stays whole. The fallback keeps names such as CSSUNAME, CSENCSUNAME and
          // CSOPSSM working, because AttrNameSeek has no entries for them.
          string BaseName = AttrNameSeek(mAttr.Name);
          if (Operators.CompareString(BaseName, "", false) == 0)
          {
            BaseName = mAttr.Name;
          }
          // The lambda reads struInjukBuj when it is called, not when it is created, so it sees
          // the value assigned on the next line. Matching is a binary Like against key + "*", a
          // case-sensitive prefix test on the lower-cased name.
          Func<string, bool> buj = (attrKey) =>
          {
            return Operators.LikeString(struInjukBuj.buj, $"{attrKey}*", Microsoft.VisualBasic.CompareMethod.Binary);
          };

          // Mid from position 3 drops the two-letter prefix, so "CSBED" becomes "bed". Since every
          // test is a prefix test, a longer key must come before any key that is its prefix:
          // doctoreng and doctorkwamok precede doctor, sexkor precedes sex, sunameh precedes
          // suname, username precedes user and yuhyungname precedes yuhyung.
          struInjukBuj = new { buj = Strings.Mid(BaseName, 3)?.ToLower() };

          if (buj("age"))
          {
            mAttr.Value = ecfkey.Nai;
          }
          else if (buj("birth"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Birth), "", false) != 0)
            {
              // Val keeps only the leading digits, so the field must hold bare digits; an
              // eight-digit value is laid out as four digits, 년, two digits, 월, two digits, 일, and
              // a dashed value would be cut at the first dash.
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Birth), "0000년 00월 00일");
            }
          }
          else if (buj("bed"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.BsCode), "", false) != 0)
            {
              // BsCode is split by position: for a nine-digit code such as 101020301, characters 8
              // and 9 give the bed "01", characters 4 to 7 the room "0203" and the first three the
              // ward "101", while the bscode case shows all nine as 101/0203/01.
              mAttr.Value = Strings.Format(Conversion.Val(Strings.Mid(ecfkey.BsCode, 8, 2)), "00");
            }
          }
          else if (buj("bscode"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.BsCode), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.BsCode), "000/0000/00");
            }
          }
          else if (buj("cdate"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Ymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Ymd), "0000년 00월 00일");
            }
          }
          else if (buj("chart"))
          {
            mAttr.Value = ecfkey.Chart;
          }
          else if (buj("cyy"))
          {
            // The cyy through css cases read the current clock, not ecfkey.Ymd, so they show the
            // moment the form is filled rather than the record date.
            mAttr.Value = Strings.Format(DateTime.Now, "yyyy");
          }
          else if (buj("cmm"))
          {
            mAttr.Value = Strings.Format(DateTime.Now, "MM");
          }
          else if (buj("cdd"))
          {
            mAttr.Value = Strings.Format(DateTime.Now, "dd");
          }
          else if (buj("ctime"))
          {
            mAttr.Value = Strings.Format(DateTime.Now, "HH시 mm분 ss초");
          }
          else if (buj("chh"))
          {
            mAttr.Value = Strings.Format(DateTime.Now, "HH");
          }
          else if (buj("cnn"))
          {
            mAttr.Value = Strings.Format(DateTime.Now, "mm");
          }
          else if (buj("css"))
          {
            mAttr.Value = Strings.Format(DateTime.Now, "ss");
          }
          else if (buj("doctoreng"))
          {
            mAttr.Value = ecfkey.DoctorEng;
          }
          else if (buj("doctorkwamok"))
          {
            mAttr.Value = ecfkey.KwamokName;
          }
          else if (buj("doctor"))
          {
            mAttr.Value = ecfkey.Doctor;
          }
          else if (buj("engsuname"))
          {
            mAttr.Value = ecfkey.Suname;
          }
          else if (buj("encsuname"))
          {
            // Masks the name: the first character is always kept, the last is kept unless the name
            // has exactly two characters, the second is kept only for names of four or more, and
            // every other position becomes a full-width asterisk. "AB" gives "A＊", "ABC" gives
            // "A＊C", "ABCD" gives "AB＊D", a single character stays as it is and an empty name
            // gives "".
            string tmpSuname = Strings.Trim(ecfkey.Suname);
            string
              value = "";
            int num4 = Strings.Len(tmpSuname) - 1;
            for (int j = 0; j <= num4; j++)
            {
              // & binds tighter than |, so this reads as j == 0, or the last position when the
              // name is not exactly two characters long.
              if (j == 0 | j == num4 & (j != num4 || num4 != 1))
              {
                value += Conversions.ToString(tmpSuname[j]);
              }
              else if (j == 1 && Strings.Len(tmpSuname) >= 4)
              {
                value += Conversions.ToString(tmpSuname[j]);
              }
              else
              {
                value += "＊";
              }
            }
            mAttr.Value = value;
          }
          else if (buj("firstdate"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Fymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Fymd), "0000년 00월 00일");
            }
          }
          else if (buj("hptel"))
          {
            mAttr.Value = ecfkey.HpTel;
          }
          else if (buj("hosname"))
          {
            // The site record is chosen by Saup converted to an integer; a blank or non-numeric
            // Saup throws, and the number must be a valid index into WKSREC.
            mAttr.Value = modCommon.WKSREC[Conversions.ToInteger(ecfkey.Saup)].SangHo;
          }
          else if (buj("hosjuso"))
          {
            mAttr.Value = modCommon.WKSREC[Conversions.ToInteger(ecfkey.Saup)].Address;
          }
          else if (buj("hostel"))
          {
            mAttr.Value = modCommon.WKSREC[Conversions.ToInteger(ecfkey.Saup)].TelNo;
          }
          else if (buj("hosfax"))
          {
            mAttr.Value = modCommon.WKSREC[Conversions.ToInteger(ecfkey.Saup)].FaxNo;
          }
          else if (buj("ibymd"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Ibymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Ibymd), "0000년 00월 00일");
            }
          }
          else if (buj("ibtime"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.ibTime), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.ibTime), "00시 00분");
            }
          }
          else if (buj("juso"))
          {
            mAttr.Value = ecfkey.Juso;
          }
          else if (buj("jumin"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Jumin), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Jumin), "000000-0000000");
            }
          }
          else if (buj("jupsudate"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Jdymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Jdymd), "0000년 00월 00일");
            }
          }
          else if (buj("jupsutime"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.jdTime), "", false) != 0)
            {
              // Only the first four characters of jdTime are used, so an HHmmss value 093015
              // becomes "09시 30분".
              mAttr.Value = Strings.Format(Conversion.Val(Strings.Left(ecfkey.jdTime, 4)), "00시 00분");
            }
          }
          else if (buj("jabocarno"))
          {
            mAttr.Value = ecfkey.CarNO;
          }
          else if (buj("jabogahaeja"))
          {
            mAttr.Value = ecfkey.Gahaeja;
          }
          else if (buj("jabosagodate"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.SagoDate), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.SagoDate), "0000년 00월 00일");
            }
          }
          else if (buj("jabosagotime"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.SagoTime), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(Strings.Left(ecfkey.SagoTime, 4)), "00시 00분");
            }
          }
          else if (buj("jungno"))
          {
            mAttr.Value = ecfkey.Jungno;
          }
          else if (buj("jongbl"))
          {
            mAttr.Value = ecfkey.Jongbl;
          }
          else if (buj("jongname"))
          {
            mAttr.Value = ecfkey.JongName;
          }
          else if (buj("jinmyung"))
          {
            mAttr.Value = ecfkey.JinchalMyung;
          }
          else if (buj("license"))
          {
            mAttr.Value = ecfkey.License;
          }
          else if (buj("opssm"))
          {
            mAttr.Value = GetOperationData(ecfkey.Chart, ecfkey.Ymd, 0);
          }
          else if (buj("opjdm"))
          {
            mAttr.Value = GetOperationData(ecfkey.Chart, ecfkey.Ymd, 1);
          }
          else if (buj("opjnm"))
          {
            mAttr.Value = GetOperationData(ecfkey.Chart, ecfkey.Ymd, 2);
          }
          else if (buj("opdnm"))
          {
            mAttr.Value = GetOperationData(ecfkey.Chart, ecfkey.Ymd, 3);
          }
          else if (buj("piboname"))
          {
            mAttr.Value = ecfkey.Piboname;
          }
          else if (buj("pibojumin"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.PiboJumin), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.PiboJumin), "000000-0000000");
            }
          }
          else if (buj("post"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Post), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Post), "000-000");
            }
          }
          else if (buj("room"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.BsCode), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(Strings.Mid(ecfkey.BsCode, 4, 4)), "0000");
            }
          }
          else if (buj("speciallicense"))
          {
            mAttr.Value = ecfkey.SpecialLicense;
          }
          else if (buj("sanjaeupchemyung"))
          {
            mAttr.Value = ecfkey.Upchemyung;
          }
          else if (buj("sanjaesungkiho"))
          {
            mAttr.Value = ecfkey.Sungkiho;
          }
          else if (buj("sanjaesagodate"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Sagoymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Sagoymd), "0000년 00월 00일");
            }
          }
          else if (buj("sanjaeokymd"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Okymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Okymd), "0000년 00월 00일");
            }
          }
          else if (buj("saupkiho"))
          {
            mAttr.Value = ecfkey.Saupkiho;
          }
          else if (buj("saupmyung"))
          {
            mAttr.Value = ecfkey.SaupName;
          }
          else if(buj("sexkor"))
          {
            // Only an exact, case-sensitive "F" gives 여; any other value, including "f", blank or
            // null, gives 남.
            mAttr.Value = Operators.CompareString(ecfkey.Sex, "F", false) == 0 ? "여" : "남";
          }
          else if (buj("sex"))
          {
            mAttr.Value = ecfkey.Sex;
          }
          else if (buj("sunameh"))
          {
            mAttr.Value = ecfkey.Suname;
          }
          else if (buj("suname") || buj("csuname"))
          {
            // suname and csuname go through cSunameSeek with the chart, whereas sunameh and
            // engsuname return the raw Suname.
            mAttr.Value = modCommon.cSunameSeek(ecfkey.Chart, ecfkey.Suname);
          }
          else if (buj("teymd"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.Teymd), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.Teymd), "0000년 00월 00일");
            }
          }
          else if (buj("tetime"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.teTime), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(ecfkey.teTime), "00시 00분");
            }
          }
          else if (buj("tel"))
          {
            mAttr.Value = ecfkey.Tel;
          }
          else if (buj("username"))
          {
            mAttr.Value = mUsrR.Name;
          }
          else if (buj("user"))
          {
            mAttr.Value = mUsrR.ID;
          }
          else if (buj("ward"))
          {
            mAttr.Value = "";
            if (Operators.CompareString(Strings.Trim(ecfkey.BsCode), "", false) != 0)
            {
              mAttr.Value = Strings.Format(Conversion.Val(Strings.Left(ecfkey.BsCode, 3)), "000");
            }
          }
          else if (buj("yuhyungname"))
          {
            mAttr.Value = ecfkey.YuhyungName;
          }
          else if (buj("yuhyung"))
          {
            mAttr.Value = ecfkey.Yuhyung;
          }
          else if (buj("yoyangkiho"))
          {
            mAttr.Value = modCommon.WKSREC[Conversions.ToInteger(ecfkey.Saup)].Yoyangno;
          }
          else if (buj("yeonno"))
          {
            mAttr.Value = ecfkey.YeonNO;
          }
        }
      }

      /// <summary>
      /// Maps a CS attribute name to its canonical key so trailing suffixes drop away. The
      /// upper-cased third character picks a group, and each key in that group is tried as an
      /// upper-case prefix in order, returning the first hit. A third character with no group, a
      /// name shorter than three characters, or no matching key gives "", which InjukInsert reads
      /// as "use the full name".
      /// </summary>
      private static string AttrNameSeek(string attrName)
      {
        string result;
        string attrKey = "";
        // Mid returns "" when the name is shorter than three characters, so such a name matches no
        // case.
        string keyStr1 = Strings.UCase(Strings.Mid(attrName, 3, 1));

        switch (keyStr1)
        {
          case "A":
            {
              // "csAge2" is upper-cased to CSAGE2, which is Like "CSAGE*", so CSAGE is returned.
              attrKey = "CSAGE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else
                break;
            }
          case "B":
            {
              attrKey = "CSBED";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSBIRTH";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSBSCODE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "C":
            {
              attrKey = "CSCDATE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCHART";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCDD";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCMM";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCYY";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCTIME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCHH";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCNN";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSCSS";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "D":
            {
              // CSDOCTORENG and CSDOCTORKWAMOK are tested before CSDOCTOR because CSDOCTOR is a
              // prefix of both and would otherwise capture them; CSUSERNAME before CSUSER and
              // CSYUHYUNGNAME before CSYUHYUNG follow the same rule.
              attrKey = "CSDOCTORENG";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSDOCTORKWAMOK";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSDOCTOR";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "F":
            {
              attrKey = "CSFIRSTDATE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "H":
            {
              attrKey = "CSHPTEL";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSHOSNAME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSHOSJUSO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSHOSTEL";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSHOSFAX";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "I":
            {
              attrKey = "CSIBYMD";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSIBTIME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "J":
            {
              attrKey = "CSJABOCARNO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJABOGAHAEJA";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJABOSAGODATE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJABOSAGOTIME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJONGBL";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJONGNAME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJUMIN";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJUNGNO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJUPSUDATE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJUPSUTIME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSJUSO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "L":
            {
              attrKey = "CSLICENSE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "P":
            {
              attrKey = "CSPIBONAME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSPIBOJUMIN";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSPOST";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "R":
            {
              attrKey = "CSROOM";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "S":
            {
              attrKey = "CSSANJAEUPCHEMYUNG";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSSANJAESUNGKIHO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSSANJAESAGODATE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSSANJAEOKYMD";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSSAUPKIHO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSSAUPMYUNG";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSSPECIALLICENSE";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "T":
            {
              attrKey = "CSTEL";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSTEYMD";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSTETIME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "U":
            {
              attrKey = "CSUSERNAME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSUSER";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "W":
            {
              attrKey = "CSWARD";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
          case "Y":
            {
              attrKey = "CSYEONNO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSYOYANGKIHO";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSYUHYUNGNAME";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              attrKey = "CSYUHYUNG";
              if (Operators.LikeString(Strings.UCase(attrName), attrKey + "*", Microsoft.VisualBasic.CompareMethod.Binary))
              {
                return attrKey;
              }
              else break;
            }
        }
        // Reached when the letter has no group or no key in the group matched.
        result = "";
        return result;
      }
      #endregion

      #region HTML/HTM attribute값 가져오기
      /// <summary>
      /// 저장된 XML 파일에서 XmlElement의 Attribute(속성)값을 검색하여 가져온다.
      /// </summary>
      /// <param name="xmlFile"></param>
      /// <param name="mrfCode"></param>
      /// <param name="elName"></param>
      /// <param name="attrName"></param>
      /// <returns></returns>
      public static string GetXmlAttribute(string xmlFile, string mrfCode, string elName, string attrName)
      {
        // Reads one attribute from a saved form XML file: it finds the top node named F<mrfCode>,
        // takes its first child whose local name equals elName ignoring case, and looks up
        // attrName on it. A missing top node or element gives "", while a missing or malformed
        // file makes Load throw.
        XmlDocument mDom = new XmlDocument();
        // A null XmlResolver stops Load from fetching external DTDs or entities the file refers
        // to.
        mDom.XmlResolver = null;
        mDom.Load(xmlFile);

        string result;
        XmlElement tmpElement = null;
        // The XPath is evaluated from the document node, so it matches only when the document
        // element itself is named F<mrfCode>; any other root gives an empty list.
        var oNodeList = mDom.SelectNodes($"F{mrfCode}");

        if (oNodeList == null || oNodeList.Count == 0)
        {
          oNodeList = null;
          result = "";
        }
        else
        {
          // Element names are compared in upper case, so "NAME" and "name" match, but the
          // attribute lookup that follows is case-sensitive.
          foreach (object oNode in oNodeList[0].ChildNodes)
          {
            object obj = oNode;
            if (Operators.ConditionalCompareObjectEqual(Strings.UCase(((XmlNode)obj).LocalName),
                                                        Strings.UCase(elName), false))
            {
              tmpElement = (XmlElement)obj;
              break;
            }
          }
          if (tmpElement == null)
          {
            result = "";
          }
          else
          {
            // When the element exists but lacks the attribute, GetNamedItem returns null and an
            // empty string is returned.
            result = tmpElement.Attributes.GetNamedItem(attrName)?.InnerText ?? "";
            tmpElement = null;
            oNodeList = null;
          }
        }
        return result;
      }

      /// <summary>
      /// HTML Element를 인력대상으로 하는 Control로 Mapping 한다.
      /// </summary>
      /// <param name="tType"></param>
      /// <param name="InputType"></param>
      public static void HTMLTypeToControlType(ref string tType, ref string InputType)
      {
        // Normalises an HTML element type and input type into the control names ElementValueInsert
        // switches on: panel elements become LABEL, textarea elements TEXTAREA, and input elements
        // CHECK, TEXT, RADIO or BUTTON according to InputType. Comparison ignores case; an unknown
        // element type or input type returns with both values unchanged.
        var index = Strings.UCase(tType);
        if (Operators.CompareString(index, "HTMLPANELEMENT", false) != 0)
        {
          if (Operators.CompareString(index, "HTMLINPUTELEMENT", false) != 0)
          {
            if (Operators.CompareString(index, "HTMLTEXTAREAELEMENT", false) == 0)
            {
              tType = "TEXTAREA";
              InputType = "TEXTAREA";
              return;
            }
            return;
          }
          else
          {
            string inputType = Strings.UCase(InputType);
            // CHECKBOX and CHECK both map to CHECK, and TEXT or HTMLINPUTELEMENT map to TEXT;
            // ("HtmlInputElement", "checkbox") becomes ("CHECK", "CHECK").
            if (Operators.CompareString(inputType, "CHECKBOX", false) != 0 && Operators.CompareString(inputType, "CHECK", false) != 0)
            {
              if (Operators.CompareString(inputType, "TEXT", false) != 0 && Operators.CompareString(inputType, "HTMLINPUTELEMENT", false) != 0)
              {
                if (Operators.CompareString(inputType, "RADIO", false) != 0)
                {
                  if (Operators.CompareString(inputType, "BUTTON", false) == 0)
                  {
                    tType = "BUTTON";
                    InputType = "BUTTON";
                    return;
                  }
                  return;
                }
                tType = "RADIO";
                InputType = "RADIO";
              }
              else
              {
                tType = "TEXT";
                InputType = "TEXT";
              }
            }
            else
            {
              tType = "CHECK";
              InputType = "CHECK";
            }
            return;
          }
        }
        tType = "LABEL";
        InputType = "LABEL";
      }
      #endregion

      #region 객체별 입력값 처리
      /// <summary>
      /// Overload for callers without a chart-form key: it passes a default EMRChartFormsModel, so
      /// QRBARCODE placeholders are replaced with null, which removes them, and SEAL looks up a
      /// null Saup.
      /// </summary>
      public static void ElementValueInsert(FpSpread sprObj, FormAttribute mAttr, string NewGubun, cspVarSetup.clsVarSetup.userRecord mUsrR
        , int nSheet = 0, string Jinchal = "", string Ymd = "", Image EMRSignImage = null)
      {
        ElementValueInsert(sprObj, mAttr, NewGubun, mUsrR, nSheet, Jinchal, Ymd, EMRSignImage, default(EMRChartFormsModel));
      }
      public static void ElementValueInsert(FpSpread sprObj, FormAttribute mAttr, string NewGubun, 
        cspVarSetup.clsVarSetup.userRecord mUsrR, int nSheet, string Jinchal, string Ymd, 
        Image EMRSignImage, EMRChartFormsModel ecf)
      {
        // Writes one attribute into a cell of sheet nSheet. NewGubun "1" means Row and Col are
        // already zero-based; any other value treats them as one-based and subtracts one, so Row
        // 3, Col 2 lands in cell [2,1]. A negative result returns without touching the sheet.
        int tmpRow;
        int tmpCol;
        if (Operators.CompareString(NewGubun, "1", false) == 0)
        {
          tmpRow = mAttr.Row;
          tmpCol = mAttr.Col;
        }
        else
        {
          tmpRow = mAttr.Row - 1;
          tmpCol = mAttr.Col - 1;
        }
        if (tmpRow < 0 | tmpCol < 0)
        {
          return;
        }
        SheetView sheet = sprObj.Sheets[nSheet];
        // The attribute name becomes the cell Tag before the type switch, so even types with no
        // value handling (NUMERIC, COMBO or an unknown type) keep the name on the cell.
        sheet.Cells[tmpRow, tmpCol].Tag = mAttr.Name;

        // Type is upper-cased, so the switch ignores case; it expects the names
        // HTMLTypeToControlType produces plus the extra types listed below.
        var strType = Strings.UCase(mAttr.Type);

        switch(strType)
        {
          case "LABEL":
            {
              sheet.Cells[tmpRow, tmpCol].Value = "";
              if (Operators.CompareString(mAttr.Value, "", false) != 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = mAttr.Value;
              }
              break;
            }
          case "TEXT":
            {
              TextCellType tmpText = new TextCellType();
              // A Size of 0 or above 10000 becomes 100 and the value is cut to that length, so a
              // 150-character value with Size 0 keeps its first 100 characters.
              if (mAttr.Size > 10000 | mAttr.Size == 0)
              {
                mAttr.Size = 100;
              }
              tmpText.MaxLength = mAttr.Size;
              sheet.Cells[tmpRow, tmpCol].Value = "";
              if (Operators.CompareString(mAttr.Value, "", false) != 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = Strings.Left(mAttr.Value, (int)mAttr.Size);
              }
              sheet.Cells[tmpRow, tmpCol].CellType = tmpText;
              break;
            }
          case "TEXTAREA":
            {
              TextCellType tmpText3 = new TextCellType();
              tmpText3.Multiline = true;
              tmpText3.WordWrap = true;
              tmpText3.ScrollBars = ScrollBars.Vertical;
              // Same size rule with a default of 2000; each [VBCRLF] token in the stored text is
              // turned into a CRLF line break before display.
              if (mAttr.Size > 10000 | mAttr.Size == 0)
              {
                mAttr.Size = 2000;
              }
              tmpText3.MaxLength = mAttr.Size;
              sheet.Cells[tmpRow, tmpCol].Value = "";
              if (Operators.CompareString(mAttr.Value, "", false) != 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = Strings.Replace((mAttr.Value), "[VBCRLF]", "\r\n", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);
              }
              sheet.Cells[tmpRow, tmpCol].CellType = tmpText3;
              break;
            }
          case "CHECK":
            {
              CheckBoxCellType checktmp = new CheckBoxCellType();
              checktmp.Caption = "";
              // Only a value of TRUE in any case sets the cell; any other value leaves the cell's
              // current value as it is instead of clearing it.
              if (Operators.CompareString(Strings.UCase(mAttr.Value), "TRUE", false) == 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = true;
              }
              break;
            }
          case "IMAGE":
            {
              // Sign images are chosen by prefix of the upper-cased name. The CERT variants load
              // an image only when the user record has certYes, otherwise the break leaves the
              // cell unchanged; CSEMRSIGN uses the image the caller passed, which may be null.
              var key2 = Strings.UCase(mAttr.Name);

              if (Operators.CompareString(Strings.Left(key2, 12), "CSDOCTORSIGN", false) == 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = clsKicho.GetDoctorSignImage(Jinchal, Ymd);
              }
              else if (Operators.CompareString(Strings.Left(key2, 16), "CSCERTDOCTORSIGN", false) == 0)
              {
                if (!mUsrR.certYes) break;
                sheet.Cells[tmpRow, tmpCol].Value = clsKicho.GetDoctorSignImage(Jinchal, Ymd);
              }
              else if (Operators.CompareString(Strings.Left(key2, 14), "CSCERTUSERSIGN", false) == 0)
              {
                if (!mUsrR.certYes) break;
                sheet.Cells[tmpRow, tmpCol].Value = MemberData.GetUserSignImage(mUsrR.ID);
              }
              else if (Operators.CompareString(Strings.Left(key2, 10), "CSUSERSIGN", false) == 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = MemberData.GetUserSignImage(mUsrR.ID);
              }
              else if (Operators.CompareString(Strings.Left(key2, 9), "CSEMRSIGN", false) == 0)
              {
                sheet.Cells[tmpRow, tmpCol].Value = EMRSignImage;
              }
              break;
            }
          // These types receive only the Tag set above.
          case "NUMERIC":
            break;
          case "DATE/TIME":
            break;
          case "GRID":
            break;
          case "COMBO":
            break;

          case "QRBARCODE":
            {
              // The cell's current text serves as a template: {차트번호} is replaced with the key's
              // Chart and {병실코드} with its BsCode, and the trimmed result is written back, so
              // "ID:{차트번호}" with Chart 12345 becomes "ID:12345".
              string sampleText = Strings.Trim(Conversions.ToString(sheet.Cells[tmpRow, tmpCol].Value))
                      .Replace("{차트번호}", ecf.Chart)
                      .Replace("{병실코드}", ecf.BsCode);

              sheet.Cells[tmpRow, tmpCol].Value = sampleText.Trim();
              break;
            }
          case "SEAL":
            {

              // The seal image comes from the setup record for the key's Saup, not from the
              // attribute.
              Image tmpImage = SetupData.GetSealImage(ecf.Saup);
              sheet.Cells[tmpRow, tmpCol].Value = tmpImage;
              break;
            }

          case "SKCODE":
          case "SKMYUNG":
          case "JYMYUNG":
          case "JYILTO":
          case "JYHAESU":
          case "JYCHONGTO":
          case "JYILTOHAESUCHONGTO":
          case "JYYONGBUP":
          case "JYYONGBUPNAME":
          case "BOHONAME":
          case "BOHOTEL":
          case "BOHOKWANGE":
            {
              // These codes become plain text cells holding mAttr.Value as given, with no length
              // limit or token replacement.
              TextCellType jresult = new TextCellType();
              sheet.Cells[tmpRow, tmpCol].CellType = jresult;
              sheet.Cells[tmpRow, tmpCol].Value = mAttr.Value;
              break;
            }
        }

        sheet = null;
      }
      #endregion
      #region 저장하기
      /// <summary>
      /// 모듈의 공통 저장 함수. 정형서식의 기록을 저장하는 모듈
      /// <para>[주의] clsCert인증 클래스를 포함하고 있습니다.</para>
      /// </summary>
      /// <param name="sprForm"></param>
      /// <param name="ecfKey"></param>
      /// <param name="ymd"></param>
      /// <param name="mUsrR"></param>
      /// <param name="isTabletPC"></param>
      /// <param name="images"></param>
      /// <returns></returns>
      public static bool Save(FpSpread sprForm, ref EMRChartFormsModel ecfKey, string ymd, cspVarSetup.clsVarSetup.userRecord mUsrR, bool isTabletPC = false, Image[] images = null)
      {
        // Returns false when certification is in use and permission is refused, or when the user
        // declines a prompt; otherwise true. gTmp carries the record number through the method:
        // positive means update that record, zero means create one through Replace, and its final
        // value keys the file rows, field list, logs and certification request.
        if (modCommon.BaseListR.EMR인증.사용)
        {
          // 인증 사용시 
          if (!clsCert.Permission(ref mUsrR))
          {
            return false;
          }
        }

        // 저장버튼이 클릭됨, 셀 포커스 초기화.
        sprForm.ActiveSheet.SetActiveCell(0, 0);
        // Active cell, zoom and top row are reset to the start before SpreadSaveToFile writes the
        // sheet further down.
        sprForm.ZoomFactor = 1f;
        sprForm.SetViewportTopRow(0, 0);
        sprForm.Focus();

        // Refreshes efGubun, YuhyoGubun, OnedayOverlab, mrfName and the other form settings from
        // mrform, because the prompts and the field-list step below read them.
        SetEMRChartFormModel_MRFormSetting(ref ecfKey, ecfKey.mrfCode); //ecfKey에 몇 개의 자료를 다시 넣어줌.

        // 서식별 저장 테이블 확인
        string srcTable = "emrform";
        string dbKind = "emr";
        string tableName = $"emrf{ecfKey.mrfCode}";
        bool autoCreate = true;
        // Makes sure the per-form table emrf<code> exists, creating it from emrform if it is
        // missing, before any rows are written to it.
        modCommon.TableExist(ref modCommon.myCon, ref srcTable, ref dbKind, ref tableName, ref autoCreate);

        double gTmp;
        SaveLogKind action;
        bool isReplace = false;

        // Auto <= 0 is a form not yet saved: any record already stored for the same Saup, Chart,
        // ymd, form, Yuhyung and Jinchal is looked up. Yes sets isReplace so a new record is
        // created; No, or any tablet answer other than the first button, returns false. With no
        // existing record gTmp is 0 and the create path below runs.
        if (ecfKey.Auto <= 0)
        {
          // 저장하려는 항목의 기존 저장 자료 있는지 검색
          EMRChartFormsModel tmpKey = default(EMRChartFormsModel);
          // The match is written into tmpKey, so the key being saved is not overwritten by the
          // existing record's data.
          gTmp = EMRChartFormsData.GetAuto(ecfKey.Saup, ecfKey.Chart, ymd, ecfKey.mrfCode, ecfKey.Yuhyung, ecfKey.Jinchal, ref tmpKey);
          if (gTmp > 0.0)
          {
            string msg = "이미 저장된 서식이 존재합니다. 새로 저장하시겠습니까?";
            if (isTabletPC)
            {
              frmMessageBox.CsMessageResult result = (frmMessageBox.CsMessageResult)CsMsg.Show("저장", msg, "예($Y)", "아니오($N)", null, 0);
              if (result != frmMessageBox.CsMessageResult.SelectButton1)
              {
                return false;
              }
              isReplace = true;
            }
            else
            {
              DialogResult answer = modCommon.Msg(msg, MessageBoxButtons.YesNo, 1, "");
              if (answer == DialogResult.Yes)
              {
                isReplace = true;
              }
              else if (answer == DialogResult.No)
              {
                return false;
              }
            }
          }
        }
        else if (Operators.CompareString(ecfKey.Ymd, ymd, false) != 0)
        {
          // 새로 저장되는 서식인 경우
          gTmp = EMRChartFormsData.GetAuto(ecfKey.Saup, ecfKey.Chart, ymd, ecfKey.mrfCode, ecfKey.Yuhyung, ecfKey.Jinchal, ref ecfKey);
          // This path saves a record opened from another date onto ymd. The serial number is
          // assigned after the lookup above, so the value from GetMaxYeonNO is the one stored for
          // this date.
          ecfKey.YeonNO = GetMaxYeonNO(ymd, ecfKey.mrfCode);
          // 유효일수 지정되어 있다면
          if (Conversion.Val(ecfKey.YuhyoGubun) > 0.0 & gTmp > 0.0)
          {
            // With a validity rule (YuhyoGubun above 0) and an existing record found, the user is
            // asked whether to save again: Yes forces gTmp to 0 so a new record is created, and No
            // returns false.
            string msg = $"`{ecfKey.mrfName}` 서식은 유효기간({Strings.Format(ecfKey.YuhyoSDate, "yyyy-MM-dd")}~{Strings.Format(ecfKey.YuhyoEDate, "yyyy-MM-dd")})동안 1회 이상 작성되었습니다.\r\n 새로 저장하시겠습니까? ";
            if (isTabletPC)
            {
              frmMessageBox.CsMessageResult result = (frmMessageBox.CsMessageResult)CsMsg.Show("저장", msg, "예($Y)", "아니오($N)", null, 0);
              if (result != frmMessageBox.CsMessageResult.SelectButton1)
              {
                return false;
              }
              gTmp = 0.0;
            }
            else if (modCommon.Msg(msg, MessageBoxButtons.YesNo, 1, "") == DialogResult.Yes)
            {
              gTmp = 0.0;
            }
            else
            {
              return false;
            }
          }
          // 여러번 작성되도록 설정되어 있다면
          if (Operators.CompareString(ecfKey.OnedayOverlab, "Y", false) == 0)
          {
            // OnedayOverlab "Y" allows several records on one date, so creation is forced whatever
            // the lookup found; without it and without a validity rule, a found record is updated
            // in place.
            gTmp = 0.0;
          }
        }
        else
        {
          // 기존 저장건 수정
          gTmp = ecfKey.Auto;
        }

        // Replace returns the new record's number, which replaces gTmp for every later step; both
        // the replace path and the zero path log as Create.
        if (isReplace)
        {
          ecfKey.Ymd = ymd;
          gTmp = EMRChartFormsData.Replace(ecfKey, mUsrR.ID);
          action = SaveLogKind.Create;
        }
        else
        {
          // Ymd is set to the save date on this path as well as on the replace path.
          ecfKey.Ymd = ymd;
          if (gTmp != 0.0)
          {
            // Update keeps the existing record number; gTmp is a double, so it is rounded to an
            // int here and again for the file rows.
            EMRChartFormsData.Update(ecfKey, (int)Math.Round(gTmp), mUsrR.ID);
            action = SaveLogKind.Update;
          }
          else
          {
            gTmp = EMRChartFormsData.Replace(ecfKey, mUsrR.ID);
            action = SaveLogKind.Create;
          }
        }

        // The spread goes to the shared temp .ss7 file, and the compressed bytes of that file are
        // what gets stored.
        string tempFssFile = SpreadSaveToFile(sprForm, ecfKey.mrfCode);
        Byte[] fssParam = modCommon.CompressByte(tempFssFile);

        // xml 형태의 정보를 가져온다.
        string xmlParam = GetInnerXml(sprForm, ecfKey.mrfCode, ecfKey.Xml);

        // 새로 저장되었거나 서식 내용의 크기가 바뀐 경우에만 로그를 남긴다.
        bool saveLog = action == SaveLogKind.Create || ecfKey.fileLength != fssParam?.Length;

        // The same saveLog flag later gates the form-file log and the certification request.
        if (saveLog)
        {
          EMRChartFormsData.SaveLog(action, mUsrR.ID, $"AND ecf_auto = {gTmp}");
        }

        if (Operators.CompareString(tempFssFile, "", false) != 0)
        {
          // With images, one file row is written per image, numbered from 1; only row 1 carries
          // the spread bytes, and each image is stored as compressed BMP bytes. Three images give
          // rows 1, 2 and 3 with the spread only in row 1; without images, a single row 1 holds
          // the spread and no image.
          if (images != null)
          {
            for (int i = 0; i <= images.Length - 1; i++)
            {
              byte[] imageByte = modCommon.Image2Byte(images[i], ImageFormat.Bmp);
              imageByte = modCommon.CompressByte(imageByte);
              EMRF_Data.Replace(ecfKey, (int)Math.Round(gTmp), xmlParam, mUsrR.ID, i + 1, i == 0 ? fssParam : null, imageByte);
            }
          }
          else
          {
            EMRF_Data.Replace(ecfKey, (int)Math.Round(gTmp), xmlParam, mUsrR.ID, 1, fssParam, null);
          }

          if (saveLog)
          {
            EMRF_Data.SaveLog(action, ecfKey.mrfCode, mUsrR.ID, $"AND emrf_ecfauto = {gTmp}");
          }
        }

        // 자동으로 불러오기가 설정된 서식의 항목값 저장
        if (Operators.CompareString(ecfKey.efGubun, "", false) != 0)
        {
          // For forms with a non-empty efGubun, the emrfield rows with ef_index 2 name the cells
          // whose text is copied into emrfieldlist, taken in ef_dup order. A null efGubun compares
          // equal to "" and skips this step.
          string sqlstring = " SELECT ef_fieldname, ef_row, ef_col FROM emrfield ";
          sqlstring += " WHERE ef_index = 2 ";
          sqlstring += $" AND ef_mrfcode = '{SqlEscape(ecfKey.mrfCode)}' ";
          sqlstring += " ORDER BY ef_dup ";

          DataTable fieldDt = modCommon.My_SELECT(modCommon.myCon, sqlstring, "emr");
          if (fieldDt.Rows.Count > 0)
          {
            // Existing field values for this record are deleted first so fields no longer read by
            // the form do not linger; when the form defines no fields, the old list is kept.
            sqlstring = $" DELETE FROM emrfieldlist WHERE efl_ecfauto = {gTmp}";
            modCommon.My_EXECUTE(modCommon.myCon, sqlstring, "emr");

            DateTime eDate = DateTime.MinValue;
            string yuhyoEYmd;
            // The end of validity is computed from ymd only for YuhyoGubun above 1; gubun 0 or 1
            // stores an empty efl_eymd, and a value above 4 gets DateTime.MinValue formatted as
            // 00010101.
            if (Conversion.Val(ecfKey.YuhyoGubun) <= 1.0)
            {
              yuhyoEYmd = "";
            }
            else
            {
              DateTime sDate = DateTime.MinValue;
              EMRFormData.GetYuhyoDate(ecfKey.Chart, ymd, ecfKey.YuhyoGubun, ecfKey.YuhyoValue, ref sDate, ref eDate);
              yuhyoEYmd = Strings.Format(eDate, "yyyyMMdd");
            }

            foreach (DataRow dr in fieldDt.Rows)
            {
              int fieldRow = Conversions.ToInteger(dr["ef_row"]);
              int fieldCol = Conversions.ToInteger(dr["ef_col"]);
              string fieldName = Strings.Trim((dr["ef_fieldname"] + ""));
              string fieldValue = "";
              try
              {
                // Cells are read from the first sheet as display text; a row or column outside the
                // sheet raises, which shows a message box and skips that field instead of aborting
                // the save.
                fieldValue = sprForm.Sheets[0].Cells[fieldRow, fieldCol].Text;
              }
              catch (Exception ex)
              {
                Interaction.MsgBox(ex.Message);
                continue;
              }

              sqlstring = " REPLACE INTO emrfieldlist(";
              sqlstring += " efl_ecfauto, efl_mrfcode, efl_efgubun, efl_fieldname, efl_fieldvalue, efl_ymd, efl_eymd, ";
              sqlstring += " efl_saup, efl_chart, efl_yuhyung, efl_jinchal, efl_weibgu, efl_ibymd, ";
              sqlstring += " efl_sex, efl_nai, efl_bscode ";
              sqlstring += " ) VALUES ( ";
              sqlstring += $"{gTmp}, '{SqlEscape(ecfKey.mrfCode)}', '{SqlEscape(Strings.UCase(ecfKey.efGubun))}', '{SqlEscape(fieldName)}', '{SqlEscape(fieldValue)}', '{SqlEscape(ymd)}', '{yuhyoEYmd}', ";
              sqlstring += $" '{SqlEscape(ecfKey.Saup)}', '{SqlEscape(ecfKey.Chart)}', '{SqlEscape(ecfKey.Yuhyung)}', '{SqlEscape(ecfKey.Jinchal)}', '{SqlEscape(ecfKey.Weibgu)}', '{SqlEscape(ecfKey.Ibymd)}', ";
              sqlstring += $" '{SqlEscape(ecfKey.Sex)}', '{SqlEscape(ecfKey.Nai)}', '{SqlEscape(ecfKey.BsCode)}' ";
              sqlstring += " ) ";
              modCommon.My_EXECUTE(modCommon.myCon, sqlstring, "emr");
            }
          }
        }

        // The certification request uses the final record number and is sent only when
        // certification is in use and a log was written.
        if (modCommon.BaseListR.EMR인증.사용)
        {
          if (saveLog)
          {
            clsCert.RequestE(mUsrR, action, RequestKind.EMR서식, new RequestKey((long)Math.Round(gTmp)), ecfKey.mrfCode, ecfKey.mrfName);
          }
        }


        return true;
      }
      #endregion
      #region 삭제하기
      /// <summary>
      /// Removes a saved chart-form record and everything keyed by it: the chart-form row, the
      /// form's file rows and the field list. Each log call runs before its delete, while the rows
      /// it selects still exist; an ecfAuto of 0 does nothing.
      /// </summary>
      public static void Delete(string mrfCode, cspVarSetup.clsVarSetup.userRecord mUsrR, long ecfAuto)
      {
        if (ecfAuto != 0)
        {
          EMRChartFormsData.SaveLog(SaveLogKind.Delete, mUsrR.ID, $@"AND ecf_auto = {ecfAuto}");
          EMRChartFormsData.Delete(Conversions.ToString(ecfAuto), null);
          EMRF_Data.SaveLog(SaveLogKind.Delete, mrfCode, mUsrR.ID, $@"AND emrf_ecfauto = {ecfAuto}");
          EMRF_Data.Delete(mrfCode, ecfAuto.ToString(), null);
          EMRFieldListData.Delete(ecfAuto.ToString(), null);
        }
      }
      #endregion

    }
    #endregion
  }
}

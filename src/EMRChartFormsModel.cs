/*
 * Holds one emrchartforms record as a mutable struct, together with patient, institution,
 * validity-window and log fields. The DataRow constructor reads only the ecf_ columns it names,
 * skipping any column absent from the row's table, and then sets hasData. A default value keeps
 * hasData false, which GetModel relies on to signal that no row was found. Fields the constructor
 * does not read stay at their defaults and are filled elsewhere, as GetList does for LogDatetime
 * and GetAuto does for YuhyoSDate and YuhyoEDate.
 */
using System;
using System.Data;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public struct EMRChartFormsModel
    {
        /// <summary>
        /// Stored as a double, while GetAuto rounds it to an int and the Update overload takes an
        /// int key.
        /// </summary>
        public double Auto;
        public string Saup;
        public string Weibgu;
        public string Chart;
        public string Yuhyung;
        public string Jinchal;
        public string Ymd;
        public string Suname;
        public string Sex;
        public string Nai;
        public string Gaewol;
        public string BsCode;
        public string Ibymd;
        public string ibTime;
        public string Teymd;
        public string teTime;
        public string mrfCode;
        public string mrfName;
        public string mrfLClass;
        public string mrfMClass;
        public string mrfSClass;
        /// <summary>
        /// Replace and the Update overload write mrfKind and mrfScanType to ecf_etc2 and ecf_etc1.
        /// The constructor reads those columns into Etc2 and Etc1, so these two stay null after a
        /// load.
        /// </summary>
        public string mrfKind;
        public string mrfScanType;
        public string insertDate;
        public string userSign;
        public string updateUser;
        public string updateDate;
        public string updateSign;
        public string SaveDate;
        public string eSign;
        public string eSignKey;
        public string eSignPath;
        public string SignDate;
        public string Username;
        public string XmlPath;
        public string Xml;
        public string Format;
        public string Computer;
        public string Etc1;
        public string Etc2;
        public string Etc3;
        public string Etc4;
        public string Etc5;
        public string Etc6;
        public string Etc7;
        /// <summary>
        /// An alias for Etc7, which is read from ecf_etc7; the property has no storage of its own.
        /// </summary>
        public string IncompleteTitle { get => Etc7; set => Etc7 = value; }

        public string Jumin;
        public string Saupkiho;
        public string SaupName;
        public string Post;
        public string Juso;
        public string Bunji;
        public string YuhyungName;
        public string Piboname;
        public string PiboJumin;
        public string Fymd;      //'기관개원일자
        public string Jungno;      //'응급의료기관지정번호
        public string Jongbl;      //'종병이상 여부
        public string JongName;      //'종병종류 병원,종합병원,상급종합병원
        public string Kwangye;      //'기관관계

        public string Tel;      //'대표전화
        public string HpTel;      //'휴대폰 과원장님 또는 병원장님 번호
        public string Birth;      //'생성일
        public string License;      //'면허
        public string Doctor;      //'주치의
        public string JinchalMyung;      //  --진료과명

        public string YeonNO;
        public string Kwamok;
        public string KwamokName;

        public string SpecialLicense;      //'진료과목 특별자격
        public string DoctorEng;      //'주치의영문성명
        public string Upchemyung;      //'업체명
        public string Sungkiho;      //'예방법성감염신고의료기관기호
        public string Sagoymd;      //'사고일자
        public string Okymd;      //'외래재내원일자
        public string CarNO;      //'차량번호
        public string Gahaeja;      //'가해자성명
        public string SagoDate;
        public string SagoTime;

        public string Jdymd;     // --퇴원일자(계산서발행일 포함)
        public string jdTime;

        public double ctAuto; // -- 환자차트 Auto

        public string efGubun;

        public string OnedayOverlab;
        /// <summary>
        /// GetAuto uses Val of this as the window rule: 0 or less means an exact-day match, and
        /// higher values make EMRFormData.GetYuhyoDate compute a window from YuhyoValue.
        /// </summary>
        public string YuhyoGubun;
        public int YuhyoValue;
        /// <summary>
        /// GetAuto writes the accepted window here, or DateTime.MinValue when no row qualifies.
        /// </summary>
        public DateTime YuhyoSDate;
        public DateTime YuhyoEDate;
        public string efNotAutoSave;

        public string AppKind;
        public bool AllowCellOverFlow;

        /// <summary>
        /// Written to ecf_etc4, which the constructor reads back into Etc4 rather than into this
        /// field.
        /// </summary>
        public string complete;
        public string kind;

        #region Not Db Field
        public int fileLength;
        public bool imageExists;
        #endregion

        /// <summary>
        /// Only the DataRow constructor sets this to true, so a default struct, such as GetModel
        /// returns when there are no rows, reads false.
        /// </summary>
        public bool hasData;

        #region For Log
        public double LogAuto;
        /// <summary>
        /// Only GetList sets this, from ecf_logdatetime, when reading the log table. The
        /// constructor reads neither LogAuto nor LogGubun.
        /// </summary>
        public DateTime LogDatetime;
        public string LogGubun;
        #endregion

        /// <summary>
        /// this() zeroes every field first, so anything not assigned below is null, 0 or false.
        /// </summary>
        public EMRChartFormsModel(DataRow dRc) : this()
        {
            // Returns null for a column absent from the result, which lets callers select a subset
            // of columns.
            object colSearch(object colNm) 
                => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc[Conversions.ToString(colNm)] : null;

            // Maps DBNull to null. It is used for the two sign columns, which are not trimmed or
            // concatenated like the other columns.
            object nullToBlank(object data) => Information.IsDBNull(data) ? null : data;

            // A missing column yields null, which converts to 0.
            Auto = Conversions.ToDouble(colSearch("ecf_auto"));
            // Concatenating with "" turns null and DBNull into an empty string, so every trimmed
            // text field is non-null after construction.
            Saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_saup"), "")));
            Weibgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_weibgu"), "")));
            Chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_chart"), "")));
            Yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_yuhyung"), "")));
            Jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_jinchal"), "")));
            Ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_ymd"), "")));

            mrfCode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_mrfcode"), "")));
            mrfName = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_mrfname"), "")));
            mrfLClass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_mrflclass"), "")));
            mrfMClass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_mrfmclass"), "")));
            mrfSClass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_mrfsclass"), "")));

            Suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_suname"), "")));
            Sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_sex"), "")));
            Nai = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_nai"), "")));
            Ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_ibymd"), "")));
            BsCode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_bscode"), "")));

            Username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_username"), "")));
            insertDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_insertdate"), "")));

            userSign = Conversions.ToString(nullToBlank(colSearch("ecf_usersign")));

            updateUser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_updateuser"), "")));
            updateDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_updatedate"), "")));
            updateSign = Conversions.ToString(nullToBlank(colSearch("ecf_updatesign")));

            eSign = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_esign"), "")));
            eSignKey = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_esignkey"), "")));
            eSignPath = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_esignpath"), "")));
            SignDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_signdate"), "")));

            Etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc1"), "")));
            Etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc2"), "")));
            Etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc3"), "")));
            Etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc4"), "")));
            Etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc5"), "")));
            Etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc6"), "")));
            Etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colSearch("ecf_etc7"), "")));

            hasData = true;
        }
    }
}

/*
 * Reads and writes eyeop rows in the WSREC.DBDir database over modCommon's shared connection and
 * maps them to EyeOpModel. GetList builds a SELECT from a caller-given column list and appends the
 * caller's text after "WHERE 1 = 1". Save upserts one row with the compressed doctor signature
 * bound as a blob and then writes a change log; Delete writes its log before removing the row. The
 * model's row constructor turns the stored signature back into an image.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ConvenientLib.Common.Sqls;

namespace lanviNix;
public class EyeOpData
{
    /// <summary>
    /// The first element of GetList, or null when nothing matches; the SELECT has no ORDER BY, so
    /// which row comes first is up to whereQuery.
    /// </summary>
    public static EyeOpModel GetModel(string fromQuery = "*", string whereQuery = null)
    {
        var list = GetList(fromQuery, whereQuery);
        return list.Count > 0 ? list[0] : null;
    }
    public static List<EyeOpModel> GetList(string fromQuery = "*", string whereQuery = null)
    {
        var list = new List<EyeOpModel>();
        var sql = $@"
SELECT {fromQuery} FROM eyeop
WHERE 1 = 1 ";
        // Appended as is, so whereQuery must begin with a connector such as " AND eo_chart =
        // '123'" or " ORDER BY ...", and any values in it must already be escaped.
        if (whereQuery is not null) sql += whereQuery;
        var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dRc in dt.Rows)
            {
                list.Add(new EyeOpModel(dRc));
            }
        }

        dt.Dispose();
        return list;
    }
    public static long Save(string userId, EyeOpModel eo)
    {
        // Compressed before upload; the DataRow constructor reverses this with
        // DecompressByte_FromByte.
        var ds하이픈이 = modCommon.CompressByte(eo.Doctorsign);
        // A "#" starts a MySQL comment that runs to the end of the line, so the 추가 notes never
        // reach the server. eo_kind is set on insert but is missing from the UPDATE list, so
        // updating an existing row keeps its stored kind. The two int fields are inlined without
        // quotes.
        var sql = $@"
INSERT eyeop SET 
 eo_auto = {eo.Auto}
, eo_kind = '{modCommon.SqlStr(eo.Kind, 0)}'
, eo_chart = '{modCommon.SqlStr(eo.Chart, 0)}'
, eo_ymd = '{modCommon.SqlStr(eo.Ymd, 0)}'
, eo_time = '{modCommon.SqlStr(eo.Time, 0)}' # 추가
, eo_jinchal = '{modCommon.SqlStr(eo.Jinchal, 0)}'
, eo_opymd = '{modCommon.SqlStr(eo.Opymd, 0)}'
, eo_optime = '{modCommon.SqlStr(eo.Optime, 0)}'
, eo_opetime = '{modCommon.SqlStr(eo.Opetime, 0)}' # 추가
, eo_opeye = '{modCommon.SqlStr(eo.Opeye, 0)}'
, eo_r_ca_s = '{modCommon.SqlStr(eo.R_ca_s, 0)}'
, eo_l_ca_s = '{modCommon.SqlStr(eo.L_ca_s, 0)}'
, eo_r_ca_c = '{modCommon.SqlStr(eo.R_ca_c, 0)}'
, eo_l_ca_c = '{modCommon.SqlStr(eo.L_ca_c, 0)}'
, eo_r_ca_x = '{modCommon.SqlStr(eo.R_ca_x, 0)}'
, eo_l_ca_x = '{modCommon.SqlStr(eo.L_ca_x, 0)}'
, eo_r_oz = '{modCommon.SqlStr(eo.R_oz, 0)}'
, eo_l_oz = '{modCommon.SqlStr(eo.L_oz, 0)}'
, eo_r_lt = '{modCommon.SqlStr(eo.R_lt, 0)}'
, eo_l_lt = '{modCommon.SqlStr(eo.L_lt, 0)}'
, eo_r_rt = '{modCommon.SqlStr(eo.R_rt, 0)}'
, eo_l_rt = '{modCommon.SqlStr(eo.L_rt, 0)}'
, eo_r_ct = '{modCommon.SqlStr(eo.R_ct, 0)}'
, eo_l_ct = '{modCommon.SqlStr(eo.L_ct, 0)}'
, eo_r_incision = '{modCommon.SqlStr(eo.R_incision, 0)}'
, eo_l_incision = '{modCommon.SqlStr(eo.L_incision, 0)}'
, eo_r_suction = '{modCommon.SqlStr(eo.R_suction, 0)}'
, eo_l_suction = '{modCommon.SqlStr(eo.L_suction, 0)}'
, eo_r_mark = '{modCommon.SqlStr(eo.R_mark, 0)}'
, eo_l_mark = '{modCommon.SqlStr(eo.L_mark, 0)}'
, eo_r_xtra = '{modCommon.SqlStr(eo.R_xtra, 0)}'
, eo_l_xtra = '{modCommon.SqlStr(eo.L_xtra, 0)}'
, eo_r_comment = '{modCommon.SqlStr(eo.R_comment, 0)}'
, eo_l_comment = '{modCommon.SqlStr(eo.L_comment, 0)}'
, eo_doctorname = '{modCommon.SqlStr(eo.Doctorname, 0)}'
, eo_doctorsign = ?1
, eo_supv = '{modCommon.SqlStr(eo.Supv, 0)}' # 추가
, eo_supv2 = '{modCommon.SqlStr(eo.Supv2, 0)}' # 추가
, eo_asst = '{modCommon.SqlStr(eo.Asst, 0)}' # 추가
, eo_asst2 = '{modCommon.SqlStr(eo.Asst2, 0)}' # 추가
, eo_prediag = '{modCommon.SqlStr(eo.PreDiag, 0)}' # 추가
, eo_postdiag = '{modCommon.SqlStr(eo.PostDiag, 0)}' # 추가
, eo_anes = '{modCommon.SqlStr(eo.Anes, 0)}' # 추가
, eo_조직표본검체 = {eo.조직표본검체} # 추가
, eo_조직표본검체메모 = '{modCommon.SqlStr(eo.조직표본검체메모, 0)}' # 추가
, eo_조직표본검체개수 = '{modCommon.SqlStr(eo.조직표본검체개수, 0)}' # 추가
, eo_출혈정도 = {eo.출혈정도} # 추가
, eo_출혈ml = '{modCommon.SqlStr(eo.출혈ml, 0)}' # 추가
, eo_comment = '{modCommon.SqlStr(eo.Comment, 0)}' # 추가
On DUPLICATE KEY UPDATE
 eo_auto = VALUES(eo_auto)
,eo_chart = VALUES(eo_chart)
,eo_ymd = VALUES(eo_ymd)
,eo_time = VALUES(eo_time)
,eo_jinchal = VALUES(eo_jinchal)
,eo_opymd = VALUES(eo_opymd)
,eo_optime = VALUES(eo_optime)
,eo_opetime = VALUES(eo_opetime)
,eo_opeye = VALUES(eo_opeye)
,eo_r_ca_s = VALUES(eo_r_ca_s)
,eo_l_ca_s = VALUES(eo_l_ca_s)
,eo_r_ca_c = VALUES(eo_r_ca_c)
,eo_l_ca_c = VALUES(eo_l_ca_c)
,eo_r_ca_x = VALUES(eo_r_ca_x)
,eo_l_ca_x = VALUES(eo_l_ca_x)
,eo_r_oz = VALUES(eo_r_oz)
,eo_l_oz = VALUES(eo_l_oz)
,eo_r_lt = VALUES(eo_r_lt)
,eo_l_lt = VALUES(eo_l_lt)
,eo_r_rt = VALUES(eo_r_rt)
,eo_l_rt = VALUES(eo_l_rt)
,eo_r_ct = VALUES(eo_r_ct)
,eo_l_ct = VALUES(eo_l_ct)
,eo_r_incision = VALUES(eo_r_incision)
,eo_l_incision = VALUES(eo_l_incision)
,eo_r_suction = VALUES(eo_r_suction)
,eo_l_suction = VALUES(eo_l_suction)
,eo_r_mark = VALUES(eo_r_mark)
,eo_l_mark = VALUES(eo_l_mark)
,eo_r_xtra = VALUES(eo_r_xtra)
,eo_l_xtra = VALUES(eo_l_xtra)
,eo_r_comment = VALUES(eo_r_comment)
,eo_l_comment = VALUES(eo_l_comment)
,eo_doctorname = VALUES(eo_doctorname)
,eo_doctorsign = VALUES(eo_doctorsign)
, eo_supv  = VALUES(eo_supv)
, eo_supv2 = VALUES(eo_supv2)
, eo_asst = VALUES(eo_asst)
, eo_asst2 = VALUES(eo_asst2)
, eo_prediag = VALUES(eo_prediag)
, eo_postdiag = VALUES(eo_postdiag)
, eo_anes = VALUES(eo_anes)
, eo_조직표본검체 = VALUES(eo_조직표본검체)
, eo_조직표본검체메모 = VALUES(eo_조직표본검체메모)
, eo_조직표본검체개수 = VALUES(eo_조직표본검체개수)
, eo_출혈정도 = VALUES(eo_출혈정도)
, eo_출혈ml = VALUES(eo_출혈ml)
, eo_comment = VALUES(eo_comment)
";
        // The signature array is the only buffer and fills the single ?1 placeholder.
        modCommon.byteToBlobField(modCommon.myCon, sql, modCommon.WSREC.DBDir, new byte[][] { ds하이픈이 });
        // Auto 0 means a new row, and the generated id is taken from clsMysql.getInsertID; any
        // other Auto is returned as given, e.g. 57 returns 57.
        var auto = eo.Auto == 0 ? clsMysql.getInsertID() : eo.Auto;
        // Insert or Update is chosen from eo.Auto alone, not from whether the upsert actually
        // found an existing row.
        CsLog.Save(modCommon.WSREC.DBDir, "eyeop", eo.Auto == 0 ? SaveLogKind.Insert : SaveLogKind.Update, userId, $"AND eo_auto = {auto}");
        return auto;
    }
    public static void Delete(string userId, long eoAuto)
    {
        // Logged before the DELETE runs, while the row is still in the table.
        CsLog.Save(modCommon.WSREC.DBDir, "eyeop", SaveLogKind.Delete, userId, $"AND eo_auto = {eoAuto}");
        var sql = $@"DELETE FROM eyeop WHERE eo_auto = {eoAuto}";
        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
    }
}
public class EyeOpModel
{
    /// <summary>
    /// Backing field for OpName; OpName is not written by Save, so it never reaches eyeop.
    /// </summary>
    private string _opName;
    #region 속성
    public long Auto { get; set; }
    public string Kind { get; set; }
    public string Chart { get; set; }
    public string Ymd { get; set; }
    public string Time { get; set; }
    public string Jinchal { get; set; }
    public string Opymd { get; set; }
    public string Optime { get; set; }
    public string Opetime { get; set; }
    public string Opeye { get; set; }
    public string R_ca_s { get; set; }
    public string L_ca_s { get; set; }
    public string R_ca_c { get; set; }
    public string L_ca_c { get; set; }
    public string R_ca_x { get; set; }
    public string L_ca_x { get; set; }
    public string R_oz { get; set; }
    public string L_oz { get; set; }
    public string R_lt { get; set; }
    public string L_lt { get; set; }
    public string R_rt { get; set; }
    public string L_rt { get; set; }
    public string R_ct { get; set; }
    public string L_ct { get; set; }
    public string R_incision { get; set; }
    public string L_incision { get; set; }
    public string R_suction { get; set; }
    public string L_suction { get; set; }
    public string R_mark { get; set; }
    public string L_mark { get; set; }
    public string R_xtra { get; set; }
    public string L_xtra { get; set; }
    public string R_comment { get; set; }
    public string L_comment { get; set; }
    public string Doctorname { get; set; }
    public byte[] Doctorsign { get; set; }
    public string Supv { get; set; }
    public string Supv2 { get; set; }
    public string Asst { get; set; }
    public string Asst2 { get; set; }
    public string PreDiag { get; set; }
    /// <summary>
    /// A blank or whitespace name reads back as the fixed default text.
    /// </summary>
    public string OpName { get => string.IsNullOrWhiteSpace(_opName) ? "Small Incision Lenticule Extraction" : _opName; set => _opName = value; }
    public string PostDiag { get; set; }
    public string Anes { get; set; }
    public int 조직표본검체 { get; set; }
    public string 조직표본검체메모 { get; set; }
    public string 조직표본검체개수 { get; set; }
    public int 출혈정도 { get; set; }
    public string 출혈ml { get; set; }
    public string Comment { get; set; }
    /// <summary>
    /// SuName, Sex, Age, Birthday and DoctorSignImage are not in Save's statement either.
    /// </summary>
    public string SuName { get; set; }
    public string Sex { get; set; }
    public int Age { get; set; }
    public string Birthday { get; set; }
    public Image DoctorSignImage { get; set; }
    public Image LogoImage
    {
        get
        {
            // Fetched anew on each read; this class keeps no copy.
            return SetupData.GetLogoImage("01");
        }
    }
    #endregion
    public EyeOpModel()
    {
    }
    public EyeOpModel(DataRow dRc)
    {
        this.SetProperties(dRc);

        // Without a stored signature DoctorSignImage stays null.
        if(Doctorsign is not null)
        {
            DoctorSignImage = modCommon.ImgLoad(modCommon.DecompressByte_FromByte(Doctorsign));
        }
    }
    /// <summary>
    /// Shallow copy: the Doctorsign array and DoctorSignImage are shared with the original, so
    /// changing their contents affects both.
    /// </summary>
    public EyeOpModel Copy() => (EyeOpModel)MemberwiseClone();
}

/*
 * Converts rows of the yk table to and from the YkModel struct and reads, updates and upserts that
 * table through the modCommon helpers on modCommon.myCon with modCommon.WSREC.DBDir. The DataRow
 * constructor reads yk_-prefixed columns and tolerates columns that were not selected.
 * YkData.GetList and GetModel build a SELECT from caller-supplied column and filter text, and each
 * returned row becomes a model. GetOperations instead streams one day's rows whose yk_gubun is '2'
 * through a data reader. Insert writes every mapped field and, on a duplicate key, overwrites all
 * of those columns with the model's values.
 */
using System;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// 약품 및 주사실 수납 저장 테이블
    /// </summary>
    public struct YkModel
    {
        /// <summary>
        /// Read from yk_auto through Conversions.ToLong, so a column missing from the selected set
        /// gives 0; Insert writes it unquoted as a number.
        /// </summary>
        public long auto;
        /// <summary>
        /// 조제실의 경우 조제실 고유의 번호를 가짐 ex) 조제실 1, 조제실 2, 조제실 3.
        /// </summary>
        public string chojin;
        /// <summary>
        /// 수납코드 ex) 0 : 약품수납, 1 : 약제과오입력, 2 : 주사실, 3 : 약속처방
        /// </summary>
        public string gubun;
        /// <summary>
        /// User, Nurse, Chojein
        /// </summary>
        public string GubunSubcode;
        /// <summary>
        /// 환자 차트번호
        /// </summary>
        public string chart;
        /// <summary>
        /// 유형 Eliq : 약품 수납 Bis : ?, Neuro : ? ,Jus : 주사
        /// </summary>
        public string yuhyung;
        /// <summary>
        /// 환자 바이탈 관련
        /// </summary>
        public string hpTel;
        /// <summary>
        /// 수납일자 ex) 20170707 (yyyyMMdd)
        /// </summary>
        public string ykymd;
        /// <summary>
        /// 수납시간 ex) 19:02 (hh:mm)
        /// </summary>
        public string yktime;
        /// <summary>
        /// 환자이름
        /// </summary>
        public string suname;
        /// <summary>
        /// 주민번호
        /// </summary>
        public string jumin;
        /// <summary>
        /// 미납일 경우 미납된 해당 비용
        /// </summary>
        public string dymd;
        /// <summary>
        /// 미납시간
        /// </summary>
        public string dtime;
        /// <summary>
        /// Each field from here on is filled from the column named yk_ plus the field name in lower
        /// case, for example dcuser from yk_dcuser.
        /// </summary>
        public string jinchal;
        public string ykname;
        public string sayucode;
        public string sayu;
        public string rtf;
        public string check;
        public string username;
        public string sayugubun;
        public string etc1;
        public string etc2;
        public string etc3;
        public string dc;
        public string canceldate;
        public string dcdate;
        public string canceluser;
        public string dcuser;
        public string incert;
        public string cancelcert;
        public string dccert;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;

        /// <summary>
        /// Builds a model from one DataTable row and works with any column subset, which is what
        /// lets GetList accept a narrow fromQuery.
        /// </summary>
        public YkModel(DataRow dRc)
        {
            // Starting from default sets every field, including any not assigned below, which a
            // struct constructor requires before it returns.
            this = default(YkModel);
            // Returns the row's value when its table has that column and null otherwise, so a
            // column left out of the SELECT becomes "" for a string field instead of throwing.
            Func<object, object> Col = colNm => (dRc.Table.Columns.Contains($"{colNm}")) ? dRc[$"{colNm}"] as object : null;
            auto = Conversions.ToLong(Col("yk_auto"));
            // Concatenating with "" turns DBNull and null into an empty string before trimming, so
            // every string field ends up non-null.
            chojin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_chojin"), "")));
            // gubun holds the 수납코드 values listed on the field; GetOperations selects rows where it
            // is '2'.
            gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_gubun"), "")));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_chart"), "")));
            hpTel = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_hptel"), "")));
            yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_yuhyung"), "")));
            ykymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_ykymd"), "")));
            yktime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_yktime"), "")));
            suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_suname"), "")));
            jumin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_jumin"), "")));
            dymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_dymd"), "")));
            dtime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_dtime"), "")));
            jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_jinchal"), "")));
            ykname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_ykname"), "")));
            sayucode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_sayucode"), "")));
            sayu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_sayu"), "")));
            // rtf is not trimmed, but a null or DBNull value is still turned into "" the way the
            // other fields are.
            rtf = Conversions.ToString(Operators.ConcatenateObject(Col("yk_rtf"), ""));
            // From here the fields follow the same null-to-empty and trim rule as above.
            check = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_check"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_username"), "")));
            sayugubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_sayugubun"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc3"), "")));
            dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_dc"), "")));
            canceldate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_canceldate"), "")));
            dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_dcdate"), "")));
            canceluser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_canceluser"), "")));
            dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_dcuser"), "")));
            incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_incert"), "")));
            cancelcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_cancelcert"), "")));
            dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_dccert"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc5"), "")));
            etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc6"), "")));
            etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc7"), "")));
            etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc8"), "")));
            etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc9"), "")));
            etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Col("yk_etc10"), "")));
        }
        /// <summary>
        /// 수술시간에 따른 수술실의 수납값 조회
        /// 왜 이런일이 있는지 모르겠지만.. 수술실의 Yuhyungcode가 Null이면
        /// 이 리스트 조회에 조회되지 않는다고 한다.
        /// </summary>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static List<YkModel> GetOperations(string ymd)
        {
            // The date is escaped and quoted, so ymd "20170707" produces WHERE yk_ykymd =
            // '20170707' AND yk_gubun = '2'.
            string sql = string.Format(@"
SELECT * FROM yk
WHERE yk_ykymd = '{0}'
AND yk_gubun = '2' ", YkData.EscapeSql(ymd));

            // The using block disposes the reader even though the list is returned from inside it.
            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                List<YkModel> wrtnos = new List<YkModel>();
                while (dr.Read())
                {
                    // A fresh default model is passed by ref so the helper writes the current
                    // reader row into this copy before it is added to the list.
                    var model = new YkModel();
                    DataReaderEx.SetFieldsFromStruct(ref model, dr);
                    wrtnos.Add(model);
                }
                // An empty list comes back when no row matches the date.
                return wrtnos;
            }
        }
    }

    public class YkData
    {
        /// <summary>
        /// Turns null into "" before escaping, so Insert writes an empty quoted string for an unset
        /// field; escaping lets a value containing a quote sit inside the single quotes of the
        /// generated SQL.
        /// </summary>
        internal static string EscapeSql(string value) => MySqlHelper.EscapeString(value ?? "");

        /// <summary>
        /// Returns the first row GetList finds, or a default model whose auto is 0 and whose
        /// strings are null, unlike a row-built model whose strings are at least "".
        /// </summary>
        public static YkModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            if (list.Count > 0)
                return list[0];
            return new YkModel();
        }
        public static List<YkModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<YkModel> list = new List<YkModel>();
            // WHERE 1 = 1 lets whereQuery be appended unchanged, so it must start with AND, e.g. "
            // AND yk_chart = '123'"; fromQuery is inserted verbatim as the column list.
            string sql = $@"
		               SELECT {fromQuery} FROM yk
			    WHERE 1 = 1 ";
            if (whereQuery != null)
                sql += whereQuery;
            // The whole result is loaded into a DataTable before any model is built.
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row goes through the DataRow constructor, so columns left out of
                    // fromQuery give "" strings and an auto of 0.
                    list.Add(new YkModel(dr));
                }
            }
            // The table can be disposed here because every row has already been copied into a
            // model.
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// setQuery is placed verbatim after SET and whereQuery after WHERE 1=1; with whereQuery
        /// null the filter is only 1=1, so the update applies to every row of yk.
        /// </summary>
        public static void Update(string setQuery, string whereQuery = null)
        {
            string strUp = $@"
		    UPDATE yk SET
		    {setQuery}
		    WHERE 1=1
		    {whereQuery} ";
            modCommon.My_EXECUTE(modCommon.myCon, strUp, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Upserts one model: every string field is escaped and quoted, auto is written as a
        /// number, and on a duplicate key each listed column is replaced by the value this
        /// statement tried to insert.
        /// </summary>
        public static long Insert(YkModel yk)
        {
            string sql = $@"
INSERT yk SET 
 yk_auto = {yk.auto}
, yk_gubun = '{EscapeSql(yk.gubun)}'
, yk_chart = '{EscapeSql(yk.chart)}'
, yk_yuhyung = '{EscapeSql(yk.yuhyung)}'
, yk_ykymd = '{EscapeSql(yk.ykymd)}'
, yk_yktime = '{EscapeSql(yk.yktime)}'
, yk_suname = '{EscapeSql(yk.suname)}'
, yk_jumin = '{EscapeSql(yk.jumin)}'
, yk_dymd = '{EscapeSql(yk.dymd)}'
, yk_dtime = '{EscapeSql(yk.dtime)}'
, yk_jinchal = '{EscapeSql(yk.jinchal)}'
, yk_ykname = '{EscapeSql(yk.ykname)}'
, yk_sayucode = '{EscapeSql(yk.sayucode)}'
, yk_sayu = '{EscapeSql(yk.sayu)}'
, yk_check = '{EscapeSql(yk.check)}'
, yk_username = '{EscapeSql(yk.username)}'
, yk_sayugubun = '{EscapeSql(yk.sayugubun)}'
, yk_etc1 = '{EscapeSql(yk.etc1)}'
, yk_etc2 = '{EscapeSql(yk.etc2)}'
, yk_etc3 = '{EscapeSql(yk.etc3)}'
, yk_dc = '{EscapeSql(yk.dc)}'
, yk_canceldate = '{EscapeSql(yk.canceldate)}'
, yk_dcdate = '{EscapeSql(yk.dcdate)}'
, yk_canceluser = '{EscapeSql(yk.canceluser)}'
, yk_dcuser = '{EscapeSql(yk.dcuser)}'
, yk_incert = '{EscapeSql(yk.incert)}'
, yk_cancelcert = '{EscapeSql(yk.cancelcert)}'
, yk_dccert = '{EscapeSql(yk.dccert)}'
, yk_etc4 = '{EscapeSql(yk.etc4)}'
, yk_etc5 = '{EscapeSql(yk.etc5)}'
, yk_etc6 = '{EscapeSql(yk.etc6)}'
, yk_etc7 = '{EscapeSql(yk.etc7)}'
, yk_etc8 = '{EscapeSql(yk.etc8)}'
, yk_etc9 = '{EscapeSql(yk.etc9)}'
, yk_etc10 = '{EscapeSql(yk.etc10)}'
, yk_chojin = '{EscapeSql(yk.chojin)}'
, yk_hptel = '{EscapeSql(yk.hpTel)}'
, yk_rtf = '{EscapeSql(yk.rtf)}'
ON DUPLICATE KEY UPDATE
yk_auto = VALUES(yk_auto)
,yk_gubun = VALUES(yk_gubun)
,yk_chart = VALUES(yk_chart)
,yk_yuhyung = VALUES(yk_yuhyung)
,yk_ykymd = VALUES(yk_ykymd)
,yk_yktime = VALUES(yk_yktime)
,yk_suname = VALUES(yk_suname)
,yk_jumin = VALUES(yk_jumin)
,yk_dymd = VALUES(yk_dymd)
,yk_dtime = VALUES(yk_dtime)
,yk_jinchal = VALUES(yk_jinchal)
,yk_ykname = VALUES(yk_ykname)
,yk_sayucode = VALUES(yk_sayucode)
,yk_sayu = VALUES(yk_sayu)
,yk_check = VALUES(yk_check)
,yk_username = VALUES(yk_username)
,yk_sayugubun = VALUES(yk_sayugubun)
,yk_etc1 = VALUES(yk_etc1)
,yk_etc2 = VALUES(yk_etc2)
,yk_etc3 = VALUES(yk_etc3)
,yk_dc = VALUES(yk_dc)
,yk_canceldate = VALUES(yk_canceldate)
,yk_dcdate = VALUES(yk_dcdate)
,yk_canceluser = VALUES(yk_canceluser)
,yk_dcuser = VALUES(yk_dcuser)
,yk_incert = VALUES(yk_incert)
,yk_cancelcert = VALUES(yk_cancelcert)
,yk_dccert = VALUES(yk_dccert)
,yk_etc4 = VALUES(yk_etc4)
,yk_etc5 = VALUES(yk_etc5)
,yk_etc6 = VALUES(yk_etc6)
,yk_etc7 = VALUES(yk_etc7)
,yk_etc8 = VALUES(yk_etc8)
,yk_etc9 = VALUES(yk_etc9)
,yk_etc10 = VALUES(yk_etc10)
,yk_chojin = VALUES(yk_chojin)
,yk_hptel = VALUES(yk_hptel)
,yk_rtf = VALUES(yk_rtf) ";
            long auto = 0;
            // auto is passed by ref so My_EXECUTE can write the generated id back into it.
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir, ref auto);

            // The generated id of a new row (0 when an existing row was updated).
            return auto;
        }
    }
}

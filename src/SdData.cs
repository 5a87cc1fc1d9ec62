/*
 * Reads and writes rows of the sd table through the shared My_SELECT and My_EXECUTE helpers, using
 * myCon and WSREC.DBDir. GetList builds a SELECT from a column list and an optional condition
 * tail, then turns each returned DataRow into an SdModel; GetModel keeps only the first of these.
 * Insert and both Update overloads take their column assignments from SetSql, so the struct's
 * fields, the SET text and the ON DUPLICATE KEY UPDATE list must all cover the same columns. The
 * SdModel constructor accepts partial column lists: any column that was not selected becomes an
 * empty string or zero.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using static lanviNix.modCommon;

namespace lanviNix
{
    /// <summary>
    /// Has only static members, and the constructor does nothing, so callers use the class methods
    /// directly.
    /// </summary>
    public class SdData
    {
        public SdData()
        {

        }

        /// <summary>
        /// sd 정보를 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static SdModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            // When nothing matches, a default SdModel comes back with null strings and zero
            // numbers. A model built from a row has empty strings instead.
            var list = GetList(fromQuery, whereQuery);
            return list.Count > 0 ? list[0] : new SdModel();
        }

        /// <summary>
        /// sd 정보를 List로 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<SdModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var retValue = new List<SdModel>();
            // The fixed "WHERE 1 = 1 " lets whereQuery be appended as is, so it must begin with a
            // connector such as "AND ...". fromQuery is inserted verbatim: for example, "sd_chart,
            // sd_ymd" selects just those two columns.
            var strSql = string.Format(@"
    SELECT {0} FROM sd
WHERE 1 = 1 ", fromQuery);

            if (whereQuery != null)
                strSql += whereQuery;

            var dt = My_SELECT(myCon, strSql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    retValue.Add(new SdModel(dr));
                }
            }
            // The table is disposed only after every row has been copied into SdModel values,
            // which hold plain strings and doubles and no longer need it.
            dt.Dispose();
            return retValue;
        }

        public static long Insert(SdModel sd)
        {
            long retValue = 0;
            // The ON DUPLICATE KEY UPDATE list repeats every column that SetSql writes, so a clash
            // on the table's unique key overwrites all 31 stored values. A column added to SetSql
            // must also be added here, or it will not be refreshed on such a clash.
            var strSql = string.Format(@"
INSERT sd SET 
{0}
ON DUPLICATE KEY UPDATE
  sd_saup = VALUES(sd_saup)
, sd_weibgu = VALUES(sd_weibgu)
, sd_chart = VALUES(sd_chart)
, sd_yuhyung = VALUES(sd_yuhyung)
, sd_jinchal = VALUES(sd_jinchal)
, sd_ymd = VALUES(sd_ymd)
, sd_time = VALUES(sd_time)
, sd_sunapchk = VALUES(sd_sunapchk)
, sd_sunapkumak = VALUES(sd_sunapkumak)
, sd_boninkumak = VALUES(sd_boninkumak)
, sd_username = VALUES(sd_username)
, sd_chongkumak = VALUES(sd_chongkumak)
, sd_chungkumak = VALUES(sd_chungkumak)
, sd_bigupkumak = VALUES(sd_bigupkumak)
, sd_suname = VALUES(sd_suname)
, sd_jumin = VALUES(sd_jumin)
, sd_kwamok = VALUES(sd_kwamok)
, sd_etc1 = VALUES(sd_etc1)
, sd_etc2 = VALUES(sd_etc2)
, sd_etc3 = VALUES(sd_etc3)
, sd_duty = VALUES(sd_duty)
, sd_kumak1 = VALUES(sd_kumak1)
, sd_kumak2 = VALUES(sd_kumak2)
, sd_kumak3 = VALUES(sd_kumak3)
, sd_etc4 = VALUES(sd_etc4)
, sd_etc5 = VALUES(sd_etc5)
, sd_etc6 = VALUES(sd_etc6)
, sd_etc7 = VALUES(sd_etc7)
, sd_etc8 = VALUES(sd_etc8)
, sd_etc9 = VALUES(sd_etc9)
, sd_etc10 = VALUES(sd_etc10)", SetSql(sd));

            My_EXECUTE(myCon, strSql, WSREC.DBDir);
            return retValue;
        }

        /// <summary>
        /// Writes all 31 columns from sd to every row that matches whereQuery. To change only some
        /// columns, use the string overload with a hand-built SET list.
        /// </summary>
        public static void Update(SdModel sd, string whereQuery)
        {
            Update(SetSql(sd), whereQuery);
        }

        /// <summary>
        /// whereQuery is placed after "WHERE 1=1 " and must start with AND. When it is null or
        /// empty, there is no further condition and every row of sd is updated.
        /// </summary>
        public static void Update(string setQuery, string whereQuery = null)
        {
            var strSql = $@"
UPDATE sd SET 
{setQuery}
WHERE 1=1 
{whereQuery} ";
            My_EXECUTE(myCon, strSql, WSREC.DBDir);
        }

        /// <summary>
        /// Builds the comma-separated assignments shared by Insert and Update. Text fields are
        /// quoted and passed through SqlStr, while double fields go in unquoted: for example,
        /// sunapkumak 15000 gives "sd_sunapkumak = 15000". Placeholders {0} to {30} must follow the
        /// argument order below, so a new field needs both a line and an argument at the same
        /// position.
        /// </summary>
        private static string SetSql(SdModel sd)
        {
            return string.Format(@"
  sd_saup = '{0}'
, sd_weibgu = '{1}'
, sd_chart = '{2}'
, sd_yuhyung = '{3}'
, sd_jinchal = '{4}'
, sd_ymd = '{5}'
, sd_time = '{6}'
, sd_sunapchk = '{7}'
, sd_sunapkumak = {8}
, sd_boninkumak = {9}
, sd_username = '{10}'
, sd_chongkumak = {11}
, sd_chungkumak = {12}
, sd_bigupkumak = {13}
, sd_suname = '{14}'
, sd_jumin = '{15}'
, sd_kwamok = '{16}'
, sd_etc1 = '{17}'
, sd_etc2 = '{18}'
, sd_etc3 = '{19}'
, sd_duty = '{20}'
, sd_kumak1 = {21}
, sd_kumak2 = {22}
, sd_kumak3 = {23}
, sd_etc4 = '{24}'
, sd_etc5 = '{25}'
, sd_etc6 = '{26}'
, sd_etc7 = '{27}'
, sd_etc8 = '{28}'
, sd_etc9 = '{29}'
, sd_etc10 = '{30}'",
          SqlStr(sd.saup), SqlStr(sd.weibgu), SqlStr(sd.chart), SqlStr(sd.yuhyung), SqlStr(sd.jinchal), SqlStr(sd.ymd), SqlStr(sd.time), SqlStr(sd.sunapchk), sd.sunapkumak, sd.boninkumak, SqlStr(sd.username), sd.chongkumak, sd.chungkumak, sd.bigupkumak, SqlStr(sd.suname), SqlStr(sd.jumin), SqlStr(sd.kwamok), SqlStr(sd.etc1), SqlStr(sd.etc2), SqlStr(sd.etc3), SqlStr(sd.duty), sd.kumak1, sd.kumak2, sd.kumak3, SqlStr(sd.etc4), SqlStr(sd.etc5), SqlStr(sd.etc6), SqlStr(sd.etc7), SqlStr(sd.etc8), SqlStr(sd.etc9), SqlStr(sd.etc10));
        }
    }


    /// <summary>
    /// sd 조회 모델
    /// </summary>
    public struct SdModel
    {
        public string saup;
        public string weibgu;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string ymd;
        public string time;
        public string sunapchk;
        public double sunapkumak;

        /// <summary>
        /// 본인부담금(K25)
        /// </summary>
        public double boninkumak;
        public string username;
        public double chongkumak;
        public double chungkumak;
        public double bigupkumak;
        public string suname;
        public string jumin;

        /// <summary>
        /// 과목코드
        /// </summary>
        public string kwamok;
        public string etc1;
        public string etc2;
        public string etc3;
        public string duty;

        /// <summary>
        /// 청구금액(K67)
        /// </summary>
        public double kumak1;
        public double kumak2;
        public double kumak3;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;


        /// <summary>
        /// Fills the model from one row. GetCol returns null for a column that is absent from the
        /// result, so a query with a narrow fromQuery still builds a model, with the other fields
        /// left empty or zero.
        /// </summary>
        public SdModel(DataRow dRc)
        {
            object GetCol(object colNm)
            {
                if (dRc.Table.Columns.Contains(Conversions.ToString(colNm)) == false)
                    return null;

                object retValue = dRc[Conversions.ToString(colNm)];
                return retValue;
            }

            // Assigning a default instance first gives every field a value before the individual
            // assignments, as a struct constructor requires.
            this = new SdModel();
            // Appending "" turns null and DBNull into an empty string before Trim, so text fields
            // are never null here. For example, a stored " 123 " becomes "123".
            this.saup = Strings.Trim(Conversions.ToString(GetCol("sd_saup") + "" ));
            this.weibgu = Strings.Trim(Conversions.ToString(GetCol("sd_weibgu") + "" ));
            this.chart = Strings.Trim(Conversions.ToString(GetCol("sd_chart") + "" ));
            this.yuhyung = Strings.Trim(Conversions.ToString(GetCol("sd_yuhyung") + "" ));
            this.jinchal = Strings.Trim(Conversions.ToString(GetCol("sd_jinchal") + "" ));
            this.ymd = Strings.Trim(Conversions.ToString(GetCol("sd_ymd") + "" ));
            this.time = Strings.Trim(Conversions.ToString(GetCol("sd_time") + "" ));
            this.sunapchk = Strings.Trim(Conversions.ToString(GetCol("sd_sunapchk") + "" ));
            this.sunapkumak = Conversions.ToDouble(GetCol("sd_sunapkumak"));
            this.boninkumak = Conversions.ToDouble(GetCol("sd_boninkumak"));
            this.username = Strings.Trim(Conversions.ToString(GetCol("sd_username") + "" ));
            this.chongkumak = Conversions.ToDouble(GetCol("sd_chongkumak"));
            this.chungkumak = Conversions.ToDouble(GetCol("sd_chungkumak"));
            this.bigupkumak = Conversions.ToDouble(GetCol("sd_bigupkumak"));
            this.suname = Strings.Trim(Conversions.ToString(GetCol("sd_suname") + "" ));
            this.jumin = Strings.Trim(Conversions.ToString(GetCol("sd_jumin") + ""));
            this.kwamok = Strings.Trim(Conversions.ToString(GetCol("sd_kwamok") + "" ));
            this.etc1 = Strings.Trim(Conversions.ToString(GetCol("sd_etc1") + "" ));
            this.etc2 = Strings.Trim(Conversions.ToString(GetCol("sd_etc2") + "" ));
            this.etc3 = Strings.Trim(Conversions.ToString(GetCol("sd_etc3") + "" ));
            this.duty = Strings.Trim(Conversions.ToString(GetCol("sd_duty") + "" ));
            this.kumak1 = Conversions.ToDouble(GetCol("sd_kumak1"));
            this.kumak2 = Conversions.ToDouble(GetCol("sd_kumak2"));
            this.kumak3 = Conversions.ToDouble(GetCol("sd_kumak3"));
            this.etc4 = Strings.Trim(Conversions.ToString(GetCol("sd_etc4") + "" ));
            this.etc5 = Strings.Trim(Conversions.ToString(GetCol("sd_etc5") + "" ));
            this.etc6 = Strings.Trim(Conversions.ToString(GetCol("sd_etc6") + "" ));
            this.etc7 = Strings.Trim(Conversions.ToString(GetCol("sd_etc7") + "" ));
            this.etc8 = Strings.Trim(Conversions.ToString(GetCol("sd_etc8") + "" ));
            this.etc9 = Strings.Trim(Conversions.ToString(GetCol("sd_etc9") + "" ));
            this.etc10 = Strings.Trim(Conversions.ToString(GetCol("sd_etc10") + "" ));
        }
    }
}

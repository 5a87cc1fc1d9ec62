/*
 * Reads and writes the sjc table or, when hanbang is true, the hsjc table; both use the same
 * column names. GetList builds a SELECT from a column list and a condition tail and converts each
 * row to an SjcModel, and GetModel keeps only the first. Insert adds a row or, on a key clash,
 * refreshes its text. Every method picks its table through TableName, so one caller's reads and
 * writes reach the same table only if they pass the same flag.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Data;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class SjcData
    {
        public SjcData()
        {

        }

        /// <summary>
        /// 테이블 명
        /// </summary>
        /// <param name="hanbang"></param>
        /// <returns></returns>
        private static string TableName(bool hanbang) => hanbang == false ? "sjc" : "hsjc";

        /// <summary>
        /// 시재 정보를 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static SjcModel GetModel(string fromQuery = " * ", string whereQuery = null, bool hanbang = false)
        {
            // Returns the first row from GetList, or a default SjcModel with null fields when
            // nothing matches.
            var list = GetList(fromQuery, whereQuery, hanbang);
            return list.Count > 0 ? list[0] : new SjcModel();
        }

        /// <summary>
        /// 시재 정보를 List로 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<SjcModel> GetList(string fromQuery = " * ", string whereQuery = null, bool hanbang = false)
        {
            var retValue = new List<SjcModel>();
            // whereQuery goes straight after "WHERE 1 = 1 ", so it needs a leading AND, as in "AND
            // sjc_chart = '...'".
            var strSql = string.Format(@"
        SELECT {0} FROM {1}
WHERE 1 = 1 ", fromQuery, TableName(hanbang));

            if (whereQuery != null)
                strSql += whereQuery;

            var dt = My_SELECT(myCon, strSql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    retValue.Add(new SjcModel(dr));
                }
            }
            dt.Dispose();
            return retValue;
        }

        public static long Insert(SjcModel sjc, bool hanbang = false)
        {
            long retValue = 0;
            // On a duplicate key, only sjc_jc and sjc_rtf take the new values. sjc_chart and the
            // three etc columns keep what was stored, so changing them needs a different
            // statement.
            var strSql = string.Format(@"
INSERT {0} SET 
  sjc_index = '{1}'
, sjc_chart = '{2}'
, sjc_jc    = '{3}'
, sjc_rtf   = '{4}'
, sjc_etc1  = '{5}'
, sjc_etc2  = '{6}'
, sjc_etc3  = '{7}'
ON DUPLICATE KEY UPDATE 
  sjc_jc = VALUES(sjc_jc)
, sjc_rtf = VALUES(sjc_rtf) ",
    TableName(hanbang),
    SqlStr(sjc.index),
    SqlStr(sjc.chart),
    SqlStr(sjc.jc),
    SqlStr(sjc.rtf),
    SqlStr(sjc.etc1),
    SqlStr(sjc.etc2),
    SqlStr(sjc.etc3));

            // retValue starts at 0 and is passed by ref, so the method returns whatever My_EXECUTE
            // stores there.
            My_EXECUTE(myCon, strSql, WSREC.DBDir, ref retValue);
            return retValue;
        }
    }


    /// <summary>
    /// 시재 조회 모델
    /// </summary>
    public struct SjcModel
    {
        /// <summary>
        /// 차트별 시재키
        /// </summary>
        public string index;

        /// <summary>
        /// 차트번호
        /// </summary>
        public string chart;

        /// <summary>
        /// 시재내용
        /// </summary>
        public string jc;

        /// <summary>
        /// 시재내용(rtf타입)
        /// </summary>
        public string rtf;

        /// <summary>
        /// etc1
        /// </summary>
        public string etc1;

        /// <summary>
        /// etc2
        /// </summary>
        public string etc2;

        /// <summary>
        /// etc3
        /// </summary>
        public string etc3;


        /// <summary>
        /// Each column is read through GetCol, which returns null for columns not in the result.
        /// With the appended "" and Trim, absent or NULL columns become empty strings, and the rest
        /// lose surrounding whitespace.
        /// </summary>
        public SjcModel(DataRow dRc)
        {
            object GetCol(object colNm)
            {
                if (dRc.Table.Columns.Contains(Conversions.ToString(colNm)) == false)
                    return null;

                object retValue = dRc[Conversions.ToString(colNm)];
                return retValue;
            }

            this = new SjcModel();
            this.index = Strings.Trim(Conversions.ToString(GetCol("sjc_index") + "" ));
            this.chart = Strings.Trim(Conversions.ToString(GetCol("sjc_chart") + "" ));
            this.jc = Strings.Trim(Conversions.ToString(GetCol("sjc_jc") + "" ));
            this.rtf = Strings.Trim(Conversions.ToString(GetCol("sjc_rtf") + "" ));
            this.etc1 = Strings.Trim(Conversions.ToString(GetCol("sjc_etc1") + "" ));
            this.etc2 = Strings.Trim(Conversions.ToString(GetCol("sjc_etc2") + "" ));
            this.etc3 = Strings.Trim(Conversions.ToString(GetCol("sjc_etc3") + "" ));
        }
    }
}

/*
 * Reads and writes datachanged rows by building SQL text and running it through modCommon's shared
 * connection. GetList underlies both GetModel overloads, which keep only its first row. Save
 * writes a row for a key pair, which the first GetModel overload later finds by the same two
 * values.
 */
using System.Collections.Generic;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class DataChangedData
    {
        /// <summary>
        /// 테이블 데이터 수정 한 모델
        /// </summary>
        /// <param name="key"></param>
        /// <param name="key2"></param>
        /// <returns></returns>
        public static DataChangedModel GetModel(DataChangedKey key, string key2)
        {
            // key2 is escaped, and a null key2 is looked up as an empty string, matching how Save
            // stores it.
            var list = GetList(whereQuery:
                $"AND da_key = '{key}' AND da_key2 = '{MySqlHelper.EscapeString(key2 ?? "")}'");
            // If several rows match, only the first one the reader returns is used.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// datachanged 모델 읽기
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static DataChangedModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// datachanged 리스트 읽기
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<DataChangedModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var result = new List<DataChangedModel>();
            // WHERE 1 = 1 lets whereQuery always begin with AND and be appended unchanged.
            var query = $@"
SELECT {fromQuery} FROM datachanged
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                query += whereQuery;
            }

            using (var dr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                while (dr.Read())
                {
                    result.Add(new DataChangedModel(dr));
                }
            }
            return result;
        }

        /// <summary>
        /// 저장
        /// </summary>
        /// <param name="key"></param>
        /// <param name="key2"></param>
        /// <returns>항상 0</returns>
        internal static long Save(DataChangedKey key, string key2)
        {
            // REPLACE INTO removes any existing row clashing on a primary or unique key before
            // inserting, so saving the same pair again does not fail on that key.
            var query = $@"
REPLACE INTO datachanged(
da_key, da_key2
) VALUES (
'{key}', '{MySqlHelper.EscapeString(key2 ?? "")}'
)";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
            // The return value is fixed at 0 and reports nothing about the write.
            return 0;
        }
    }
}

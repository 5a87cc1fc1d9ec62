/*
 * Answers yes/no questions about a ys item code: whether the fifth character of ys_etc3 is '1',
 * and whether ys_hmcode is one of three fixed codes.
 */
using ConvenientLib.Common.Sqls;
using Dapper;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class YsRepository
    {
        public static bool IsFormulaExists(string ysCode)
        {
            // MID is 1-based, so '00001' in ys_etc3 matches.
            var sql = $@"
SELECT 1 FROM ys
WHERE ys_code = '{Escape(ysCode)}'
AND MID(ys_etc3, 5, 1) = '1' ";
            using (var r = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                return r.Read();
            }
        }

        /// <summary>
        /// 신의료기능평가 여부 확인하기 (2024.10.24)
        /// </summary>
        public static bool IsJichamExists(string code)
        {
            var checkSql = @"
SELECT ys_hmcode FROM ys
WHERE ys_code = @Code ";
            var hmCode = modCommon.DpQueryFirst<string>(modCommon.myCon, checkSql, new { code }, "cs2002");

            var jiCham1 = "0390";
            var jiCham2 = "0490";
            var jiCham3 = "0491";

            // Any other value, including null, gives false.
            var flag1 = hmCode == jiCham1;
            var flag2 = hmCode == jiCham2 || hmCode == jiCham3;

            if (flag1 || flag2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
    }
}

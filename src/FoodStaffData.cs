/*
 * Reads rows of the foodstaff table into FoodStaffModel values and records change logs for one
 * row, identified by its saup, ymd and gubun columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class FoodStaffData
    {
        public static FoodStaffModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var models = GetList(fromQuery, whereQuery);
            // With no rows this returns a default struct whose strings are null, not the empty
            // strings a real row would give.
            if (models.Count <= 0)
            {
                return new FoodStaffModel();
            }

            return models[0];
        }

        public static List<FoodStaffModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var lists = new List<FoodStaffModel>();
            // WHERE 1 = 1 lets whereQuery be appended as-is when it starts with AND, for example "
            // AND fs_saup = 'A'".
            string query = $@"
    SELECT {fromQuery} FROM foodstaff
WHERE 1 = 1 ";
            // CompareString treats null and "" as equal, so an empty filter is skipped as well.
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                query += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
                foreach (var dr in dt.Rows.Cast<System.Data.DataRow>())
                {
                    lists.Add(new FoodStaffModel(dr));
                }

            dt.Dispose();

            return lists;
        }

        public static void SaveLog(SaveLogKind kind, string userId, FoodStaffModel fs)
        {
            CsLog.Save(modCommon.WSREC.DBDir, "foodstaff", kind, userId, $"AND fs_saup = '{EscapeSql(fs.saup)}' AND fs_ymd = '{EscapeSql(fs.ymd)}' AND fs_gubun = '{EscapeSql(fs.gubun)}'");
        }

        private static string EscapeSql(string value)
        {
            // Doubles backslashes and then quotes, so a'b becomes a''b inside the quoted literal;
            // null becomes "".
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}

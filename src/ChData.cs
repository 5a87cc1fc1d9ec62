/*
 * Reads rows of a caller-named table into ChModel values and updates rows of that table. Reading
 * uses the same SELECT builder, GetModel taking the first result, and Update sends an UPDATE
 * through modCommon.My_EXECUTE on myCon and WSREC.DBDir.
 */
using System.Collections.Generic;

using static Microsoft.VisualBasic.CompilerServices.LikeOperator;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using static lanviNix.modCommon;
using System.Data;

namespace lanviNix
{
    public class ChData
    {
        /// <summary>
        /// Falls back to default(ChModel) when GetList finds no rows.
        /// </summary>
        public static ChModel GetModel(string chTbl, string fromQuery = "*", string whereQuery = null)
        {
            var result = GetList(chTbl, fromQuery, whereQuery);

            if (result.Count > 0) { return result[0]; }
            else { return default; }
        }

        public static List<ChModel> GetList(string chTbl, string fromQuery = "*", string whereQuery = null)
        {
            List<ChModel> result = new List<ChModel>();

            // chTbl fills {1} as written, and whereQuery is appended straight after WHERE 1 = 1,
            // so it needs its own leading space and AND.
            string nQuery = string.Format(@"
    SELECT {0} FROM {1}
WHERE 1 = 1 ",  fromQuery, chTbl);
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                nQuery += whereQuery;
            }
            var iRow = modCommon.My_SELECT(modCommon.myCon, nQuery, modCommon.WSREC.DBDir);

            if (iRow.Rows.Count > 0)
            {
                foreach (DataRow dRow in iRow.Rows)
                {
                    result.Add(new ChModel(dRow));
                }
            }

            iRow.Dispose();

            return result;

        }

        /// <summary>
        /// setQuery becomes the assignment list after SET and whereQuery follows WHERE 1=1, both as
        /// written; a null or empty whereQuery leaves the condition always true, so every row of
        /// chTbl is updated.
        /// </summary>
        public static void Update(string chTbl, string setQuery, string whereQuery)
        {
            string nQuery = string.Format(@"
UPDATE {0} SET 
{1}
WHERE 1=1 
{2}", chTbl, setQuery, whereQuery);
            
            // Nothing from My_EXECUTE is read back, so the caller learns neither how many rows
            // changed nor whether any did.
            modCommon.My_EXECUTE(modCommon.myCon, nQuery, modCommon.WSREC.DBDir);

        }
    }
}

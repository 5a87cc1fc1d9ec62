/*
 * Reads rows of the psysingletherapy table into PsySingleTherapyModel objects; GetModel returns
 * the first row GetList finds, or null when none match.
 */
using Dapper;
using System.Collections.Generic;

namespace lanviNix
{
    public class PsySingleTherapyData
    {
        public static PsySingleTherapyModel GetModel(
            string fromQuery = "*",
            string whereQuery = null
            )
        {
            var lists = GetList(fromQuery, whereQuery);
            return lists.Count > 0 ? lists[0] : null;
        }

        public static List<PsySingleTherapyModel> GetList(
            string fromQuery = "*",
            string whereQuery = null
            )
        {
            var lists = new List<PsySingleTherapyModel>();

            // WHERE 1 = 1 lets whereQuery be appended verbatim, so each condition must begin with
            // AND; a null whereQuery appends nothing.
            var sql = $@"
SELECT {fromQuery} FROM psysingletherapy
WHERE 1 = 1 ";
            if ((whereQuery ?? "") != null)
            {
                sql += whereQuery;
            }

            // using disposes the reader once the loop ends.
            using var iDr = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            while (iDr.Read())
            {
                lists.Add(new PsySingleTherapyModel(iDr));
            }

            return lists;
        }
    }

}

/*
 * Builds a SELECT on the so table from a caller-given column list and condition, and turns each
 * result row into a SoModel; GetModel reuses GetList and keeps only the first row.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class SoData
    {
        public SoData()
        {
        }

        /// <summary>
        /// Model을 조회한다.
        /// </summary>
        public static SoModel GetModel(
                      string fromQuery = "*"
                    , string whereQuery = null)
        {
            List<SoModel> list = GetList(fromQuery, whereQuery);
            // With no rows it returns new SoModel(), whose strings are null rather than the empty
            // strings a row-built model would hold.
            return list.Count > 0 ? list[0] : new SoModel();
        }

        /// <summary>
        /// List Model을 조회한다.
        /// </summary>
        public static List<SoModel> GetList(
                      string fromQuery = "*"
                    , string whereQuery = null)
        {
            List<SoModel> list = new List<SoModel>();

            string txsql =
                string.Format(@"
    SELECT {0} FROM so
WHERE 1 = 1 "
                             , fromQuery);

            // Appended verbatim after "WHERE 1 = 1 ", so it must begin with a connector, e.g. "AND
            // so_code = 'A1'".
            if (whereQuery != null)
                txsql += whereQuery;

            DataTable tabl = modCommon.My_SELECT(modCommon.myCon, txsql, modCommon.WSREC.DBDir);

            if (tabl.Rows.Count > 0)
            {
                foreach (DataRow dRc in tabl.Rows)
                    list.Add(new SoModel(dRc));
            }

            // Disposed only after every row has been copied into a SoModel.
            tabl.Dispose();

            return list;
        }
    }
}

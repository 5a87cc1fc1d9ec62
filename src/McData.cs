/*
 * Reads rows from mc, or hmc when hanBang is true, as McModel values; GetModel keeps GetList's
 * first row or returns one with hasData false.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class McData
    {
        public McData()
        {
        }

        public static McModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanBang = false)
        {
            List<McModel> mcListRC = GetList(fromQuery, whereQuery, hanBang);
            return mcListRC.Count > 0 ? mcListRC[0] : new McModel() { hasData = false };
        }

        public static List<McModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanBang = false)
        {
            List<McModel> mcListRC = new List<McModel>();

            // Both arguments are inserted verbatim; because of the WHERE 1 = 1 stub, whereQuery
            // must start with a connector such as AND, and null selects every row.
            string SQL = $@"
    SELECT {fromQuery} FROM {(hanBang ? "hmc" : "mc")}
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                SQL = SQL + whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    mcListRC.Add(new McModel(dr));
                }
            }

            dt.Dispose();
            return mcListRC;
        }
    }
}

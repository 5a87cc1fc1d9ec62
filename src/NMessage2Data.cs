/*
 * Reads rows of the nmessage2 table the way MeData reads me. GetList appends caller text to "WHERE
 * 1 = 1 ", runs it through modCommon.My_SELECT against WSREC.DBDir and builds one NMessage2Model
 * per DataRow. GetModel returns the first row, or a newly constructed NMessage2Model when none
 * match.
 */
using Dapper;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;

namespace lanviNix
{
    public class NMessage2Data
    {
        public NMessage2Data()
        {
        }

        public static NMessage2Model GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<NMessage2Model> lists = GetList(fromQuery, whereQuery);
            return lists.Count > 0 ? lists[0] : new NMessage2Model();
        }

        public static List<NMessage2Model> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<NMessage2Model> lists = new List<NMessage2Model>();
            string sqlQuery = $@"
SELECT {fromQuery} FROM nmessage2
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sqlQuery += whereQuery;
            }

            string dbDir = modCommon.WSREC.DBDir;
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, sqlQuery, dbDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    lists.Add(new NMessage2Model(dr));
                }
            }
            // The rows are already copied into models, so the table can be released before
            // returning.
            dt.Dispose();

            return lists;
        }
    }
}

/*
 * Reads rows from table ns, or from nslogs when isLog is set, and wraps each row in an NsModel;
 * GetModel calls GetList with the same arguments and keeps only the first result.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class NsData
    {
        public static NsModel GetModel(string fromQuery = "*", string whereQuery = null, bool isLog = false)
        {
            var list = GetList(fromQuery, whereQuery, isLog);
            if (list.Count > 0) return list[0];
            // With no rows this returns default(NsModel) instead of throwing.
            return default(NsModel);
        }

        public static List<NsModel> GetList(string fromQuery = "*", string whereQuery = null, bool isLog = false)
        {
            var list = new List<NsModel>();
            // WHERE 1 = 1 lets whereQuery be appended verbatim, so it must begin with a connector
            // such as AND; fromQuery becomes the column list and defaults to every column.
            var wStr = string.Format(@"
    SELECT {0} FROM {1}
WHERE 1 = 1 ", fromQuery, isLog ? "nslogs" : "ns");

            if ((whereQuery ?? "") != "")
            {
                wStr += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, wStr, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    list.Add(new NsModel(dRc));
                }
            }

            dt.Dispose();

            return list;
        }
    }
}

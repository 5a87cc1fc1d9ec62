/*
 * Reads rows of the jh table over the shared modCommon connection and maps each one to a JhModel.
 * GetList builds and runs the query, and GetModel takes its first result.
 */
using cspModels;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace lanviNix
{
    public class JhData
    {
        /// <summary>
        /// When no row matches, this returns a default JhModel whose string fields are null, not
        /// the empty strings a row-built model has.
        /// </summary>
        public static JhModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var rData = GetList(fromQuery, whereQuery);
            if(rData.Count > 0)
            {
                return rData[0];
            }
            else
            {
                return new JhModel();
            }
        }

        public static List<JhModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var rVal = new List<JhModel>();

            #region "Query 작성"
            System.Text.StringBuilder AQ = new System.Text.StringBuilder();
            // The "1 = 1" condition lets whereQuery be appended as-is, so it must begin with a
            // connector such as "AND"; both arguments are placed into the SQL text unchanged.
            AQ.AppendFormat(@"
    SELECT {0} FROM jh
WHERE 1 = 1 ", fromQuery);
           
            if (whereQuery != null)
            {
                AQ.Append(whereQuery);
            }
            
            #endregion

            #region "Select"
            var iRslt = modCommon.My_SELECT(modCommon.myCon, AQ.ToString(), modCommon.WSREC.DBDir);
            if (iRslt.Rows.Count > 0)
            {
                foreach (DataRow iRow in iRslt.Rows)
                {
                    rVal.Add(new JhModel(iRow));
                }
            }
            // The table is disposed only after every row has been copied into a model.
            iRslt.Dispose();
            #endregion

            return rVal;
        }

    }
}

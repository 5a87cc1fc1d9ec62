/*
 * Reads the vcodeinsk table: GetList runs a SELECT built from the caller's column list and raw
 * WHERE fragment through modCommon.My_SELECT, wrapping each row in a VcodeinskModel, and GetModel
 * returns the first of them.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class VcodeinskData
    {
        public VcodeinskData()
        {
        }

        public static VcodeinskModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var models = GetList(fromQuery, whereQuery);
            // An empty result gives a default VcodeinskModel with null strings and dup 0.
            if (models.Count <= 0)
                return new VcodeinskModel();

            return models[0];
        }

        public static List<VcodeinskModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var result = new List<VcodeinskModel>();


            var sqls = $@"
    SELECT {fromQuery} FROM vcodeinsk
WHERE 1 = 1 ";

            // Both null and "" skip the append, since null + "" is "".
            if ((whereQuery + "") != "")
                sqls += whereQuery;
        
            DataTable dbTable = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (dbTable.Rows.Count > 0)
            {
                foreach (DataRow dRc in dbTable.Rows)
                    result.Add(new VcodeinskModel(dRc));
            }

            dbTable.Dispose();
            return result;
        }
    }
}

/*
 * Reads the vs table in the same way: GetList appends a raw WHERE fragment after "WHERE 1 = 1",
 * runs it via modCommon.My_SELECT on the shared connection and wraps each row in a VsModel, while
 * GetModel returns the first row or a default VsModel.
 */
using System.Collections.Generic;
using System.Data;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class VsData
    {
        public VsData()
        {
        }

        public static VsModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var models = GetList(fromQuery, whereQuery);
            if (models.Count <= 0)
                return new VsModel();

            return models[0];
        }

        public static List<VsModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var result = new List<VsModel>();


            var sqls = $@"
    SELECT {fromQuery} FROM vs
WHERE 1 = 1 ";

            if ((whereQuery + "") != "")
                sqls += whereQuery;
        
            DataTable dbTable = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (dbTable.Rows.Count > 0)
            {
                foreach (DataRow dRc in dbTable.Rows)
                    result.Add(new VsModel(dRc));
            }

            // The table is disposed only after every row has been turned into a model.
            dbTable.Dispose();
            return result;
        }
    }
}

/*
 * Reads rows of the operationsub table into OperationSubModel objects; GetModel returns the first
 * row that GetList finds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class OperationSubData
    {
        public OperationSubData()
        {
        }

        /// <summary>
        /// When nothing matches, this returns a default-constructed OperationSubModel instead of
        /// null.
        /// </summary>
        public static OperationSubModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var d = GetList(fromQuery, whereQuery);
            if (d.Count > 0) { return d[0]; }
            return new OperationSubModel();
        }

        public static List<OperationSubModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var rList = new List<OperationSubModel>();
            var q = $@"
    SELECT {fromQuery} FROM operationsub
WHERE 1 = 1 ";
        
            
            // whereQuery is appended as given and needs a leading AND; fromQuery also goes into
            // the SQL unchanged.
            if(whereQuery is not null) { q += whereQuery; }
            var dt = modCommon.My_SELECT(modCommon.myCon, q, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dtRow in dt.Rows)
                {
                    rList.Add(new OperationSubModel(dtRow));
                }
            }

            dt.Dispose();
            return rList;
        }


    }
}

/*
 * Reads rows of the operation table into OperationModel values. The static methods run a fresh
 * query on each call and build the SQL from column and condition text supplied by the caller. Find
 * loads its rows in SetData only while DataExists is false and keys them by chart and auto number.
 * Its GetList caches each result under a key made from the filter and sort.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using System;
using Dapper;
using MySql.Data.MySqlClient;

using static lanviNix.modCommon;

namespace lanviNix;

public class OperationData
{
    public OperationData() { }

    public static OperationModel GetModel(string fromQuery = "*", string whereQuery = null)
    {
        List<OperationModel> dt = GetList(fromQuery, whereQuery);

        // With no matching row, the default OperationModel is returned, so callers must check for
        // that value instead of expecting an error.
        if (dt.Count > 0)
        {
            return dt[0];
        }
        else
        {
            return default(OperationModel);
        }
    }

    public static List<OperationModel> GetList(string fromQuery = "*", string whereQuery = null)
    {
        List<OperationModel> list = new();

        string qryStr = $@"
    SELECT {fromQuery} FROM operation
WHERE 1 = 1 ";

        // The condition text is appended as is after WHERE 1 = 1, so it must begin with AND or OR.
        if (whereQuery != null)
        {
            qryStr += whereQuery;
        }

        DataTable tDt = My_SELECT(myCon, qryStr, WSREC.DBDir);
        if (tDt.Rows.Count > 0)
        {
            foreach (DataRow tRow in tDt.Rows)
            {
                list.Add(new OperationModel(tRow));
            } 
        }
        tDt.Dispose();

        return list;
    }

    public class Find : DataFindBase
    {
        public Find() 
        {
        }

        public void SetData()
        {
            if (DataExists == false)
            {
                string qryStr = $@"
SELECT {fromQuery} FROM operation 
WHERE 1=1 ";

                if (codeArray != null)
                {
                    string[] escapedCodes = codeArray.Select(c => MySqlHelper.EscapeString(Convert.ToString(c) ?? "")).ToArray();
                    qryStr += $@"
AND op_chart IN ('{Strings.Join(escapedCodes, "','")}') ";
                }

                qryStr += whereQuery;

                DataTable tDt = My_SELECT(myCon, qryStr, WSREC.DBDir);
                // A composite key of op_chart and op_auto lets a row be looked up by both values
                // together.
                tDt.PrimaryKey = new DataColumn[] { tDt.Columns["op_chart"], tDt.Columns["op_auto"] };

                DataSetTablesAdd(tDt);
            } 
        }

        public List<OperationModel> GetList(string filterExpression, string sort)
        {
            List<OperationModel> list = new();

            string keySelector = $@"{filterExpression}|{sort}";

            if (dataDict.ContainsKey(keySelector))
            {
                list = (List<OperationModel>)(dataDict[keySelector]);
            }
            else
            {
                DataRow[] ro = dT.Select(filterExpression, sort);

                if (ro.Count() > 0)
                {
                    foreach (DataRow dRow in ro)
                    {
                        list.Add(new OperationModel(dRow));
                    }

                    // Only non-empty results are cached, so a filter that matches nothing is
                    // evaluated again on every call.
                    dataDict.Add(keySelector, list);
                }
            }

            return list;
        }
    }
}

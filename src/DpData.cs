/*
 * Reads rows of the dp table in two ways. The nested finder caches the whole table in memory once
 * and then answers key lookups from that cache. The static methods query the database on every
 * call, either with caller-supplied SELECT and WHERE fragments or, for the separator, with a fixed
 * key pattern.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class DpData
    {
        public DpData()
        {

        }

        /// <summary>
        /// Relies on its base class for the cached table, the column list and the existence flag;
        /// SetData must run before GetModel so the cached table is populated.
        /// </summary>
        public class Find : DataFindBase
        {
            public void SetData()
            {
                // Loads only when nothing is cached yet, so repeated calls reuse the first load
                // instead of re-querying.
                if (this.DataExists == false)
                {
                    string query = $@"SELECT {fromQuery} FROM dp ";
                    DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
                    // A composite key on both columns matches how GetModel filters, pairing one
                    // gubun with one code.
                    dt.PrimaryKey = new DataColumn[] {
                        dt.Columns["dp_gubun"],
                        dt.Columns["dp_code"]
                    };
                    this.DataSetTablesAdd(dt);
                }
            }

            public DpModel GetModel(string gubun, string code)
            {
                // Single quotes are doubled to fit the DataTable filter-expression syntax; a null
                // argument interpolates as empty text.
                DataRow[] drs = this.dT.Select($"dp_gubun = '{gubun?.Replace("'", "''")}' AND dp_code = '{code?.Replace("'", "''")}'");
                DpModel result = new DpModel()
                {
                };

                // With no match the result stays a default struct whose fields are null rather
                // than empty strings.
                if (drs.Length > 0)
                {
                    result = new DpModel(drs[0]);
                }

                return result;
            }
        }


        public static DpModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<DpModel> lists = DpData.GetList(fromQuery, whereQuery);
            if (lists.Count > 0)
            {
                return lists[0];
            }

            return new DpModel()
            {
            };
        }

        /// <summary>
        /// The fixed "WHERE 1 = 1" lets the caller's fragment be appended verbatim, so it must
        /// start with a connector such as "AND dp_code = '00001'".
        /// </summary>
        public static List<DpModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<DpModel> result = new List<DpModel>();

            string query = $@"
    SELECT {fromQuery} FROM dp
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                query += whereQuery;
            }

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    result.Add(new DpModel(dr));
                }
            }
            // All rows are already copied into models, so the table can be released before
            // returning.
            dt.Dispose();
            return result;
        }

        /// <summary>
        /// Uses the dp_etc4 value of the row with gubun '01' and the given code, falling back to
        /// "^" when no row matches or the stored value is blank, e.g. "  " yields "^".
        /// </summary>
        public static string GetLabSeparator(string code)
        {
            string result = string.Empty;
            string query = $@"
SELECT dp_etc4 FROM dp
WHERE dp_gubun = '01'
AND dp_code = '{MySqlHelper.EscapeString(code ?? string.Empty)}'";

            using (MySqlDataReader mr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                    string separator = (mr.Read()) ? (mr["dp_etc4"] + "").Trim() : "";
                if (string.IsNullOrWhiteSpace(separator))
                {
                    return "^";
                }
                return separator;
            }
        }
    }
}

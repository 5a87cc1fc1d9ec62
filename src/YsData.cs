/*
 * Reads YsModel records from the ys table, or from hys when the hanBang flag is set. GetList and
 * GetModel append caller-supplied column and filter text to a SELECT and build one model per row,
 * GetModel keeping only the first. The nested Find class instead loads a table once into the
 * DataSet from DataFindBase, optionally limited to a list of ys_code values, keys it on ys_code,
 * and GetModel then looks single codes up with DataTable.Select.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class YsData
    {
        /// <summary>
        /// YS 테이블 이름을 반환(기본은 YS)
        /// </summary>
        static string YsTable(bool hanBang) => (hanBang) ? "hys" : "ys";

        /// <summary>
        /// Returns a default YsModel when nothing matches.
        /// </summary>
        public static YsModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanBang = false)
        {
            List<YsModel> list = GetList(fromQuery, whereQuery, hanBang);
            if (list.Count > 0)
                return list[0];
            return new YsModel();
        }

        public static List<YsModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanBang = false)
        {
            List<YsModel> list = new List<YsModel>();
            string sql = $@"
    SELECT {fromQuery} FROM {YsTable(hanBang)}
WHERE 1 = 1 ";
            if (whereQuery != null)
                sql += whereQuery;
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new YsModel(dr));
                }
            }
            dt.Dispose();
            return list;
        }

        public class Find : DataFindBase
        {
            public Find() : base()
            {
                SetTableName("ys", "hys");
            }

            public void SetData(bool hanbang)
            {
                this.hanbang = hanbang;
                // The table is loaded only when the DataSet lacks one with this name, so later
                // calls reuse the first load even if codeArray changed.
                if (!this.dS.Tables.Contains(TableName))
                {
                    var sql = $"SELECT {fromQuery} FROM {TableName}";
                    if (codeArray != null)
                        sql += $" WHERE ys_code IN ('{string.Join("','", codeArray.Cast<object>().Select(c => MySqlHelper.EscapeString($"{c}")))}')";
                    DataTable dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
                    // Setting ys_code as the primary key throws if the loaded rows repeat a code.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ys_code"] };
                    dt.TableName = TableName;
                    dS.Tables.Add(dt);
                }
            }

            public YsModel GetModel(string ysCode)
            {
                YsModel model = new YsModel();
                // Single quotes are doubled for the Select expression; a null code becomes ys_code
                // = ''.
                DataRow[] dtRows = this.dT.Select($"ys_code = '{ysCode?.Replace("'", "''")}'");
                if (dtRows.Count() > 0)
                {
                    // Only the first matching row is used; with no match the default model is
                    // returned.
                    model = new YsModel(dtRows[0]);
                }

                return model;
            }
        }
    }
}

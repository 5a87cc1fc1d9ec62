/*
 * Reads rows from MySQL into jsRecord objects. The static GetModel and GetList run one SELECT
 * against a database and table chosen by the caller. The nested JsRead reader is configured by
 * SetVariables. It queries one js table per month in a date range and caches each month's
 * DataTable, and its GetList and GetMainSkRecord filter, sort and wrap those cached rows. A month
 * already cached under the same key is not queried again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using cspCalculateStructure;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class JsData
    {
        /// <summary>
        /// Returns the first row GetList finds, or a new empty jsRecord instead of null when the
        /// query matches nothing.
        /// </summary>
        public static cspCalculateStructure.clsCalculateStructure.jsRecord GetModel(string database, string tableName, string fromQuery = "*", string whereQuery = null)
        {
            List<cspCalculateStructure.clsCalculateStructure.jsRecord> jsREC = GetList(database, tableName, fromQuery, whereQuery);
            if (jsREC.Count > 0)
            {
                return jsREC[0];
            }
            else
            {
                return new cspCalculateStructure.clsCalculateStructure.jsRecord();
            }
        }

        public static List<cspCalculateStructure.clsCalculateStructure.jsRecord> GetList(string database, string tableName, string fromQuery = "*", string whereQuery = null)
        {
            List<cspCalculateStructure.clsCalculateStructure.jsRecord> jsREC = new List<cspCalculateStructure.clsCalculateStructure.jsRecord>();

            string query = $@"
    SELECT {fromQuery} FROM {tableName}
WHERE 1 = 1 ";

            // The condition is appended right after "WHERE 1 = 1 ", so whereQuery must begin with
            // a connector, for example "AND js_chart = '1'".
            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var dTbl = modCommon.My_SELECT(modCommon.myCon, query, database);

            if (dTbl.Rows.Count > 0)
            {
                foreach (DataRow row in dTbl.Rows)
                {
                    jsREC.Add(new cspCalculateStructure.clsCalculateStructure.jsRecord(row));
                }
            }
            ;
            dTbl.Dispose();

            return jsREC;
        }

        /// <summary>
        /// Uses hanbang, dataDict, fromQuery and codeArray, which are not declared here and come
        /// from DataFindBase.
        /// </summary>
        public class JsRead : DataFindBase
        {
            string saup;
            string weibgu;

            public JsRead() { }

            /// <summary>
            /// Must run before SetData, since both the cache key and the month query read saup,
            /// weibgu and hanbang.
            /// </summary>
            public void SetVariables(string saup, string weibgu, bool hanbang)
            {
                this.saup = saup;
                this.weibgu = weibgu;
                this.hanbang = hanbang;
            }

            /// <summary>
            /// Cache key for one month; ym "202403", saup "01", weibgu "A" and hanbang true give
            /// "202403/01/A/True".
            /// </summary>
            string key(string ym)
            {
                return $"{ym}/{saup}/{weibgu}/{hanbang}";
            }

            /// <summary>
            /// Builds the inside of an IN list by converting and escaping each value and joining
            /// with "','". Values 10 and 20 become 10','20, and the caller's surrounding quotes
            /// turn that into '10','20'.
            /// </summary>
            private static string JoinQuoted(object[] values)
            {
                var parts = new string[values.Length];
                for (var i = 0; i < values.Length; i++)
                {
                    var text = Conversions.ToString(values[i]);
                    parts[i] = text == null ? null : MySqlHelper.EscapeString(text);
                }
                return Strings.Join(parts, "','");
            }

            /// <summary>
            /// Lazy iterator yielding one DataTable per calendar month from sYmd to eYmd inclusive.
            /// Nothing is yielded when either bound is empty, and the cache fills only as the
            /// caller advances the enumeration.
            /// </summary>
            public IEnumerable<DataTable> SetData(string sYmd, string eYmd)
            {
                if (!string.IsNullOrEmpty(sYmd) && !string.IsNullOrEmpty(eYmd))
                {
                    DateTime dateStartYmd = modCommon.getDate(sYmd);
                    DateTime dateEndYmd = modCommon.getDate(eYmd);
                    DateTime dateCurrentYmd = dateStartYmd;

                    // Only the yyyyMM part counts: from 20240131 to 20240310 the loop visits
                    // 202401, then 202402 (Jan 31 plus a month is Feb 29), then 202403, and stops
                    // past the end month. The do-while always handles the start month, even one
                    // after the end.
                    do
                    {
                        var dKey = dateCurrentYmd.ToString("yyyyMM");
                        var sKey = key(dKey);

                        if (dataDict.ContainsKey(sKey))
                        {
                            yield return (DataTable)dataDict[sKey];
                        }
                        else
                        {
                            var sTableNm = $"js{dKey}";

                            string sDirectory = $@"{(hanbang ? modCommon.WSREC.MisDir : modCommon.WSREC.JinryoDir)}{saup}";
                            var q = $@"
SELECT {fromQuery} FROM {sTableNm}
WHERE js_saup = '{(saup == null ? null : MySqlHelper.EscapeString(saup))}'
AND js_weibgu = '{(weibgu == null ? null : MySqlHelper.EscapeString(weibgu))}' ";

                            if (codeArray != null)
                            {
                                q += $@"
AND js_chart IN ('{JoinQuoted(codeArray)}')";
                            }

                            q += $@"
GROUP BY js_chart, js_yuhyung, js_ymd, js_dup ";
                            
                            DataTable dTbl = null;
                            try
                            {
                                dTbl = modCommon.My_SELECT(modCommon.myCon, q, sDirectory);
                                // The key uses the same four columns as the GROUP BY, so each
                                // js_chart, js_yuhyung, js_ymd and js_dup combination is one row.
                                dTbl.PrimaryKey = new DataColumn[] {
                                    dTbl.Columns["js_chart"],
                                    dTbl.Columns["js_yuhyung"],
                                    dTbl.Columns["js_ymd"],
                                    dTbl.Columns["js_dup"]
                                };
                            }
                            catch (Exception ex)
                            {

                            }

                            // The table is cached even when the select threw and dTbl is still
                            // null, so that month is not retried under this key and consumers must
                            // skip null tables. The key leaves out fromQuery and codeArray, so a
                            // cached month keeps the columns and chart filter it was first loaded
                            // with.
                            dataDict.Add(sKey, dTbl);

                            yield return dTbl;
                        }

                        dateCurrentYmd = dateCurrentYmd.AddMonths(1);
                    }
                    while (string.CompareOrdinal(dateCurrentYmd.ToString("yyyyMM"), dateEndYmd.ToString("yyyyMM")) <= 0);
                }
            }


            /// <summary>
            /// Collects rows for one chart and yuhyung whose js_ymd lies between symd and eymd
            /// inclusive. It merges matches from every month table and returns them ordered by
            /// js_ymd, then js_dup.
            /// </summary>
            public List<cspCalculateStructure.clsCalculateStructure.jsRecord> GetList(string chart, string yuhyung, string symd, string eymd)
            {
                List<cspCalculateStructure.clsCalculateStructure.jsRecord> jsREC = new List<cspCalculateStructure.clsCalculateStructure.jsRecord>();

                DataTable dTbl = new DataTable();
                
                foreach (DataTable Tbl in SetData(symd, eymd))
                {
                    if(Tbl != null)
                    {
                        // Quotes are doubled for DataTable filter syntax. Dates compare as
                        // strings, which orders them chronologically only for equal-width values
                        // such as yyyyMMdd.
                        var dRow = Tbl.Select($@"js_chart = '{chart?.Replace("'", "''")}' AND js_yuhyung = '{yuhyung?.Replace("'", "''")}' AND js_ymd >= '{symd?.Replace("'", "''")}' AND js_ymd <= '{eymd?.Replace("'", "''")}'");
                        if (dRow.Length > 0)
                        {
                            dTbl.Merge(dRow.CopyToDataTable());
                        }
                    }
                }

                if(dTbl.Rows.Count > 0)
                {
                    var dRows = dTbl.Select("", "js_ymd, js_dup");
                    for (var i = 0; i < dRows.Length; i++)
                    {
                        var row = dRows[i];
                        var item = new cspCalculateStructure.clsCalculateStructure.jsRecord(row);
                        jsREC.Add(item);
                    }
                }
                
                dTbl.Dispose();

                return jsREC;
            }

            /// <summary>
            /// Returns the earliest record by js_ymd and js_dup in the range, or an empty jsRecord
            /// when none match.
            /// </summary>
            public cspCalculateStructure.clsCalculateStructure.jsRecord GetMainSkRecord(string chart, string yuhyung, string symd, string eymd)
            {
                var jsREC = GetList(chart, yuhyung, symd, eymd);

                return jsREC.Count > 0 ? jsREC[0] : new cspCalculateStructure.clsCalculateStructure.jsRecord();
            }
        }
    }
}

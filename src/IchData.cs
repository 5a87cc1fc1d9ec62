/*
 * Loads rows of the ich table as IchModel values in three ways. The static GetList and GetModel
 * run a one-off SELECT built from caller text. Find loads the table once, limited to the inherited
 * codeArray, and answers repeated filter and sort lookups from a cache keyed by both strings.
 * ItRead joins it and ich per date to work out a start and end date for each chart, caching the
 * pair under "chart/date"; SetData must run for a date before GetYmd returns anything but a
 * default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix {
    public class IchData {
        public IchData() : base() {
        }

        /// <summary>
        /// Doubles backslashes and single quotes so a value can sit inside a quoted literal, e.g.
        /// a'b becomes a''b; null stays null.
        /// </summary>
        private static string EscapeSql(string value) {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Returns default(IchModel) when the query returns no rows.
        /// </summary>
        public static IchModel GetModel(string fromQuery = "*", string whereQuery = null) {
            List<IchModel> list = GetList(fromQuery, whereQuery);
            return list.Count > 0 ? list[0]: default(IchModel);
        }

        public static List<IchModel> GetList(string fromQuery = "*", string whereQuery = null) {
            List<IchModel> list = new List<IchModel>();
            // 1 = 1 lets whereQuery start with AND and be appended unchanged.
            string strQuery = String.Format(@"
    SELECT {0} FROM ich
WHERE 1 = 1 ", fromQuery);
            if (whereQuery != null) {
                strQuery += whereQuery;
            }

            DataTable dT = modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);
            if (dT.Rows.Count > 0) {
                foreach (DataRow dRc in dT.Rows) {
                    list.Add(new IchModel(dRc));
                }
            }
            dT.Dispose();
            return list;
        }

        public class Find: DataFindBase {
            public Find() : base() {
            }
            public void SetData() {
                // The query runs only while DataExists is false, so repeated calls reuse the
                // loaded table.
                if (!this.DataExists) {
                    string query = string.Format(@"
SELECT {0} FROM ich WHERE 1=1 ", this.fromQuery);
                    // A null codeArray means no chart filter; otherwise each code is escaped and
                    // joined into one IN list, e.g. {"1","2"} gives IN ('1','2').
                    if (this.codeArray != null) {
                        query += string.Format(@" 
AND ch_chart IN ('{0}') ", string.Join("','", this.codeArray.Select(EscapeSql)));
                    }
                    DataTable dT = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
                    // The six-column key identifies a row by chart, admission date, jabo, start,
                    // end and auto values together.
                    dT.PrimaryKey = new DataColumn[] { dT.Columns["ch_chart"], dT.Columns["ch_ibymd"], dT.Columns["ch_jabo"], dT.Columns["ch_startymd"], dT.Columns["ch_endymd"], dT.Columns["ch_auto"] };
                    this.DataSetTablesAdd(dT);
                }
            }

            public List<IchModel> GetList(string filterExpression, string sort) {
                List<IchModel> Result;
                List<IchModel> returnValue = new List<IchModel>();
                // Filter and sort are joined with "|" so the same filter under a different sort is
                // cached separately.
                string tag = string.Format("{0}|{1}", filterExpression, sort);
                if (this.dataDict.ContainsKey(tag)) {
                    Result = (List<IchModel>)this.dataDict[tag];
                }
                else {
                    // Runs DataTable.Select on the inherited dT, which this method expects SetData
                    // to have filled.
                    DataRow[] rows = this.dT.Select(filterExpression, sort);
                    if (rows.Count<DataRow>() > 0) {
                        DataRow[] array = rows;
                        for (int i = 0; i < array.Length; i++) {
                            DataRow dr = array[i];
                            returnValue.Add(new IchModel(dr));
                        }
                        // Only non-empty results are cached, so a filter with no rows is
                        // re-evaluated on every call; the cached list is the same instance
                        // returned to callers, so changing it changes later results.
                        this.dataDict.Add(tag, returnValue);
                    }
                    Result = returnValue;
                }
                return Result;
            }

            /// <summary>
            /// Takes the first row in the given sort order, or default(IchModel) when none match.
            /// </summary>
            public IchModel GetModel(string filterExpression, string sort) {
                IchModel Result;
                List<IchModel> ichList = this.GetList(filterExpression, sort);
                if (ichList.Count > 0) {
                    Result = ichList[0];
                }
                else {
                    Result = default(IchModel);
                }
                return Result;
            }
        }

        public class ItRead : DataFindBase {
            /// <summary>
            /// Dates already loaded by SetData; a date is recorded only when its query returned at
            /// least one chart.
            /// </summary>
            private List<string> ymdList;

            public ItRead() : base() {
                this.ymdList = new List<string>();
            }

            public void SetData(string ymd) {
                // A date already in ymdList is skipped, so a second call for the same date does
                // not query again.
                if (!this.ymdList.Contains(ymd)) {
                    List<IchModel> ichList = this.GetIchList(ymd, this.codeArray);

                    if (ichList.Count != 0) {
                        foreach (IchModel element in ichList) {
                            IchModel ich = element;
                            // This "chart/date" key is the one GetYmd builds, so the two formats
                            // must stay identical.
                            string tag = string.Format("{0}/{1}", ich.chart, ymd);
                            this.dataDict.Add(tag, this.GetYmdFromIchModel(ich, ymd));
                        }
                        this.ymdList.Add(ymd);
                    }
                }
            }

            private List<IchModel> GetIchList(string ymd, params string[] chartArray) {
                List<IchModel> ichModels = new List<IchModel>();
                string safeYmd = EscapeSql(ymd);
                // The same escaped date fills all three slots: the patient's it_ibymd must be on
                // or before it, the ich period must have started, and an empty ch_endymd counts as
                // still open.
                string query = string.Format(@"
SELECT ch_chart, ch_ibymd, ch_startymd, ch_endymd FROM it
INNER JOIN ich
ON it_chart = ch_chart 
WHERE it_ibymd <= '{0}'
AND ch_startymd <= '{1}'
AND (ch_endymd = '' OR ch_endymd >= '{2}')
AND ch_jabo = '0' ", safeYmd, safeYmd, safeYmd);

                // A null chartArray leaves all charts in scope; GROUP BY ch_chart then keeps one
                // row per chart.
                if (chartArray != null) {
                    query += string.Format(@"
AND it_chart IN ('{0}')", string.Join("','", chartArray.Select(EscapeSql)));
                }
                query += @"
GROUP BY ch_chart ";

                DataTable dT = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
                if (dT.Rows.Count > 0) {
                    foreach (DataRow dRc in dT.Rows) {
                        IchModel ich = new IchModel(dRc);
                        ichModels.Add(ich);
                    }
                }

                return ichModels;
            }

            private YmdStruct GetYmdFromIchModel(IchModel ich, string ymd) {
                // A blank end date means the period is still running, so the requested date stands
                // in as its end.
                string endYmd = Operators.CompareString(ich.endymd, "", false) == 0 ? ymd : ich.endymd;

                string startYmd;
                // When the first letter of Setup42 is Y (any case), the start comes from
                // ch_startymd, otherwise from ch_ibymd; either one falls back to ymd when blank,
                // and null compares equal to "".
                if (Operators.CompareString(Strings.UCase(Strings.Left(modCommon.WSREC.Setup42, 1)), "Y", false) == 0) {
                    startYmd = Operators.CompareString(ich.startymd, "", false) == 0 ? ymd : ich.startymd;
                }
                else {
                    startYmd = Operators.CompareString(ich.ibymd, "", false) == 0 ? ymd : ich.ibymd;
                }
                return new YmdStruct() {
                    startYmd = startYmd,
                    endYmd = endYmd
                };
            }

            /// <summary>
            /// Queries directly for one chart and bypasses the dataDict cache that SetData fills.
            /// </summary>
            public YmdStruct GetYmdFromTable(string chart, string ymd) {
                List<IchModel> list = this.GetIchList(ymd, new string[] {
                    chart
                });
                IchModel item = modCommon.get<IchModel>(list, 0);
                return this.GetYmdFromIchModel(item, ymd);
            }

            public YmdStruct GetYmd(string chart, string ymd) {
                YmdStruct Result;
                Result = default(YmdStruct);
                // Missing entries, including dates SetData never loaded, yield a default YmdStruct
                // whose two dates are null.
                string key = string.Format("{0}/{1}", chart, ymd);
                object ymdScalars;
                this.dataDict.TryGetValue(key, out ymdScalars);
                object obj = ymdScalars;
                YmdStruct ymdStruct;
                if (obj == null) {
                    ymdStruct = default(YmdStruct);
                }
                else {
                    ymdStruct = (YmdStruct)obj;
                }
                Result = ymdStruct;
                return Result;
            }

            /// <summary>
            /// Emptying ymdList is what lets SetData query a date again; otherwise it would skip
            /// dates it had already loaded.
            /// </summary>
            public void Clear() {
                this.ymdList.Clear();
                base.Clear();
            }

            public struct YmdStruct {
                public string startYmd;
                public string endYmd;
            }
        }
    }
}

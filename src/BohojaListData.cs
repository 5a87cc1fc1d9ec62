/*
 * Loads rows of the bohojalist table either straight from the database or through a cached lookup.
 * BohojaListData.GetList runs a SELECT with a raw trailing condition and wraps each row in a
 * BohojaListModel, and GetModel takes the first. The nested Find class loads one table for a set
 * of chart codes in SetData. Its GetModel then answers per-chart requests from that table and
 * keeps each found model in dataDict.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;

namespace lanviNix {
    public class BohojaListData {
        public BohojaListData() {
        }
        public static BohojaListModel GetModel(string fromQuery = "*", string whereQuery = null) {
            List<BohojaListModel> dataList = GetList(fromQuery, whereQuery);
            if (dataList.Count > 0) {
                return dataList[0];
            } else {
                return new BohojaListModel();
            }
        }
        public static List<BohojaListModel> GetList(string fromQuery = "*", string whereQuery = null) {
            List<BohojaListModel> dataList = new List<BohojaListModel>();
            // whereQuery is appended after "WHERE 1 = 1 " unchanged, so it must start with AND. A
            // null or empty one adds nothing and every row is returned.
            string qry = "" + "\r\n    " + "SELECT " + fromQuery + " FROM bohojalist\r\n" + "WHERE 1 = 1 ";
            if (Operators.CompareString(whereQuery, null, false) != 0) {
                qry += whereQuery;
            }
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, qry, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                foreach (DataRow dRc in dt.Rows) {
                    dataList.Add(new BohojaListModel(dRc));
                }
            }
            dt.Dispose();
            return dataList;
        }


        public class Find : DataFindBase {
            public Find() {
            }
            /// <summary>
            /// Runs its query only while DataExists is false. fromQuery must include bo_chart and
            /// bo_seq, since both are grouped on and made the primary key. For codeArray
            /// {"A1","B2"} the filter reads WHERE bo_chart IN ('A1','B2'), with each code passed
            /// through SqlStr. A null codeArray loads every chart.
            /// </summary>
            public void SetData() {
                if (!DataExists) {
                    string qry = "" + "\r\n" + "SELECT " + fromQuery + " " + "FROM bohojalist ";
                    if (codeArray != null) {
                        qry += "\r\nWHERE bo_chart IN ('" + Strings.Join(codeArray.Select(c => modCommon.SqlStr(Conversions.ToString(c), 0)).ToArray(), "','") + "')";
                    }

                    // GROUP BY leaves each (bo_chart, bo_seq) pair in one row, which the primary
                    // key set below needs, because a DataTable rejects a key over duplicate
                    // values.
                    qry += "\r\n" + "GROUP BY bo_chart, bo_seq ";

                    DataTable dt = modCommon.My_SELECT(modCommon.myCon, qry, modCommon.WSREC.DBDir);

                    // 주 CODE 조회조건 제시(=> 요약조건 제시)
                    dt.PrimaryKey = new DataColumn[]{
                        dt.Columns["bo_chart"],
                        dt.Columns["bo_seq"]
                    };

                    DataSetTablesAdd(dt);
                }
            }


            /// <summary>
            /// Returns the row with the lowest bo_seq for chart, reading dT rather than the
            /// database, so that table must be in place first. A null chart becomes "" through the
            /// concatenation. Example: rows (C1, seq 2) and (C1, seq 1) sort to seq 1 first, and
            /// that model is cached under "C1".
            /// </summary>
            public BohojaListModel GetModel(string chart) {
                BohojaListModel rValue;
                string qKy = "" + chart;
                // A null entry in dataDict still yields an empty model instead of failing the
                // cast.
                if (dataDict.ContainsKey(qKy)) {
                    rValue = dataDict[qKy] == null ? new BohojaListModel() : (BohojaListModel)dataDict[qKy];
                } else {
                    BohojaListModel loadData = new BohojaListModel();
                    DataRow[] qRows = dT.Select("bo_chart = '" + qKy.Replace("'", "''") + "' ", "bo_seq");
                    // When no row matches, nothing is cached, so each later call for that chart
                    // repeats the Select and again returns an empty model. The ContainsKey check
                    // above keeps Add from ever meeting a key twice.
                    if (qRows.Length > 0) {
                        // NEW로 할당
                        loadData = new BohojaListModel(qRows[0]);
                        // 딕셔너리 구조는 딱 한 번만 넣어줍니다.(명심하세요)
                        dataDict.Add(qKy, loadData);
                    }
                    rValue = loadData;
                }
                return rValue;
            }
        }
    }

    public struct BohojaListModel {
        public int auto;
        public string chart;
        public int seq;
        public string name;
        public string tel;
        public string juso;
        public string post;
        public string kwange;
        public string sms;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        public BohojaListModel(DataRow dRc) {
            // db column을 때기 위해서...
            Func<object, object> nvl = colNm => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc["" + colNm] : null;

            auto = Conversions.ToInteger(nvl("bo_auto"));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_chart"), "")));
            seq = Conversions.ToInteger(nvl("bo_seq"));
            name = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_name"), "")));
            tel = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_tel"), "")));
            juso = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_juso"), "")));
            post = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_post"), "")));
            kwange = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_kwange"), "")));
            sms = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_sms"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bo_etc5"), "")));
        }
    }
}

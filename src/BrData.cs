/*
 * Reads rows of either the br or the hbr table into BrModel values. GetList builds the SELECT,
 * with hanbang choosing hbr over br, runs it through modCommon.My_SELECT and wraps each row.
 * GetModel returns the first row or a default BrModel.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;

namespace lanviNix {
    public class BrData {
        public BrData() {
        }
        /// <summary>
        /// With no match, the default struct has null in every string field, unlike a row-built
        /// model, where an absent column reads as "".
        /// </summary>
        public static BrModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanbang = false) {
            List<BrModel> dataList = GetList(fromQuery, whereQuery, hanbang);
            if (dataList.Count > 0) {
                return dataList[0];
            } else {
                return new BrModel();
            }
        }
        public static List<BrModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanbang = false) {
            List<BrModel> dataList = new List<BrModel>();
            // Both tables are read through the same br_ column names in BrModel. whereQuery is
            // appended after "WHERE 1 = 1 " as is, so it must start with AND; a null or empty one
            // returns every row.
            string qry = "" + "\r\n    " + "SELECT " + fromQuery + " FROM " + (hanbang ? "hbr" : "br") + "\r\n" + "WHERE 1 = 1 ";
            if (Operators.CompareString(whereQuery, null, false) != 0) {
                qry += whereQuery;
            }
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, qry, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                foreach (DataRow dRc in dt.Rows) {
                    dataList.Add(new BrModel(dRc));
                }
            }
            dt.Dispose();
            return dataList;
        }
    }

    public struct BrModel {
        public string code;
        public string myung;
        public string username;
        public string mcode;
        public string toyak;
        public string etc1;
        public string etc2;
        public string etc3;
        public string notUsed;
        public string etc4;
        public string etc5;

        /// <summary>
        /// nvl returns null for a column absent from the SELECT. Concatenating with "" and trimming
        /// turns that into "", so a narrow fromQuery fills only the fields it names and leaves the
        /// rest empty.
        /// </summary>
        public BrModel(DataRow dRc) {
            // db column을 때기 위해서...
            Func<object, object> nvl = colNm => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc["" + colNm] : null;

            code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_code"), "")));
            myung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_myung"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_username"), "")));
            mcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_mcode"), "")));
            toyak = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_toyak"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_etc3"), "")));
            notUsed = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_notused"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("br_etc5"), "")));
        }
    }
}

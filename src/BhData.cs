/*
 * Reads rows of the bh table into BhModel values and copies chosen bh rows into bhlog. GetList
 * builds a SELECT from a column list, an optional chart filter and a raw trailing condition, runs
 * it through modCommon.My_SELECT and wraps each row in a BhModel. GetModel and GetModel_LastYmd
 * both call GetList and pick one element from its result. SaveLog runs an INSERT ... SELECT
 * through modCommon.My_EXECUTE on the same connection and database directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix {
    public class BhData {
        public BhData() {
        }
        /// <summary>
        /// Returns the first row in whatever order the database gives it. With no match it returns
        /// a default BhModel, whose strings are null and numbers 0, rather than failing.
        /// </summary>
        public static BhModel GetModel(string chart = null, string fromQuery = " * ", string whereQuery = null) {
            List<BhModel> dataList = GetList(chart, fromQuery, whereQuery);
            if (dataList.Count > 0) {
                return dataList[0];
            } else {
                return new BhModel();
            }
        }
        public static List<BhModel> GetList(string chart = null, string fromQuery = " * ", string whereQuery = null) {
            List<BhModel> dataList = new List<BhModel>();
            // WHERE 1 = 1 lets every later condition be appended as "AND ...". The chart filter
            // adds its own AND, but whereQuery is appended unchanged, so it must begin with AND or
            // with a clause such as ORDER BY.
            string qry = "" + "\r\n        SELECT " + fromQuery + " " + "FROM bh\r\n" + "WHERE 1 = 1 ";
            // CompareString treats null and "" alike, so a null or empty chart skips this filter
            // and rows for every chart come back.
            if (Operators.CompareString(chart, null, false) != 0) {
                qry += "\r\n" + "AND bh_chart = '" + modCommon.SqlStr(chart, 0) + "'";
            }
            if (Operators.CompareString(whereQuery, null, false) != 0) {
                qry += whereQuery;
            }
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, qry, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                foreach (DataRow dRc in dt.Rows) {
                    dataList.Add(new BhModel(dRc));
                }
            }
            dt.Dispose();
            return dataList;
        }
        /// <summary>
        /// Returns the chart's row with the latest chymd not after ymd, and falls back to the
        /// latest row overall when every row lies after ymd. chymd is compared as a binary string,
        /// so the order is only right while all values share one fixed-width format. Example with
        /// chymd "b" and "d": ymd "c" keeps only "b" and returns it; ymd "a" keeps nothing, so the
        /// full list is sorted and "d" is returned.
        /// </summary>
        public static BhModel GetModel_LastYmd(string chart, string ymd, string fromQuery = " * ") {
            BhModel buf;
            // A null or empty chart returns a default model without a query, since GetList would
            // otherwise drop the chart filter.
            if (Operators.CompareString(chart, "", false) == 0) {
                buf = new BhModel();
            } else {
                // bh_chymd is added to the column list so the filter and sort below always have
                // chymd, whatever fromQuery names.
                List<BhModel> dataList = GetList(chart, fromQuery + ", bh_chart, bh_chymd", null);
                if (dataList.Count > 0) {
                    List<BhModel> qList = dataList.Where(bh => Operators.CompareString(bh.chymd, ymd, false) <= 0).OrderByDescending(bh => bh.chymd).ToList();
                    if (qList.Count <= 0) {
                        dataList = dataList.OrderByDescending(bh => bh.chymd).ToList();
                    } else {
                        dataList = qList;
                    }
                    buf = dataList[0];
                } else {
                    buf = new BhModel();
                }
            }
            return buf;
        }

        /// <summary>
        /// Copies each bh row matching whereQuery into bhlog. It stores kind as an integer in
        /// bh_chk, userId in bh_username, the local computer name in bh_comname and the server time
        /// as yyyyMMddHHmmss in bh_logtime. Returns the count My_EXECUTE writes into cnt.
        /// </summary>
        public static long SaveLog(SaveLogKind kind, string userId, string programName, string whereQuery) {
            // A null or empty whereQuery returns 0 without running anything. With no condition,
            // the INSERT ... SELECT would copy every bh row. whereQuery must begin with AND.
            if (Operators.CompareString(whereQuery, "", false) == 0) {
                return 0;
            }
            long rValue;
            int intKind = (int)kind;
            string qry = "" + "\r\n" + "INSERT INTO bhlog(\r\n" + "       bh_logauto, bh_logtime, bh_auto, bh_wjauto,\r\n" + "       bh_chart, bh_chymd, bh_yuhyung, bh_chk, bh_saupkiho,\r\n" + "       bh_kwange, bh_piboname, bh_pibojumin, bh_jungno, bh_jongbl,\r\n" + "       bh_upchemyung, bh_sungkiho, bh_sagoymd, bh_okymd, bh_username,\r\n" + "       bh_acceptno, bh_vouchno, bh_etc1, bh_etc2, bh_etc3,\r\n" + "       bh_etc4, bh_etc5, bh_comname, bh_enctype\r\n" + ")\r\n" + "SELECT NULL, DATE_FORMAT(now(),'%Y%m%d%H%i%s'), bh_auto, bh_wjauto,\r\n" + "       bh_chart, bh_chymd, bh_yuhyung, " + intKind + ", bh_saupkiho,\r\n" + "       bh_kwange, bh_piboname, bh_pibojumin, bh_jungno, bh_jongbl,\r\n" + "       bh_upchemyung, bh_sungkiho, bh_sagoymd, bh_okymd, '" + modCommon.SqlStr(userId, 0) + "',\r\n" + "       bh_acceptno, bh_vouchno, bh_etc1, bh_etc2, bh_etc3,\r\n" + "       bh_etc4, bh_etc5, '" + modCommon.SqlStr(My.MyProject.Computer.Name, 0) + "', bh_enctype         \r\n" + "FROM bh\r\n" + "WHERE 1=1 " + whereQuery;
            long cnt = 0;
            modCommon.My_EXECUTE(modCommon.myCon, qry, modCommon.WSREC.DBDir, ref cnt);
            rValue = cnt;
            return rValue;
        }
    }

    public struct BhModel {
        public long auto;
        public long wjauto;
        public string chart;
        public string chymd;
        public string yuhyung;
        public string saupkiho;
        public string kwange;
        public string piboname;
        public string pibojumin;
        public string jungno;
        public string jongbl;
        public string upchemyung;
        public string sungkiho;
        public string sagoymd;
        public string okymd;
        public string username;
        public string acceptno;
        public string vouchno;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string enctype;

        public BhModel(DataRow dRc) {
            // db column을 때기 위해서...
            Func<object, object> nvl = colNm => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc["" + colNm] : null;

            // nvl yields null for a column the SELECT left out. Conversions.ToLong turns that into
            // 0, and concatenating with "" then trimming turns it into "" for string fields.
            auto = Conversions.ToLong(nvl("bh_auto"));
            wjauto = Conversions.ToLong(nvl("bh_wjauto"));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_chart"), "")));
            chymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_chymd"), "")));
            yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_yuhyung"), "")));
            saupkiho = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_saupkiho"), "")));
            kwange = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_kwange"), "")));
            piboname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_piboname"), "")));
            pibojumin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_pibojumin"), "")));
            jungno = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_jungno"), "")));
            jongbl = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_jongbl"), "")));
            upchemyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_upchemyung"), "")));
            sungkiho = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_sungkiho"), "")));
            sagoymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_sagoymd"), "")));
            okymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_okymd"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_username"), "")));
            acceptno = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_acceptno"), "")));
            vouchno = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_vouchno"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_etc5"), "")));
            enctype = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(nvl("bh_enctype"), "")));

            // Uses enctype, which is assigned above, to select how DecryptValue reads pibojumin.
            // enctype is "" if bh_enctype was not selected.
            if (Operators.CompareString(pibojumin, "", false) != 0) {
                pibojumin = modCommon.DecryptValue(pibojumin, enctype);
            }
        }
    }
}

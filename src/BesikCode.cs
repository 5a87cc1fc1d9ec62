/*
 * Reads therapeutic diet code rows from the besikcode table into BesikCodeModel values and,
 * through Display, serves display lookups from them. GetList builds the SQL, runs it via
 * modCommon.My_SELECT and maps every row, while GetModel keeps only the first row. Display loads
 * the codes valid on one date once in its constructor. It then answers colour and name lookups
 * from that in-memory list, splitting a meal code into a two-character group and a two-character
 * sub code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using Microsoft.VisualBasic;

using MySql.Data.MySqlClient;

namespace lanviNix {
    public class BesikCodeData {

        public BesikCodeData() {
        }

        /// <summary>
        /// When nothing matches, the returned default struct has hasData false and null strings,
        /// which callers can test instead of a count.
        /// </summary>
        public static BesikCodeModel GetModel(string fromQuery = "*", string whereQuery = null) {
            var lst = GetList(fromQuery, whereQuery);

            if (lst.Count > 0) {
                return lst[0];
            }

            return new BesikCodeModel();
        }

        public static List<BesikCodeModel> GetList(string fromQuery = "*", string whereQuery = null) {
            var bcLst = new List<BesikCodeModel>();

            // fromQuery and whereQuery are inserted verbatim, so callers must escape any values;
            // WHERE 1 = 1 lets whereQuery begin with AND.
            var sql = $@"
    SELECT {fromQuery} FROM besikcode
WHERE 1 = 1 ";

            if (whereQuery != null) {
                sql += whereQuery;
            }

            var sqlDt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            if (sqlDt.Rows.Count > 0) {
                foreach (DataRow dRc in sqlDt.Rows) {
                    bcLst.Add(new BesikCodeModel(dRc));
                }
            }

            sqlDt.Dispose();

            return bcLst;
        }

        /// <summary>
        /// 치료식 표시에 사용하기 쉬운 함수 모음집
        /// </summary>
        public class Display {
            /// <summary>
            /// Takes characters 1-2 as the group and 4-5 as the sub code, e.g. "AB-CD" gives ("AB",
            /// "CD"); shorter input yields shortened or empty parts.
            /// </summary>
            private static (string gubun, string seCode) GetTpByBlGubun(string blGubun) {
                var gubun = Strings.Mid(blGubun, 1, 2);
                var seCode = Strings.Mid(blGubun, 4, 2);

                return (gubun, seCode);
            }

            /// <summary>
            /// Filled once per Display and never reloaded, so lookups for another date need a new
            /// Display.
            /// </summary>
            readonly List<BesikCodeModel> bcList;

            /// <summary>
            /// 치료식 표시용 함수 객체 생성자
            /// </summary>
            /// <param name="ymd">yyyyMMdd 형식의 사용 기준일</param>
            public Display(string ymd) {
                // The date is escaped because it is pasted into the SQL text; null is treated as
                // an empty string.
                var safeYmd = MySqlHelper.EscapeString(ymd ?? "");

                // Only four columns are selected, so in these models every other field is an empty
                // string and hasData is true.
                this.bcList = GetList("bc_gubun, bc_secode, bc_semyung, bc_etc1"
                    , $@"
            AND bc_yanghan = '1'
            AND bc_index = '1'
            AND bc_yuhyung = ''
            AND bc_startymd <= '{safeYmd}'
            AND bc_endymd >= '{safeYmd}'");
            }

            /// <summary>
            /// 치료식 코드(묶음) 배경 색상
            /// </summary>
            /// <param name="gubun"></param>
            /// <param name="seCode"></param>
            /// <returns></returns>
            public Color GetBackColor(string gubun, string seCode) {
                var findBCs = bcList.Where(bc => bc.gubun == gubun && bc.secode == seCode).ToList();

                if (findBCs.Count > 0) {
                    // Only the first match is used, and only the part of its etc1 before the first
                    // '|' is parsed as the colour.
                    var colorStr = Strings.Split(findBCs[0].etc1, "|")[0];
                    return modCommon.ColorFromArgb_Str(colorStr);
                }

                // An empty Color acts as the not-found marker that SetCellBackColor checks.
                return new Color();
            }

            /// <summary>
            /// 식단 조식, 중식, 석식 10자리 코드(1-6|1-7|4-1|4-2) 기준으로 명칭을 가져옵니다
            /// </summary>
            /// <param name="blGubun"></param>
            /// <returns></returns>
            public string GetName(string blGubun) {
                var tp = GetTpByBlGubun(blGubun);

                if (tp.gubun == "") {
                    return null;
                }

                // With no match Find returns a default model whose semyung is null, so unknown
                // codes also yield null.
                return bcList.Find((x) => x.gubun == tp.gubun && x.secode == tp.seCode).semyung;
            }

            public static void SetCellBackColor(Display bcDisp, FarPoint.Win.Spread.Cell cell, string blGubun) {
                var tp = GetTpByBlGubun(blGubun);
                var color = bcDisp.GetBackColor(tp.gubun, tp.seCode);

                // A cell whose code has no colour keeps its current background.
                if (color != new Color()) {
                    cell.BackColor = color;
                }
            }
        }
    }

    /// <summary>
    /// 2017-09-10 | 치료식 코드 데이터의 모델
    /// </summary>
    public struct BesikCodeModel {
        public string yanghan;
        public string index;
        public string yuhyung;
        public string gubun;
        public string secode;
        public string startymd;
        public string semyung;
        public string yscode1;
        public string yscode2;
        public string yscode;
        public string syscode1;
        public string syscode2;
        public string sgubun;
        public string endymd;
        public string calory;
        public string etc1;
        public string etc2;
        public string etc3;

        /// <summary>
        /// True only for models built from a row, letting callers tell them apart from default
        /// values.
        /// </summary>
        public bool hasData;

        public BesikCodeModel(DataRow dRc) {
            object getColData(object colNm) {
                if (!dRc.Table.Columns.Contains((string)colNm)) {
                    return null;
                }

                object data = dRc[(string)colNm];

                return !Information.IsDBNull(data) ? data : null;
            }

            yanghan = Strings.Trim((getColData("bc_yanghan") + ""));
            index = Strings.Trim((getColData("bc_index") + ""));
            yuhyung = Strings.Trim((getColData("bc_yuhyung") + ""));
            gubun = Strings.Trim((getColData("bc_gubun") + ""));
            secode = Strings.Trim((getColData("bc_secode") + ""));
            startymd = Strings.Trim((getColData("bc_startymd") + ""));
            semyung = Strings.Trim((getColData("bc_semyung") + ""));
            yscode1 = Strings.Trim((getColData("bc_yscode1") + ""));
            yscode2 = Strings.Trim((getColData("bc_yscode2") + ""));
            yscode = Strings.Trim((getColData("bc_yscode") + ""));
            syscode1 = Strings.Trim((getColData("bc_syscode1") + ""));
            syscode2 = Strings.Trim((getColData("bc_syscode2") + ""));
            sgubun = Strings.Trim((getColData("bc_sgubun") + ""));
            endymd = Strings.Trim((getColData("bc_endymd") + ""));
            calory = Strings.Trim((getColData("bc_calory") + ""));
            etc1 = Strings.Trim((getColData("bc_etc1") + ""));
            etc2 = Strings.Trim((getColData("bc_etc2") + ""));
            etc3 = Strings.Trim((getColData("bc_etc3") + ""));

            hasData = true;
        }
    }
}

/*
 * Reads rows of the hcheopdata table through modCommon.My_SELECT and maps each one into an
 * HCheopDataModel struct. GetList builds the SQL by putting the caller's column list after SELECT
 * and appending the caller's WHERE fragment. GetModel keeps only the first row of that list.
 * GetCodeSettings builds on GetModel to fetch the row whose cd_index is '2' and pick codes from
 * it. Because the struct constructor reads only the columns present in the row's table, a narrow
 * fromQuery leaves the other fields at zero or an empty string.
 */
using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix {
    public class HCheopDataData {

        /// <summary>
        /// When the query returns no rows, the result is the default struct: integer fields are 0,
        /// kumak is 0.0 and every string field is null, not an empty string.
        /// </summary>
        public static HCheopDataModel GetModel(string fromQuery = "*", string whereQuery = null) {
            var models = GetList(fromQuery, whereQuery);
            return models.Count > 0 ? models[0] : default;
        }

        /// <summary>
        /// whereQuery is appended as-is after "WHERE 1 = 1", so it must begin with a connector such
        /// as "AND ...". fromQuery defaults to "*", which fills every mapped column.
        /// </summary>
        public static List<HCheopDataModel> GetList(string fromQuery = "*", string whereQuery = null) {
            var models = new List<HCheopDataModel>();
            var sql = $@"
    SELECT {fromQuery} FROM hcheopdata
WHERE 1 = 1 ";
            // The Visual Basic string comparison treats null and "" as equal, so both skip the
            // append and the query stays "WHERE 1 = 1".
            if (Operators.CompareString(whereQuery, null, false) != 0)
                sql += whereQuery;

            // The DataTable is disposed when the block ends, after every row has been copied into
            // a value-type model, so the returned list keeps no reference to it.
            using (var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir)) {
                if (dt.Rows.Count > 0) {
                    foreach (DataRow rw in dt.Rows)
                        models.Add(new HCheopDataModel(rw));
                }
            }
            return models;
        }

        /// <summary>
        /// Only four columns are selected, so all the other fields of the fetched model come out as
        /// 0 or "".
        /// </summary>
        public static (string yscode, string byscode, string syscode) GetCodeSettings(string yuhyung) {
            var cpcdData = GetModel("cd_yscode, cd_byscode, cd_syscode, cd_tyscode",
                "AND cd_index = '2'");

            // With yuhyung "08" the first element is syscode; with any other value, such as "01",
            // it is yscode. The third element, named syscode in the tuple, is filled from tysCode
            // (cd_tyscode). If no row matches, all three elements are null.
            return (Operators.CompareString(yuhyung, "08", false) == 0 ? cpcdData.syscode : cpcdData.yscode, cpcdData.byscode, cpcdData.tysCode);
        }
    }

    /// <summary>
    /// Holds one hcheopdata row, with field names that mirror the column names minus the "cd_"
    /// prefix.
    /// </summary>
    public struct HCheopDataModel {
        public int auto, jrauto, jyauto, index;
        public string ymd, saup, chart, suname, yscode, byscode, syscode, chcode, gubun, bunryu1, jujung, myung, hanja, chamgo, orderchamgo;
        public int haesu, chongto, cc, cheop, pack;
        public double kumak;
        public int seq, bseq;
        public string user, dc, Status, acceptNO, skCode, skGubun, skName, 탕전유형, 탕전기관, 탕전기관기호, 탕전기관명칭, 처방방제분류, 변증코드, 환자동의여부, Reason;
        public string inUser, upUser, dcUser, acUser, inDate, upDate, dcDate, acDate;
        public string notSubmit;
        public string Etc1, Etc2, Etc3, Etc4, Etc5;
        public string tysCode;
        /// <summary>
        /// The DataRow constructor never assigns these fields, so after it runs they stay null.
        /// </summary>
        public string Weibgu, Yuhyung, Jinchal, aYsCode, jYsCode, birthDay, Sex, Age, Juso, bsCode;

        /// <summary>
        /// Chaining to this() zeroes every field first. That is needed because the constructor
        /// leaves the fields on the line above unassigned, and a struct constructor must assign all
        /// fields.
        /// </summary>
        public HCheopDataModel(DataRow dRc) : this() {

            {
                // f returns the cell value when the column exists in the row's table and null
                // otherwise, so a missing column is not an error.
                System.Func<object, object> f = colNm => dRc.Table.Columns.Contains((string)colNm) ? dRc[Conversions.ToString(colNm)] : null;
                // A missing column yields null, which Conversions.ToInteger turns into 0.
                auto = Conversions.ToInteger(f("cd_auto"));
                jrauto = Conversions.ToInteger(f("cd_jrauto"));
                jyauto = Conversions.ToInteger(f("cd_jyauto"));
                index = Conversions.ToInteger(f("cd_index"));
                // Concatenating with "" turns null or DBNull into "" before trimming, so " A1 "
                // becomes "A1" and a missing column becomes "".
                ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_ymd"), "")));
                saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_saup"), "")));
                chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_chart"), "")));
                suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_suname"), "")));
                yscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_yscode"), "")));
                byscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_byscode"), "")));
                syscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_syscode"), "")));
                chcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_chcode"), "")));
                gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_gubun"), "")));
                bunryu1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_bunryu1"), "")));
                jujung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_jujung"), "")));
                myung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_myung"), "")));
                hanja = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_hanja"), "")));
                chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_chamgo"), "")));
                orderchamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_orderchamgo"), "")));
                haesu = Conversions.ToInteger(f("cd_haesu"));
                chongto = Conversions.ToInteger(f("cd_chongto"));
                cc = Conversions.ToInteger(f("cd_cc"));
                cheop = Conversions.ToInteger(f("cd_cheop"));
                pack = Conversions.ToInteger(f("cd_pack"));
                kumak = Conversions.ToDouble(f("cd_kumak"));
                seq = Conversions.ToInteger(f("cd_seq"));
                bseq = Conversions.ToInteger(f("cd_bseq"));
                user = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_user"), "")));
                dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_dc"), "")));
                Status = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_status"), "")));
                acceptNO = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_acceptno"), "")));
                skCode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_skcode"), "")));
                skGubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_skgubun"), "")));
                skName = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_skname"), "")));
                // Columns with Korean names map to fields of the same name after dropping the
                // "cd_" prefix.
                탕전유형 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_탕전유형"), "")));
                탕전기관 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_탕전기관"), "")));
                탕전기관기호 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_탕전기관기호"), "")));
                탕전기관명칭 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_탕전기관명칭"), "")));
                처방방제분류 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_처방방제분류"), "")));
                변증코드 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_변증코드"), "")));
                환자동의여부 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_환자동의여부"), "")));
                Reason = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_reason"), "")));
                inUser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_inuser"), "")));
                upUser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_upuser"), "")));
                dcUser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_dcuser"), "")));
                acUser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_acuser"), "")));
                inDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_indate"), "")));
                upDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_update"), "")));
                dcDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_dcdate"), "")));
                acDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_acdate"), "")));
                notSubmit = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_notsubmit"), "")));
                Etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_etc1"), "")));
                Etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_etc2"), "")));
                Etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_etc3"), "")));
                Etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_etc4"), "")));
                Etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_etc5"), "")));
                // tysCode is the value GetCodeSettings returns as the third element of its tuple.
                tysCode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("cd_tyscode"), "")));
            }

        }
    }
}

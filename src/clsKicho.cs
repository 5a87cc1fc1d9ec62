/*
 * Looks up reference data (code names, doctor records, group names, code-table entries) in MySQL
 * through the shared connection myCon and WSREC.DBDir, and opens maintenance screens that live in
 * a separately loaded assembly. Each lookup builds SQL text, with string values escaped by
 * SqlText, runs it through MyReader or My_SELECT, and reads only the first row, so the ORDER BY
 * clauses decide which dated record wins. Doctor signature and seal images come from GetDoctorInfo
 * reading one column into DoctorStruct, which is then decoded by ImgLoad and copied into a Bitmap.
 * FormLoad hands WSREC, myCon and the user record to the screen method by late binding and copies
 * back what the binder reports as by-reference.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using static lanviNix.modCommon;
using static cspVarSetup.clsVarSetup;

namespace lanviNix {
    public class clsKicho {
        /// <summary>
        /// Holds one cc row; when no row matches, GetCCStruct returns it with every field still
        /// null.
        /// </summary>
        public struct ccStruct {
            public string Gubun;
            public string Code;
            public string Jinchal;
            public string Myung;
        }
        public clsKicho() {
        }

        /// <summary>
        /// Null becomes an empty string; anything else is escaped so a quote in the value cannot
        /// close the surrounding single-quoted literal. It is only used for values inside quotes,
        /// never for table or column names.
        /// </summary>
        private static string SqlText(string value) {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Returns the name in effect on Ymd: rows with sk_ymd on or before Ymd are sorted newest
        /// first and the first one is read. Hanbang switches the table from "sk" to "hsk", and
        /// Setup84 set to "Y" (case and spaces ignored) picks the English name column. Returns null
        /// when no row matches.
        /// </summary>
        public static string skMyungSeek(string Code, string Ymd, bool Hanbang) {

            string strSQL = "";
            string sTbl = (Hanbang ? "h" : "") + "sk";
            string sName = (Strings.UCase(Strings.Trim(WSREC.Setup84)) == "Y" ? "sk_engmyung" : "sk_kormyung");
            string skMyung = null;
            // A count of -1 removes every dot, so "A00.1" is searched as "A001".
            Code = Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary);
            strSQL =
                $@"SELECT {sName} FROM {sTbl}
                WHERE sk_code = '{SqlText(Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary))}' 
                  AND sk_ymd <= '{SqlText(Ymd)}' 
                ORDER BY sk_ymd DESC ";
            // The reader is disposed by the using block even if reading throws.
            using (MySqlDataReader dataReader = MyReader(myCon, strSQL, WSREC.DBDir)) {
                if (dataReader.HasRows) {
                    dataReader.Read();

                    // Appending "" turns DBNull into an empty string before Trim.
                    skMyung = Strings.Trim((dataReader[sName] + ""));
                }
            }
            return skMyung;
        }

        /// <summary>
        /// Creates the clsKicho object from cspKicho.dll and calls the screen method picked by
        /// Gubun by name, with arguments passed by position. An unknown Gubun matches no case and
        /// does nothing. In each CopyBack array, true asks the late binder to return that argument;
        /// after the call, only entries still true were bound to by-reference parameters, and only
        /// those are copied back.
        /// </summary>
        internal static void FormLoad(string Gubun, userRecord mUsrR) {
            // GetObjectValue returns a boxed copy if the value is a value type, otherwise the same
            // reference.
            object kichoObj = RuntimeHelpers.GetObjectValue(DllReflection("cspKicho.dll", "clsKicho"));
            switch (Gubun) {
                case "약수가등록": {
                        object[] objActit = { WSREC, myCon, mUsrR };
                        // Each entry lines up with objActit by index, so adding an argument means
                        // adding a flag at the same position.
                        bool[] CopyBack = { true, true, true };
                        NewLateBinding.LateCall(kichoObj, null, "ys", objActit, null, null, CopyBack, true);

                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[2]) mUsrR = (userRecord)objActit[2];

                        break;
                    }
                case "상병등록": {
                        object[] objActit = { WSREC, myCon, "", mUsrR };
                        // The empty-string placeholder is flagged false, so nothing is read back
                        // from position 2 and the user record sits at index 3.
                        bool[] CopyBack = { true, true, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "sk", objActit, null, null, CopyBack, true);

                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[3]) mUsrR = (userRecord)objActit[3];
                        break;
                    }
                case "묶음등록": {
                        object[] objActit = { WSREC, myCon, mUsrR };
                        bool[] CopyBack = { true, true, true };

                        NewLateBinding.LateCall(kichoObj, null, "Mc", objActit, null, null, CopyBack, true);

                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[2]) mUsrR = (userRecord)objActit[2];

                        break;
                    }
                case "사업장기호등록": {
                        object[] objActit = { WSREC, myCon, "", "", mUsrR };
                        bool[] CopyBack = { true, true, false, false, true };

                        NewLateBinding.LateCall(kichoObj, null, "Jh", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[4]) mUsrR = (userRecord)objActit[4];

                        break;
                    }
                case "우편번호등록": {
                        object[] objActit = { WSREC, myCon, "", mUsrR };
                        bool[] CopyBack = { true, true, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "Post", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[3]) mUsrR = (userRecord)objActit[3];

                        break;
                    }
                case "기타코드등록": {
                        object[] objActit = { WSREC, myCon, "", "", mUsrR };
                        bool[] CopyBack = { true, true, false, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "kt", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[4]) mUsrR = (userRecord)objActit[4];

                        break;
                    }
                case "분류코드등록": {
                        // Missing.Value marks the two middle arguments as omitted, so the callee's
                        // optional defaults apply instead of empty strings.
                        object[] objActit = { WSREC, myCon, Missing.Value, Missing.Value, mUsrR };
                        bool[] CopyBack = { true, true, false, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "Br", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[4]) mUsrR = (userRecord)objActit[4];
                        break;
                    }
                case "EDI코드등록": {
                        object[] objActit = { WSREC, myCon, mUsrR };
                        bool[] CopyBack = { true, true, true };
                        NewLateBinding.LateCall(kichoObj, null, "Edi", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[2]) mUsrR = (userRecord)objActit[2];
                        break;
                    }
                case "DRG코드등록": {
                        object[] objActit = { WSREC, myCon, "", "", mUsrR };
                        bool[] CopyBack = { true, true, false, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "DRGBaseCodeLoad", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[4]) mUsrR = (userRecord)objActit[4];
                        break;
                    }
                case "의뢰기관등록": {
                        // The fixed "01" and the two empty strings are not copied back, which puts
                        // the user record at index 5.
                        object[] objActit = { WSREC, myCon, "01", "", "", mUsrR };
                        bool[] CopyBack = { true, true, false, false, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "Dp", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[5]) mUsrR = (userRecord)objActit[5];
                        break;
                    }
                case "병원관련등록": {
                        // This is the only screen that also receives WKSREC; it comes back as a
                        // KwaSuRec array at index 1, which shifts myCon to index 2.
                        object[] objActit = { WSREC, WKSREC, myCon, mUsrR };
                        bool[] CopyBack = { true, true, true, true };
                        NewLateBinding.LateCall(kichoObj, null, "Hospital", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) WKSREC = (KwaSuRec[])objActit[1];
                        if (CopyBack[2]) myCon = (MySqlConnection)objActit[2];
                        if (CopyBack[3]) mUsrR = (userRecord)objActit[3];
                        break;
                    }
                case "증상등록": {
                        object[] objActit = { WSREC, myCon, mUsrR };
                        bool[] CopyBack = { true, true, true };
                        NewLateBinding.LateCall(kichoObj, null, "Jung", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[2]) mUsrR = (userRecord)objActit[2];
                        break;
                    }
                case "의사등록": {
                        object[] objActit = { WSREC, myCon, mUsrR };
                        bool[] CopyBack = { true, true, true };
                        NewLateBinding.LateCall(kichoObj, null, "Doctor", objActit, null, null, CopyBack, true);
                        if (CopyBack[0]) WSREC = (SuRec)objActit[0];
                        if (CopyBack[1]) myCon = (MySqlConnection)objActit[1];
                        if (CopyBack[2]) mUsrR = (userRecord)objActit[2];
                        break;
                    }
                case "병실등록": {
                        // ByungLoad receives nulls and 0 instead of the shared record and
                        // connection, so WSREC and myCon are left untouched and only the user
                        // record is copied back.
                        object[] objActit = { null, null, "", "", 0, mUsrR };
                        bool[] CopyBack = { false, false, false, false, false, true };
                        NewLateBinding.LateCall(kichoObj, null, "ByungLoad", objActit, null, null, CopyBack, true);
                        if (CopyBack[5]) mUsrR = (userRecord)objActit[5];
                        break;
                    }
            }
        }

        /// <summary>
        /// Delegates to GetDoctorSignImage, which returns null when there is no row or no
        /// signature.
        /// </summary>
        public static System.Drawing.Image getDoctorSign(string Jinchal, string Ymd) {
            return GetDoctorSignImage(Jinchal, Ymd);
        }

        public static System.Drawing.Image getDoctorJik(string Jinchal, string Ymd) {
            return GetDoctorJikImage(Jinchal, Ymd);
        }
        /// <summary>
        /// Reads the doctor row in effect on Ymd: the start date is on or before Ymd, doctor_jungji
        /// is empty or not before Ymd, and the newest start date wins. The result is a boxed bool;
        /// it is false when no row matches.
        /// </summary>
        public static object getHanbang(string Jinchal, string Ymd) {
            string strSQL = "";
            bool hanbang = false;

            strSQL = $@"SELECT doctor_kwamok FROM doctor 
                WHERE doctor_code = '{SqlText(Jinchal)}'
                AND doctor_ymd <= '{SqlText(Ymd)}'
                AND (doctor_jungji = '' OR doctor_jungji >= '{SqlText(Ymd)}') 
                ORDER BY doctor_ymd DESC ";
            using (MySqlDataReader dataReader = MyReader(myCon, strSQL, WSREC.DBDir)) {
                if (dataReader.HasRows) {
                    dataReader.Read();
                    // Val reads the leading number, so "81" gives 81 and true, while "" or text
                    // gives 0 and false.
                    hanbang = Conversion.Val(dataReader["doctor_kwamok"] + "") >= 80;
                }
            }
            return hanbang;
        }

        /// <summary>
        /// Replaces mCode only when all of these hold: not hanbang, trimmed hCode is "04", yongbup
        /// is not blank, and either the 수액항목용법적용 option is on or mCode does not start with "3". The
        /// br row is keyed by "14" plus yongbup, so yongbup "A1" looks up br_code '14A1'.
        /// </summary>
        public static void mCodeSeek(bool hanbang, string yongbup, string hCode, ref string mCode) {
            if (!hanbang && Strings.Trim(hCode) == "04" &&
                (BaseListR.수액항목용법적용.사용 || (!BaseListR.수액항목용법적용.사용 && Strings.Left(mCode, 1) != "3")) &&
                Strings.Trim(yongbup).Length > 0) {
                string strSQL = $@"
            SELECT br_mcode FROM br 
            WHERE br_code = '14{SqlText(Strings.Trim(yongbup))}' ";
                using (MySqlDataReader dataReader = MyReader(myCon, strSQL, WSREC.DBDir)) {
                    if (dataReader.HasRows) {
                        dataReader.Read();
                        string mcode_con = Strings.Trim((dataReader["br_mcode"] + ""));
                        // An empty incoming mCode stays empty, and a blank br_mcode never
                        // overwrites it.
                        if (!string.IsNullOrEmpty(mCode) && string.Compare(mcode_con, "") != 0) {
                            mCode = mcode_con;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Matches all six keys exactly. Default empty lGroup and mGroup only match rows whose
        /// columns are empty; they do not act as wildcards. gbIndex goes in unquoted as an integer.
        /// Returns "" when no row matches.
        /// </summary>
        public static object getGroupBaseName(string gbSection, int gbIndex, string group, string lGroup = "", string mGroup = "", string gbGubun = "00") {
            string groupName = "";
            string sql = $@"
        SELECT gb_groupname FROM groupbase
        WHERE gb_section = '{SqlText(gbSection)}'
        AND gb_gubun = '{SqlText(gbGubun)}'
        AND gb_index = {gbIndex}
        AND gb_group = '{SqlText(group)}'
        AND gb_lgroup = '{SqlText(lGroup)}'
        AND gb_mgroup = '{SqlText(mGroup)}'";

            DataTable dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                groupName = Strings.Trim((dt.Rows[0]["gb_groupname"] + ""));
            }
            // The DataTable is disposed only after the name has been copied out.
            dt.Dispose();

            return groupName;
        }
        /// <summary>
        /// The input keys are echoed into the struct only when a row is found, so a caller can test
        /// Code for null to detect a miss.
        /// </summary>
        public static ccStruct GetCCStruct(string Gubun, string Code, string Jinchal = "00") {
            ccStruct CCS = new ccStruct();
            string strSQL = $@"
        SELECT cc_myung FROM cc 
        WHERE cc_gubun = '{SqlText(Gubun)}'
        AND cc_code = '{SqlText(Code)}'
        AND cc_jinchal = '{SqlText(Jinchal)}'";

            DataTable dt = My_SELECT(myCon, strSQL, WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                DataRow row = dt.Rows[0];
                CCS.Gubun = Gubun;
                CCS.Code = Code;
                CCS.Jinchal = Jinchal;
                CCS.Myung = Strings.Trim((row["cc_myung"] + ""));
            }
            dt.Dispose();
            return CCS;
        }

        /// <summary>
        /// Built from a row that may hold only some doctor columns, as GetDoctorInfo selects just
        /// what was asked for.
        /// </summary>
        public struct DoctorStruct {
            public string saup, code, myung, name, meonheo, kwamok, etc4, etc5;
            public byte[] sign, jik;

            public DoctorStruct(DataRow dataRow) {
                // A column missing from the row yields null, which becomes "" for the string
                // fields and null for the images.
                Func<string, object> dRow = (columnNm) => dataRow.Table.Columns.Contains(columnNm) ? dataRow[columnNm] : null;

                // DBNull cannot be cast to byte[], so it is mapped to null first.
                Func<object, object> initByteArray = (data) => Information.IsDBNull(data) ? null : data;

                saup = Strings.Trim((dRow("doctor_saup") + ""));
                code = Strings.Trim((dRow("doctor_code") + ""));
                myung = Strings.Trim((dRow("doctor_myung") + ""));
                name = Strings.Trim((dRow("doctor_name") + ""));
                meonheo = Strings.Trim((dRow("doctor_meonheo") + ""));
                kwamok = Strings.Trim((dRow("doctor_kwamok") + ""));
                etc4 = Strings.Trim((dRow("doctor_etc4") + ""));
                etc5 = Strings.Trim((dRow("doctor_etc5") + ""));
                sign = (byte[])initByteArray(dRow("doctor_sign"));
                jik = (byte[])initByteArray(dRow("doctor_jik"));

            }
        }

        /// <summary>
        /// The Columns names are joined with ", " straight into the SELECT list, so they must be
        /// real doctor column names; {"doctor_sign"} gives "SELECT doctor_sign FROM doctor". Rows
        /// have to be effective on Ymd and not stopped before it. Since all rows share one code,
        /// the DESC date order makes the first row the latest. With no row, every field is null.
        /// </summary>
        public static DoctorStruct GetDoctorInfo(string Code, string Ymd, string[] Columns) {
            DoctorStruct doctorStruct = new DoctorStruct();

            // Interpolated text and plain concatenation are mixed; the later clauses are joined
            // with CR LF, and SqlText escapes every value.
            string strSQL = $@"
SELECT {string.Join(", ", Columns)} FROM doctor 
WHERE doctor_ymd <= '{SqlText(Ymd)}'
AND doctor_code = '" + SqlText(Code) + "' " +
            "\r\nAND (doctor_jungji = '' OR doctor_jungji >= '" + SqlText(Ymd) + "' )" +
            "\r\nORDER BY doctor_code ASC, doctor_ymd DESC ";

            DataTable dt = My_SELECT(myCon, strSQL, WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                doctorStruct = new DoctorStruct(dt.Rows[0]);
            }
            dt.Dispose();

            return doctorStruct;
        }
        /// <summary>
        /// Fetches only the signature column. The decoded image is copied into a new Bitmap so the
        /// result survives disposal of the loaded image. The caller owns the returned image, which
        /// is null when there is no row or no data.
        /// </summary>
        public static System.Drawing.Image GetDoctorSignImage(string Jinchal, string Ymd) {
            DoctorStruct doctorStruct = GetDoctorInfo(Jinchal, Ymd, new string[] { "doctor_sign" });
            System.Drawing.Image image = null;

            if (doctorStruct.sign != null) {
                using (System.Drawing.Image loaded = ImgLoad(doctorStruct.sign)) {
                    image = new Bitmap(loaded);
                }
            }

            return image;
        }

        /// <summary>
        /// Same path as GetDoctorSignImage, but for the doctor_jik column.
        /// </summary>
        public static System.Drawing.Image GetDoctorJikImage(string Jinchal, string Ymd) {
            DoctorStruct doctorStruct = GetDoctorInfo(Jinchal, Ymd, new string[] { "doctor_jik" });
            System.Drawing.Image image = null;

            if (doctorStruct.jik != null) {
                using (System.Drawing.Image loaded = ImgLoad(doctorStruct.jik)) {
                    image = new Bitmap(loaded);
                }
            }

            return image;
        }
        /// <summary>
        /// Missing columns become "", as in DoctorStruct.
        /// </summary>
        public struct KtStruct {
            public string code, myung, kita, userName;

            public KtStruct(DataRow dR) {
                Func<string, object> dRow = (columnNm) => dR.Table.Columns.Contains(columnNm) ? dR[columnNm] : null;

                code = Strings.Trim((dRow("kt_code") + ""));
                myung = Strings.Trim((dRow("kt_myung") + ""));
                kita = Strings.Trim((dRow("kt_kita") + ""));
                userName = Strings.Trim((dRow("kt_username") + ""));
            }
        }
        /// <summary>
        /// kt_code is gubun and code joined, so gubun "01" with code "23" searches '0123'.
        /// columnsStr goes unescaped into the SELECT list and defaults to every column. Hanbang
        /// reads table "hkt" instead of "kt". When no row matches, the returned struct has all
        /// fields null.
        /// </summary>
        public static KtStruct GetKtData(string gubun, string code, string columnsStr = "*", bool hanbang = false) {

            KtStruct ktStruct = new KtStruct();

            string sTbl = (hanbang ? "hkt" : "kt");

            string strSQL = $@"
SELECT {columnsStr} FROM {sTbl}
WHERE kt_code = '{SqlText(gubun)}{SqlText(code)}'";

            DataTable dt = My_SELECT(myCon, strSQL, WSREC.DBDir);
            if (dt.Rows.Count > 0) {
                ktStruct = new KtStruct(dt.Rows[0]);
            }
            dt.Dispose();

            return ktStruct;
        }
    }
}

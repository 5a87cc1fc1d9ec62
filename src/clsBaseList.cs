using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using lanviNix.My;
using MySql.Data.MySqlClient;
using static lanviNix.clsBaseList;

namespace lanviNix {
    /// <summary>
    /// Every query here builds SQL text from escaped values. Each entry is keyed by bl_gubun and
    /// bl_code, and the same key is used by GetFirst, GetEncData and Replace.
    /// </summary>
    public class clsBaseList {
        /// <summary>
        /// 계정 탭에서 사용되는 환경값 구조체.
        /// </summary>
        public struct BaseListRecord {
            /// <summary>
            /// 진료실에서 낙상등급 코드가 변경시
            /// 작성자란의 명칭을 참조하여 간호기록데이터에 기록되도록 한다
            /// </summary>
            public string FixedForm_FallGubun;
            public string FixedForm_MMSEName;
            /// <summary>
            /// 1~10초기화 차트와 메모형 차트의 서식번호.
            /// </summary>
            public string[] PStateArr;
            public Color[] PStateColors;
            public bool 진료실색지정;

            public FirstChartHangMok 초진차트항목;
            public struct FirstChartHangMok {
                public string CC;
                public string PI;
                public string PHx;
                public string SHx;
                public string FHx;
                public string ROS;
                public string PLAN;
                public string SE;
                public string LAB;
                public string DIAG;
            }

            public FirstChartHangMokNum 초진차트항목순서;
            /// <summary>
            /// 초진차트 항목 순서
            /// </summary>
            public struct FirstChartHangMokNum {
                public int CCNum;
                public int PINum;
                public int PHxNum;
                public int SHxNum;
                public int FHxNum;
                public int ROSNum;
                public int PLANNum;
                public int SeNum;
                public int LabNum;
                public int DiagNum;
            }

            public bool 진료실로딩표시X;
            public bool 전송간호기록;

            public void Initialize() {
                this.FixedForm_FallGubun = "1";
                this.FixedForm_MMSEName = "MMSE-K";

                // Eleven slots, indexes 0 to 10. The array is created but every entry is left
                // null.
                this.PStateArr = new string[11];

                // Parallel to PStateArr with the same eleven slots. Every entry starts as
                // Color.Empty.
                this.PStateColors = new Color[11];

                this.초진차트항목.CC = "C/C";
                this.초진차트항목.PI = "P/I";
                this.초진차트항목.PHx = "P/Hx";
                this.초진차트항목.SHx = "S/Hx";
                this.초진차트항목.FHx = "F/Hx";
                this.초진차트항목.ROS = "ROS";
                this.초진차트항목.PLAN = "PLAN";
                this.초진차트항목.SE = "SE";
                this.초진차트항목.LAB = "LAB";
                this.초진차트항목.DIAG = "DIAG";
            }
        }


        #region    baselist 함수

        private static cspVarSetup.clsVarSetup.userRecord __mUsrR;
        public static cspVarSetup.clsVarSetup.userRecord _mUsrR { get => __mUsrR; set => __mUsrR = value; }

        /// <summary>
        /// SQL 문자열 값 이스케이프
        /// </summary>
        private static string EscapeSql(string value) => value == null ? null : MySqlHelper.EscapeString(value);


        /// <summary>
        /// baselist를 검색하여 존재여부 확인
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static bool Exists(string Gubun, string Code) => Exists(Gubun, Code, "");

        /// <summary>
        /// baselist를 검색하여 존재여부 확인.
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        /// <returns></returns>
        public static bool Exists(string Gubun, string Code, string Myung) {
            string SQL;
            bool rtnB = false;

            SQL = " SELECT 1 FROM baselist ";
            SQL = SQL + (" WHERE bl_gubun = '" + EscapeSql(Gubun) + "' ");
            SQL = SQL + (" AND bl_code = '" + EscapeSql(Code) + "' ");
            // An empty Myung leaves the name out of the match, so only gubun and code are checked.
            // A null Myung is not equal to "", so it adds the clause with a null value.
            if (Myung != "") {
                SQL = SQL + (" AND bl_myung = '" + EscapeSql(Myung) + "' ");
            }
            DataTable MyData = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
            if (MyData.Rows.Count > 0) {
                rtnB = true;
            }
            MyData.Dispose();
            return rtnB;
        }

        /// <summary>
        /// baselist를 Replace할 때 (Gubun, Code)
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        public static void Replace(string Gubun, string Code) => Replace(new BaseListModel { gubun = Gubun, code = Code });


        /// <summary>
        /// baselist를 Replace할 때 (Gubun, Code, Myung)
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        public static void Replace(string Gubun, string Code, string Myung) => Replace(new BaseListModel { gubun = Gubun, code = Code, myung = Myung });


        /// <summary>
        /// baselist를 Replace할 때 (Gubun, Code, Myung, Etc1)
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        /// <param name="Etc1"></param>
        public static void Replace(string Gubun, string Code, string Myung, string Etc1) => Replace(new BaseListModel { gubun = Gubun, code = Code, myung = Myung, etc1 = Etc1 });

        /// <summary>
        /// baselist를 Replace할 때 (Gubun, Code, Myung, Etc1 ~ Etc5, blob)
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        /// <param name="Etc1"></param>
        /// <param name="Etc2"></param>
        /// <param name="Etc3"></param>
        /// <param name="Etc4"></param>
        /// <param name="Etc5"></param>
        /// <param name="blob"></param>
        public static void Replace(string Gubun, string Code, string Myung, string Etc1, string Etc2, string Etc3 = null, string Etc4 = null, string Etc5 = null, byte[] blob = null)
            => Replace(new BaseListModel { gubun = Gubun, code = Code, myung = Myung, etc1 = Etc1, etc2 = Etc2, etc3 = Etc3, etc4 = Etc4, etc5 = Etc5, blob = blob });


        /// <summary>
        /// Baselist를 Replace로 저장 (Gubun, Code, Myung)
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        public static void Replace2(string Gubun, string Code, string Myung) => Replace(Gubun, Code, Myung);

        /// <summary>
        /// Baselist를 Replace로 저장 (Gubun, Code, Myung, Etc1)
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        /// <param name="Etc1"></param>
        public static void Replace2(string Gubun, string Code, string Myung, string Etc1) => Replace(Gubun, Code, Myung, Etc1);


        /// <summary>
        /// Baselist를 Replace로 저장 (Etc2 까지)
        /// </summary>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="etc1"></param>
        /// <param name="etc2"></param>
        public static void Replace2(string gubun, string code, string myung, string etc1, string etc2) => Replace(gubun, code, myung, etc1, etc2);


        /// <summary>
        /// Baselist를 Replace로 저장 (Etc3 까지)
        /// </summary>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="etc1"></param>
        /// <param name="etc2"></param>
        /// <param name="etc3"></param>
        public static void Replace2(string gubun, string code, string myung, string etc1, string etc2, string etc3) => Replace(gubun, code, myung, etc1, etc2, etc3);


        /// <summary>
        /// Baselist를 Replace로 저장 (Etc4 까지)
        /// </summary>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="etc1"></param>
        /// <param name="etc2"></param>
        /// <param name="etc3"></param>
        /// <param name="etc4"></param>
        public static void Replace2(string gubun, string code, string myung, string etc1, string etc2, string etc3, string etc4) => Replace(gubun, code, myung, etc1, etc2, etc3, etc4);


        /// <summary>
        /// Baselist를 Replace로 저장 (Etc5 까지)
        /// </summary>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="etc1"></param>
        /// <param name="etc2"></param>
        /// <param name="etc3"></param>
        /// <param name="etc4"></param>
        /// <param name="etc5"></param>
        public static void Replace2(string gubun, string code, string myung, string etc1, string etc2, string etc3, string etc4, string etc5) => Replace(gubun, code, myung, etc1, etc2, etc3, etc4, etc5);


        /// <summary>
        /// Baselist를 Replace로 저장 (암호화 데이터 포함)
        /// </summary>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="etc1"></param>
        /// <param name="etc2"></param>
        /// <param name="etc3"></param>
        /// <param name="etc4"></param>
        /// <param name="etc5"></param>
        /// <param name="encData"></param>
        public static void Replace2(string gubun, string code, string myung, string etc1, string etc2, string etc3, string etc4, string etc5, string encData)
            => Replace(new BaseListModel { gubun = gubun, code = code, myung = myung, etc1 = etc1, etc2 = etc2, etc3 = etc3, etc4 = etc4, etc5 = etc5, encData = encData });



        /// <summary>
        /// Baselist를 Replace로 저장 (암호화 데이터, blob 포함)
        /// </summary>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="etc1"></param>
        /// <param name="etc2"></param>
        /// <param name="etc3"></param>
        /// <param name="etc4"></param>
        /// <param name="etc5"></param>
        /// <param name="encData"></param>
        /// <param name="blob"></param>
        public static void Replace2(string gubun, string code, string myung, string etc1, string etc2, string etc3, string etc4, string etc5, string encData, byte[] blob)
            => Replace(new BaseListModel { gubun = gubun, code = code, myung = myung, etc1 = etc1, etc2 = etc2, etc3 = etc3, etc4 = etc4, etc5 = etc5, encData = encData, blob = blob });


        /// <summary>
        /// Reads only the first matching row. When nothing matches it returns
        /// default(BaseListModel), whose string fields are null until normalised.
        /// </summary>
        private static BaseListModel GetFirst(string gubun, string code) {
            var SQL = $@"
SELECT bl_gubun, bl_code, bl_myung, bl_etc1, bl_etc2, bl_etc3, bl_etc4, bl_etc5, bl_encdata, bl_blob FROM baselist
WHERE bl_gubun = '{EscapeSql(gubun)}'
AND bl_code  = '{EscapeSql(code)}'
";
            using (var rtnT = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir)) {
                var tmpR = rtnT.Rows.Count > 0 ? rtnT.Rows[0] : null;
                return tmpR != null ? new BaseListModel(tmpR) : default;
            }
        }

        /// <summary>
        /// Null 일 경우 빈 문자열로 바꿈. 모든 문자열 필드는 Null일 수 없음.
        /// </summary>
        /// <param name="bl"></param>
        private static void SetNullToEmptyStringForStruct(ref BaseListModel bl, bool preBl = false) {
            // Reflection walks every public field of the struct. A new string field added to
            // BaseListModel is therefore normalised here without any change to this code.
            var strStructs = bl.GetType().GetFields();

            for (var i = 0; i < strStructs.Length; i++) {
                var val = strStructs[i];
                if (val.FieldType.Name == "String") {
                    // The struct is passed by ref and written through SetStructValue, because a
                    // boxed copy would lose the change.
                    if (CsReflection.GetStructValue<BaseListModel>(bl, val.Name) == null) {
                        CsReflection.SetStructValue<BaseListModel>(ref bl, val.Name, "");
                    }

                    // The stored column holds hex ciphertext. For the stored row (preBl), the
                    // plain text is fetched with GetEncData so it can be compared with the plain
                    // value about to be saved. Without this, every save carrying encData would
                    // count as a change.
                    if (val.Name == "encData") { // 저장된 encData는 복호화한 값으로 비교하도록
                        if (!String.IsNullOrWhiteSpace(bl.encData)) {
                            if (preBl) {
                                bl.encData = GetEncData(bl.gubun, bl.code);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 이미 데이터가 존재하면서, 구조체의 값이 같은지 비교함.
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        private static bool CompareStruct(BaseListModel bl) {
            // This needs the row as it is before the REPLACE, so it must run before the write.
            var firstBl = GetFirst(bl.gubun, bl.code);

            // Both sides are normalised so that a null and an empty string count as equal.
            SetNullToEmptyStringForStruct(ref bl); // Null 일 경우 빈문자열로 바꿈
            SetNullToEmptyStringForStruct(ref firstBl, preBl: true);

            return firstBl.IsEquals(bl);
        }

        /// <summary>
        /// baselist를 Replace할 때
        /// 구조체의 모든 항목이 항목 key값으로 들어간다고 가정.   
        /// </summary>
        /// <param name="bl"></param>
        public static void Replace(BaseListModel bl) {
            // user is cleared before the comparison, so a save by a different user with identical
            // data is not logged as an update.
            bl.user = null;
            var sameData = CompareStruct(bl); // 입력하려는 데이터와 일치하는가
            // Existence has to be read before the REPLACE runs, or the row would always appear to
            // exist.
            var notExitData = !Exists(bl.gubun, bl.code); //  데이터가 존재하는가
            // The current user is filled in only after the comparison, for the reason given above.
            bl.user = _mUsrR.ID; // 이 줄은 데이터 일치 여부를 비교한 다음에..

            var SQL = $@"
REPLACE baselist SET 
  bl_gubun = '{EscapeSql(bl.gubun)}'
, bl_code = '{EscapeSql(bl.code)}'
, bl_myung = '{EscapeSql(bl.myung)}'
, bl_user = '{EscapeSql(bl.user)}'
, bl_etc1 = '{EscapeSql(bl.etc1)}'
, bl_etc2 = '{EscapeSql(bl.etc2)}'
, bl_etc3 = '{EscapeSql(bl.etc3)}'
, bl_etc4 = '{EscapeSql(bl.etc4)}'
, bl_etc5 = '{EscapeSql(bl.etc5)}'
, bl_blob = ?1 ";

            // encData is compared with "" and not with null. When it is empty, bl_encdata is left
            // out of the SET list, and because REPLACE rewrites the whole row, that column falls
            // back to its default.
            if (bl.encData != "") {
                SQL += $@"
, bl_encdata =  HEX(AES_ENCRYPT('{EscapeSql(bl.encData)}', '{MySettings.Default.ENC_PWD}')) ";
            }

            // ?1 is bound to bl.blob by byteToBlobField. A null blob is still passed as the single
            // array entry.
            modCommon.byteToBlobField(modCommon.myCon, SQL, modCommon.WSREC.DBDir, new byte[][] { bl.blob });

            #region log-save
            // Create is logged only for a new key. An existing key is logged as Update only if
            // some field differs, so an unchanged re-save writes no log.
            if (notExitData) {
                SaveLog(SaveLogKind.Create, gubun: bl.gubun, code: bl.code, myung: bl.myung, userId: bl.user);
            } else {
                if (!sameData) { // 변경된 데이터가 있는 경우
                    SaveLog(SaveLogKind.Update, gubun: bl.gubun, code: bl.code, myung: bl.myung, userId: bl.user);
                }
            }
            #endregion
        }


        /// <summary>
        /// 파라미터로 전달한 기초코드의 변경 로그를 저장한다.
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="gubun"></param>
        /// <param name="code"></param>
        /// <param name="myung"></param>
        /// <param name="userId"></param>
        public static void SaveLog(SaveLogKind kind, string gubun, string code, string myung, string userId) {
            // The trailing "A" and the AND-clause select the row or rows that CsLog records. The
            // code "<Do Not Check>" (any code, as Delete reads it) and a blank Myung are left out.
            CsLog.Save(modCommon.WSREC.DBDir, "baselist", kind, userId, $@"AND bl_gubun = '{EscapeSql(gubun)}' {(code == "<Do Not Check>" ? "" : $"AND bl_code = '{EscapeSql(code)}' ")}{(string.IsNullOrWhiteSpace(myung) ? "" : $@"AND bl_myung = '{EscapeSql(myung)}' ")}", "A");
        }

        /// <summary>
        /// baselist에서 Gubun코드로 삭제 
        /// </summary>
        /// <param name="Gubun"></param>
        public static void Delete(string Gubun) => Delete(Gubun, "<Do Not Check>", "", "");

        /// <summary>
        /// baselist에서 Gubun과 Code코드로 삭제 
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        public static void Delete(string Gubun, string Code) => Delete(Gubun, Code, "", "");

        /// <summary>
        /// baselist에서 Gubun, Code, Myung코드로 삭제 
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        public static void Delete(string Gubun, string Code, string Myung) => Delete(Gubun, Code, Myung, "");

        /// <summary>
        /// baselist에서 Gubun, Code, Myung, Etc1 지정된 코드로 삭제 
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Myung"></param>
        /// <param name="Etc1"></param>
        public static void Delete(string Gubun, string Code, string Myung, string Etc1) {
            // The delete is logged before the row is removed, so the log step can still find it.
            SaveLog(SaveLogKind.Delete, Gubun, Code, Myung, _mUsrR.ID);

            string SQL = " DELETE FROM baselist ";
            SQL = SQL + (" WHERE bl_gubun = '" + EscapeSql(Gubun) + "' ");
            // "<Do Not Check>" is a sentinel meaning "any code". Delete(Gubun) therefore removes
            // every row of that gubun.
            if (Code != "<Do Not Check>") {
                SQL = SQL + (" AND bl_code = '" + EscapeSql(Code) + "' ");
            }
            // Empty Myung and empty Etc1 are not used as filters. The overloads pass "" to widen
            // the delete.
            if (Myung != "") {
                SQL = SQL + (" AND bl_myung = '" + EscapeSql(Myung) + "' ");
            }
            if (Etc1 != "") {
                SQL = SQL + (" AND bl_etc1 = '" + EscapeSql(Etc1) + "' ");
            }
            modCommon.My_EXECUTE(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// baselist의 DataTable을 리턴 
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public static DataTable Get_DataTable(string Gubun, object Code, params string[] Fields) {
            string SQL;
            string FieldsString;
            // A call with no field names produces an empty array, not null, and string.Join then
            // gives an empty select list. Only an explicit null selects *.
            if (Fields == null) {
                FieldsString = "*";
            } else {
                FieldsString = string.Join(", ", Fields);
            }


            SQL = " SELECT " + FieldsString + " FROM baselist ";
            SQL = SQL + (" WHERE bl_gubun = '" + EscapeSql(Gubun) + "' ");
            // Passing a null Code returns every row of the gubun. A non-null Code is matched by
            // its ToString() text.
            if (Code != null) {
                SQL = SQL + (" AND bl_code = '" + EscapeSql(Code.ToString()) + "' ");
            }
            return modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// baselist를 검색하여 지정 코드 리턴 
        /// </summary>
        /// <param name="Gubun"></param>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static string Seeks(string Gubun, string Code, string fieldName = "bl_myung") {
            string SQL;
            DataTable myDt;
            string rtnV = "";

            // fieldName is placed into the SQL without escaping, so it must be a column name. It
            // also serves as the column key when reading the result.
            SQL = $@"
SELECT {fieldName} FROM baselist 
WHERE bl_gubun = '{EscapeSql(Gubun)}' 
AND bl_code = '{EscapeSql(Code)}' ";

            myDt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
            if (myDt.Rows.Count > 0) {
                // Appending "" turns DBNull into an empty string. The result is trimmed, and an
                // empty string is returned when no row matches.
                rtnV = Convert.ToString(myDt.Rows[0][fieldName] + "").Trim();
            }
            myDt.Dispose();
            return rtnV;
        }

        /// <summary>
        /// This returns null when no row exists. When a row exists but decryption yields NULL, for
        /// example an empty column or a different key, it returns an empty string.
        /// </summary>
        public static string GetEncData(string gubun, string code) {
            string SQL = $@"
SELECT CAST(AES_DECRYPT(UNHEX(bl_encdata), '{MySettings.Default.ENC_PWD}') AS CHAR) FROM baselist
WHERE bl_gubun = '{EscapeSql(gubun)}'
AND bl_code = '{EscapeSql(code)}'";
            using (var dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir)) {
                if (dt.Rows.Count > 0) {
                    return Convert.ToString(dt.Rows[0][0] + "").Trim();
                }
            }

            return null;
        }
        #endregion
    }
}

/*
 * Maintains the birthinfolist table of newborn birth notifications: duplicate and pending checks,
 * reads into birthInfoListModel, inserts, status updates and soft deletes, all built as SQL text
 * and run through modCommon. birthInfoSubmit gates a new notification and hands the sending to a
 * class created by reflection from an external assembly; birthInfoSubmitStatus and
 * birthInfoManagement call the same class. Rows are never removed: bil_dc = '1' marks them
 * canceled and every query skips them, while bil_status = '1' marks a confirmed submission.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

using cspVarSetup;

namespace lanviNix
{
    /// <summary>
    /// Reads, submits and soft-deletes newborn birth notification rows in birthinfolist; submission
    /// and status changes go through a class loaded by reflection from pelnodexHiraEFormIntf.dll.
    /// </summary>
    public class birthInfoListProcedure
    {
        /// <summary>
        /// Converts any value to text, turns a null result into an empty string, and escapes it
        /// with MySqlHelper for use inside the single-quoted literals of the statements below.
        /// </summary>
        private static string SqlText(object value)
        {
            string text = Conversions.ToString(value);
            return MySqlHelper.EscapeString(text ?? "");
        }
        /// <summary>
        /// Returns true when a live row exists for the business and both IDs, whatever the user
        /// answers to the prompt; the IDs pass through Encryptsql so they compare against the
        /// stored encrypted values.
        /// </summary>
        public static bool birthInfoListExist(string Saup, string motherJumin, string babyJumin, clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            string sqls;
            System.Data.DataTable myDt;

            sqls = " SELECT * FROM birthinfolist ";
            sqls = sqls + "\n" + " WHERE bil_saup = '" + SqlText(Saup) + "' ";
            sqls = sqls + "\n" + " AND bil_motherjumin = " + modCommon.Encryptsql(motherJumin) + " ";
            sqls = sqls + "\n" + " AND bil_babyjumin = " + modCommon.Encryptsql(babyJumin) + " ";
            sqls = sqls + "\n" + " AND bil_dc <> '1' ";
            myDt = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (myDt.Rows.Count < 1) {
                return false;
            }
            double bilAuto = Conversions.ToDouble(myDt.Rows[0]["bil_auto"]);
            // Concatenating with "" turns a DBNull status into an empty string, so a missing
            // status counts as unconfirmed and triggers the confirm-submission prompt.
            if (Strings.Trim(Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(myDt.Rows[0]["bil_status"], "")))) != "1") {
                if (MessageBox.Show("해당환자는 신생아로 출생통보를 하였으나, 임시저장 상태입니다.!!\r\n반드시, 출생후 14일이내 확정제출을 해야 합니다.!!\r\n\r\n확정제출 하시겠습니까?", "예 시 상 사 (주)", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    birthInfoSubmitStatus(bilAuto, ousrR);
                }
            }
            myDt.Dispose();
            myDt = null;
            return true;
        }
        /// <summary>
        /// Checks every live unconfirmed row across all businesses; returns true only when such
        /// rows exist and the user chooses to open the management screen.
        /// </summary>
        public static bool notEndBabyBirthSubmitCheck(clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            string sqls;
            System.Data.DataTable myDt;

            sqls = " SELECT * FROM birthinfolist ";
            sqls = sqls + "\n" + " WHERE bil_status <> '1' ";
            sqls = sqls + "\n" + " AND bil_dc <> '1' ";
            myDt = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (myDt.Rows.Count < 1) {
                return false;
            }
            if (MessageBox.Show("출생통보리스트중 임시저장 상태의 자료가 존재합니다.!!\r\n반드시, 출생후 14일이내 확정제출을 해야 합니다.!!\r\n\r\n확정제출 화면으로 이동 하시겠습니까?", "예 시 상 사 (주)", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                birthInfoManagement(ousrR);
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Each gate returns silently, in order: birth day before the fixed cutoff, the business's
        /// kSetup11 setting equal to "Y", babyCheck not returning "1", or an existing row. The
        /// birth day is compared as a string with CompareTo, so it must use the same eight-digit
        /// year-month-day form as the cutoff to order correctly.
        /// </summary>
        public static void birthInfoSubmit(string Ymd, string motherJumin, string motherName, string babyJumin, string babyName, string babyBirthDay, string babySex, string Jinchal, clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord), string babyGubun = "", string babySeq = "", string birthTime = "")
        {
            // 신생아 출생 이후가 아니면 해당 코드 중단
            if (!(Strings.Trim(babyBirthDay).CompareTo("20240719") >= 0)) {
                return;
            }
            // Saup is converted to an integer to index WKSREC, so a non-numeric value throws here.
            string Saup = modCommon.DoctorSaupSeek3(Jinchal, Ymd);
            // 해당사업자가 출생연계가 되어있지않을경우 해당 코드 중단
            if (Strings.UCase(modCommon.WKSREC[Conversions.ToInteger(Saup)].kSetup11) == "Y") {
                return;
            }
            // 신생아가 아닐경우(만 1세 이상) 해당 코드 중단
            if (clsCalcModule.babyCheck(babyJumin) != "1") {
                return;
            }

            // 중복체크
            if (birthInfoListExist(Saup, motherJumin, babyJumin, ousrR)) {
                return;
            }
            // Any answer other than No continues; mother name and ID are checked only after the
            // user agrees.
            if (MessageBox.Show("2024년 7월 19일이후 출생한 신생아는 출생통보(출생후 14일 이내)를 반드시 실시하여야합니다.!!\r\n\r\n출생통보 하시겠습니까?", "예 시 상 사 (주)", MessageBoxButtons.YesNo) != DialogResult.No) {
                // 만약 산모이름, 산모주민번호가 없으면 중단
                if (Strings.Trim(motherName) == "") {
                    modCommon.Msg("출생통보를 위해서는 산모이름을 입력하셔야 합니다.!!", MessageBoxButtons.OK, 1);
                    return;
                }
                if (Strings.Trim(motherJumin) == "") {
                    modCommon.Msg("출생통보를 위해서는 산모주민번호를 입력하셔야 합니다.!!", MessageBoxButtons.OK, 1);
                    return;
                }

                // The method is found by name at run time, so its name and the order of these
                // eleven arguments must match the loaded class; a mismatch fails only when this
                // line runs.
                object BirthInfo = modCommon.DllReflection("pelnodexHiraEFormIntf.dll", "cls출생통보연동");
                NewLateBinding.LateCall(
                    BirthInfo, null,
                    "birthInfoSubmitSend",
                    new object[] { Saup, motherJumin, motherName, babyJumin, babyName, babyBirthDay, babySex, ousrR, babyGubun, babySeq, birthTime },
                    null, null, null, true);
            }
        }
        /// <summary>
        /// Loads a new instance on every call; bilAuto is the bil_auto key read from birthinfolist,
        /// as birthInfoListExist passes it.
        /// </summary>
        public static void birthInfoSubmitStatus(double bilAuto, clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            object BirthInfo = modCommon.DllReflection("pelnodexHiraEFormIntf.dll", "cls출생통보연동");
            NewLateBinding.LateCall(
                BirthInfo, null,
                "birthInfoSubmitStatusSend",
                new object[] { bilAuto, ousrR },
                null, null, null, true);
        }
        public static void birthInfoManagement(clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            object BirthInfo = modCommon.DllReflection("pelnodexHiraEFormIntf.dll", "cls출생통보연동");
            NewLateBinding.LateCall(
                BirthInfo, null,
                "birthInfoManagement",
                new object[] { ousrR },
                null, null, null, true);
        }
        /// <summary>
        /// Resets obilM first, so on a false return it holds the initialized state rather than
        /// stale data; bilAuto is written unquoted into the WHERE clause and only the first
        /// matching row is read.
        /// </summary>
        public static bool bilReadFromAuto(ref birthInfoListModel obilM, double bilAuto)
        {
            obilM.Initialize();

            string sqls;
            System.Data.DataTable myDt;

            // Decryptsql adds the plain IDs under the aliases bilmotherjumin and bilbabyjumin next
            // to the encrypted columns, for dataReadFromDr to read.
            sqls = " SELECT *, " + modCommon.Decryptsql("bil_motherjumin", "bilmotherjumin") + ", " + modCommon.Decryptsql("bil_babyjumin", "bilbabyjumin") + " FROM birthinfolist ";
            sqls = sqls + "\n" + " WHERE bil_auto = " + Conversions.ToString(bilAuto) + " ";
            sqls = sqls + "\n" + " AND bil_dc <> '1' ";
            myDt = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (myDt.Rows.Count < 1) {
                myDt.Dispose();
                myDt = null;
                return false;
            }
            obilM.dataReadFromDr(myDt.Rows[0]);

            myDt.Dispose();
            myDt = null;
            return true;
        }
        /// <summary>
        /// Same read as bilReadFromAuto, but keyed by business and both IDs; if several live rows
        /// match, only the first is used.
        /// </summary>
        public static bool bilReadFromChart(ref birthInfoListModel obilM, string Saup, string motherJumin, string babyJumin)
        {
            obilM.Initialize();

            string sqls;
            System.Data.DataTable myDt;

            // Both IDs are decrypted under the aliases that dataReadFromDr reads.
            sqls = " SELECT *, " + modCommon.Decryptsql("bil_motherjumin", "bilmotherjumin") + ", " + modCommon.Decryptsql("bil_babyjumin", "bilbabyjumin") + " FROM birthinfolist ";
            sqls = sqls + "\n" + " WHERE bil_saup = '" + SqlText(Saup) + "' ";
            sqls = sqls + "\n" + " AND bil_motherjumin = " + modCommon.Encryptsql(motherJumin) + " ";
            sqls = sqls + "\n" + " AND bil_babyjumin = " + modCommon.Encryptsql(babyJumin) + " ";
            sqls = sqls + "\n" + " AND bil_dc <> '1' ";
            myDt = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (myDt.Rows.Count < 1) {
                myDt.Dispose();
                myDt = null;
                return false;
            }
            obilM.dataReadFromDr(myDt.Rows[0]);

            myDt.Dispose();
            myDt = null;
            return true;
        }
        /// <summary>
        /// REPLACE INTO sends NULL for bil_auto, so obilM.Auto is not used and the key comes from
        /// the database. The row starts with bil_dc '0', the insert time as a yyyymmddhhmmss string
        /// and ousrR.ID as inserting user, with the update, cancel and etc columns empty.
        /// </summary>
        public static void bilTableInsert(birthInfoListModel obilM, clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            string sqls;

            sqls = " REPLACE INTO birthinfolist ";
            sqls = sqls + "\n" + " ( bil_auto, bil_saup, bil_yoyangkiho, bil_motherjumin, bil_mothername, bil_babyjumin, bil_babyname, bil_babybirthday, bil_babysex, bil_babygubun, bil_babyseq, ";
            sqls = sqls + "\n" + " bil_birthtime, bil_status, bil_enctype, bil_cancelreason, bil_dc, bil_indate, bil_update, bil_dcdate, bil_inuser, bil_upuser, bil_dcuser, bil_etc1, bil_etc2, ";
            sqls = sqls + "\n" + " bil_etc3, bil_etc4, bil_etc5 ) ";
            sqls = sqls + "\n" + " VALUES ";
            // IDs go in as unquoted Encryptsql expressions, while every other value is escaped
            // text in quotes.
            sqls = sqls + "\n" + " ( NULL, '" + SqlText(obilM.Saup) + "', '" + SqlText(obilM.yoyangKiho) + "', " + modCommon.Encryptsql(obilM.motherJumin) + ", '" + SqlText(obilM.motherName) + "', " + modCommon.Encryptsql(obilM.babyJumin) + ", '" + SqlText(obilM.babyName) + "', ";
            sqls = sqls + "\n" + " '" + SqlText(obilM.babyBirthDay) + "', '" + SqlText(obilM.babySex) + "', '" + SqlText(obilM.babyGubun) + "', '" + SqlText(obilM.babySeq) + "', '" + SqlText(obilM.birthTime) + "', '" + SqlText(obilM.Status) + "', '" + SqlText(obilM.encType) + "', ";
            sqls = sqls + "\n" + " '" + SqlText(obilM.cancelReason) + "', '0', DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '', '', '" + SqlText(ousrR.ID) + "', '', '', '', '', '', '', '' ) ";
            modCommon.My_EXECUTE(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
        }
        /// <summary>
        /// Changes only status, updating user and update time; obilM.Auto is concatenated as an
        /// object into the WHERE clause, so the model must already carry the row's key.
        /// </summary>
        public static void bilTableStatusUpdate(birthInfoListModel obilM, clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            string sqls;

            sqls = " UPDATE birthinfolist SET ";
            sqls = sqls + "\n" + " bil_status = '" + SqlText(obilM.Status) + "', ";
            sqls = sqls + "\n" + " bil_upuser = '" + SqlText(ousrR.ID) + "', ";
            sqls = sqls + "\n" + " bil_update = DATE_FORMAT(now(),'%Y%m%d%H%i%s') ";
            sqls = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(sqls + "\n" + " WHERE bil_auto = ", obilM.Auto), " "));
            modCommon.My_EXECUTE(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
        }
        /// <summary>
        /// Soft delete: sets bil_dc to '1' with reason, user and time, and the row stays in the
        /// table; the reads above filter it out with bil_dc &lt;&gt; '1'.
        /// </summary>
        public static void bilTableDelete(birthInfoListModel obilM, clsVarSetup.userRecord ousrR = default(clsVarSetup.userRecord))
        {
            string sqls;

            sqls = " UPDATE birthinfolist SET ";
            sqls = sqls + "\n" + " bil_cancelreason = '" + SqlText(obilM.cancelReason) + "', ";
            sqls = sqls + "\n" + " bil_dc = '1', ";
            sqls = sqls + "\n" + " bil_dcuser = '" + SqlText(ousrR.ID) + "', ";
            sqls = sqls + "\n" + " bil_dcdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s') ";
            sqls = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(sqls + "\n" + " WHERE bil_auto = ", obilM.Auto), " "));
            modCommon.My_EXECUTE(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
        }
    }
}

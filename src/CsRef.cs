/*
 * Wraps calls into separately loaded assemblies, calling their methods by name through Visual
 * Basic late binding. Each wrapper packs its arguments into an object array and marks which slots
 * may be copied back. It then obtains a target from modCommon.DllReflection or DllRef and calls
 * NewLateBinding.LateCall. Afterwards it copies the slots that LateCall flags into locals or into
 * the shared modCommon fields WSREC, WKSREC and myCon. Changes reach callers only through those
 * shared fields and ref parameters, because reassigning an ordinary parameter stays local.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using lanviNix;
using cspVarSetup;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class CsRef
    {
        #region pelnodexSeek
        public class PelnodexSeek
        {
            const string dllName = "pelnodexSeek.dll";
            public class ClsSeek
            {
                const string clsName = "clsSeek";

                /// <summary>
                /// Only sCode is ref, so a value written back into it reaches the caller. The
                /// copy-backs to gubun and point change only this method's copies.
                /// </summary>
                public static void InjukSearch(ref string sCode, string gubun = "", Point point = default(Point))
                {
                    // WSREC and myCon come from modCommon through the static using. Slot 4 is
                    // passed as null and is never copied back.
                    object[] argList = new object[] { WSREC, myCon, gubun, sCode, null, point };
                    bool[] argsChanedArray = new bool[] { true, true, true, true, false, true };

                    object o = modCommon.DllReflection(dllName, clsName);
                    string methodName = $"{nameof(InjukSearch)}";
                    // array is the same object as argsChanedArray. LateCall overwrites each entry
                    // to say whether that argument matched a ByRef parameter, so the checks below
                    // read its result.
                    bool[] array = argsChanedArray;
                    // The final true tells LateCall to ignore any return value.
                    NewLateBinding.LateCall(o, null, methodName, argList, null, null, array, true);

                    // Each cast throws InvalidCastException if the callee leaves a value of a
                    // different type in that slot.
                    if (argsChanedArray[0]) { WSREC = (clsVarSetup.SuRec)argList[0]; }
                    if (argsChanedArray[1]) { myCon = (MySql.Data.MySqlClient.MySqlConnection)argList[1]; }
                    if (argsChanedArray[2]) { gubun = (string)argList[2]; }
                    if (argsChanedArray[3]) { sCode = (string)argList[3]; }
                    if (argsChanedArray[5]) { point = (Point)argList[5]; }
                }
            }
        }
        #endregion

        #region pelnodexEMRJiwon
        public class PelnodexEMRJiwon
        {
            const string dllName = "pelnodexEMRJiwon.dll";
            public class Cls안과검사
            {
                const string clsName = "Cls안과검사";

                /// <summary>
                /// All six parameters are passed by value. The copy-backs below therefore only
                /// reassign locals, although the callee can still mutate the form or record objects
                /// themselves.
                /// </summary>
                public static void FormLoad(clsVarSetup.userRecord mUsrR, System.Windows.Forms.Form parentForm, string programName, string chart, string ymd, string jinchal )
                {
                    object[] argList = new object[] { mUsrR, parentForm, programName, chart, ymd, jinchal };
                    bool[] argsChanedArray = new bool[] { true, true, true, true, true, true };

                    object o = modCommon.DllRef(dllName, clsName );
                    string methodName = $"{nameof(FormLoad)}";
                    bool[] array = argsChanedArray;
                    NewLateBinding.LateCall(o, null, methodName, argList, null, null, array, true);

                    if (argsChanedArray[0]) { mUsrR = (clsVarSetup.userRecord)argList[0]; }
                    if (argsChanedArray[1]) { parentForm = (System.Windows.Forms.Form)argList[1]; }
                    if (argsChanedArray[2]) { programName = (string)argList[2]; }
                    if (argsChanedArray[3]) { chart = (string)argList[3]; }
                    if (argsChanedArray[4]) { ymd = (string)argList[4]; }
                    if (argsChanedArray[5]) { jinchal = (string)argList[5]; }

                }          

            }
        }
        #endregion

        #region pelnodexDaysOrder
        public class PelnodexDaysOrder
        {
            const string dllName = "pelnodexDaysOrder.dll";
            public class ClsDaysOrder
            {
                const string clsName = "clsDaysOrder";

                /// <summary>
                /// The member name is the literal "jrBatchLoad", which is spelled differently from
                /// this wrapper. chart defaults to null and defaultWeibgu defaults to "1".
                /// </summary>
                public static void JrBatchLoad(bool Hanbang, string chart = null, string defaultWeibgu = "1" )
                {
                    object[] argList = new object[] { Hanbang, chart, defaultWeibgu };
                    bool[] argsChanedArray = new bool[] { true, true, true };

                    object o = modCommon.DllRef(dllName, clsName );
                    string methodName = "jrBatchLoad";
                    bool[] array = argsChanedArray;
                    NewLateBinding.LateCall(o, null, methodName, argList, null, null, array, true);

                    if (argsChanedArray[0]) { Hanbang = (bool)argList[0]; }
                    if (argsChanedArray[1]) { chart = (string)argList[1]; }
                    if (argsChanedArray[2]) { defaultWeibgu = (string)argList[2]; }                    
                }

            }
        }
        #endregion

        #region Forms
        public class Forms
        {
            /// <summary>
            /// Calls BshHistory on clsWonmu with the flag false and a third argument of 0. 전과리스트
            /// below is identical except that it passes 1.
            /// </summary>
            public static void 전동전실리스트(clsVarSetup.userRecord mUsrR)
            {
                object[] argList = new object[] { mUsrR, false, 0 };
                // Only slot 0 may be copied back, and that copy reaches nothing outside this
                // method.
                bool[] argsChanedArray = new bool[] { true, false, false };

                object o = modCommon.DllRef("pelnodexWonmu.dll", "clsWonmu");
                string methodName = "BshHistory";
                NewLateBinding.LateCall(o, null, methodName, argList, null, null, argsChanedArray, true);

                if (argsChanedArray[0]) { mUsrR = (clsVarSetup.userRecord)argList[0]; }
            }
            public static void 전과리스트(clsVarSetup.userRecord mUsrR)
            {
                object[] argList = new object[] { mUsrR, false, 1 };
                bool[] argsChanedArray = new bool[] { true, false, false };

                object o = modCommon.DllRef("pelnodexWonmu.dll", "clsWonmu");
                string methodName = "BshHistory";
                NewLateBinding.LateCall(o, null, methodName, argList, null, null, argsChanedArray, true);

                if (argsChanedArray[0]) { mUsrR = (clsVarSetup.userRecord)argList[0]; }
            }
            /// <summary>
            /// Calls IbSearch, then splits the code string that comes back into fixed-width fields.
            /// The result holds three entries, or is empty when no chart number is found.
            /// </summary>
            public static Dictionary<string, string> 입퇴원조회(string code, bool isTewon)
            {
                Dictionary<string, string> rtnDic = new Dictionary<string, string>();
                string rtnValue = "", chartNo, chartInDate, chartOutDate;

                // When isTewon is true, slot 3 carries "2"; otherwise it carries an empty string.
                // The lookup code goes in slot 5.
                object[] argList = new object[] { WSREC, WKSREC, myCon, (isTewon ? "2" : ""), "", code, "", "" };

                bool[] argsChanedArray = new bool[] { true, true, true, false, false, true, false, false };

                object o = modCommon.DllReflection("pelnodexSeek.dll", "clsSeek");
                string methodName = "IbSearch";
      
                bool[] array = argsChanedArray;                
                NewLateBinding.LateCall(o, null, methodName, argList, null, null, array, true);
                if (argsChanedArray[0]) { WSREC = (clsVarSetup.SuRec)argList[0]; }
                if (argsChanedArray[1]) { WKSREC = (clsVarSetup.KwaSuRec[])argList[1]; }
                if (argsChanedArray[2]) { myCon = (MySql.Data.MySqlClient.MySqlConnection)argList[2]; }
                // code takes the callee's output only if LateCall flagged slot 5 as ByRef.
                // Otherwise the input value is parsed below.
                if (argsChanedArray[5]) { code = (string)argList[5]; }

                // The chart number is characters 1–8, trimmed. CompareString with false is a
                // case-sensitive comparison that returns 0 on equality, so a blank number ends the
                // lookup.
                rtnValue = Strings.Trim(Strings.Left(code, 8));
                if (Operators.CompareString(rtnValue, "", false) == 0)
                {
                    return rtnDic;
                }
                chartNo = rtnValue;
                // Mid is 1-based, so characters 11–18 and 19–26 are the two dates and characters
                // 9–10 are skipped. For "AAAAAAAA--BBBBBBBBCCCCCCCC" this gives "AAAAAAAA",
                // "BBBBBBBB" and "CCCCCCCC".
                chartInDate = Strings.Mid(code, 11, 8);
                chartOutDate = Strings.Mid(code, 19, 8);
                // Callers must read the results through these exact Korean keys.
                rtnDic.Add("차트번호", chartNo);
                rtnDic.Add("입원일자", chartInDate);
                rtnDic.Add("퇴원일자", chartOutDate);
                return rtnDic;
            }
        }
        #endregion
    }
}

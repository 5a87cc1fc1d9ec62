/*
 * Holds one visit's saup, chart, ymd and jinchal and uses them in two ways. TryGetYuhyung reads a
 * yuhyung value from a per-month kb table in the saup-specific database, and it reports false when
 * the table is absent or the value is empty. ShowChPrint packs the same keys and a caller-supplied
 * yuhyung into a reSnRecord and late-binds the chPrint method of clsChPrint loaded from
 * cspChPrint.dll. It then copies any by-ref results back into the shared modCommon connection,
 * settings and base path.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using cspVarSetup;
using cspCalculateStructure;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static cspVarSetup.clsVarSetup;
using static cspCalculateStructure.clsCalculateStructure;

namespace lanviNix
{
    public class ChPrintManager
    {
        private readonly string saup;
        private readonly string chart;
        private readonly string ymd;
        private readonly string jinchal;

        public ChPrintManager(string saup, 
            string chart,
            string ymd, 
            string jinchal)
        {
            this.saup = saup;
            this.chart = chart;
            this.ymd = ymd;
            this.jinchal = jinchal;
        }

        public bool TryGetYuhyung(ref string yuhyung)
        {
            var dbDir = $"{modCommon.WSREC.JinryoDir}{saup}";
            // Left(ymd, 6) keeps the first six characters, so a ymd shaped yyyymmdd selects the
            // table kbyyyymm.
            var tableName = $"kb{Strings.Left(ymd, 6)}";

            // A missing table returns false and leaves the caller's yuhyung unchanged.
            if (!TableManagement.Instance.Exists(dbDir, tableName))
                return false;

            var temp = Conversions.ToString(Repositories.KbRepository.GetYuhyung(dbDir,
                                         tableName, 
                                         saup,
                                         chart,
                                         ymd,
                                         jinchal));
            yuhyung = temp;

            // yuhyung is overwritten even when the result is empty; CompareString treats null as
            // "", so null also yields false.
            return Operators.CompareString(temp, "", false) != 0;
        }

        public void ShowChPrint(userRecord mUsrR, string yuhyung)
        {
            var reSn =  new clsCalculateStructure.reSnRecord();

            reSn.Saup = saup;
            reSn.Chart = chart;
            reSn.Ymd = ymd;
            reSn.Yuhyung = yuhyung;
            reSn.Jinchal = jinchal;

            // Type.Missing in slots 6 to 10 lets the callee fall back to its defaults for those
            // optional parameters.
            object[] ObjArray = {modCommon.myCon,
                                 modCommon.WSREC,
                                 modCommon.WKSREC,
                                 reSn,
                                 mUsrR,
                                 true,
                                 Type.Missing,
                                 Type.Missing,
                                 Type.Missing,
                                 Type.Missing,
                                 Type.Missing,
                                 modCommon.BasePath};

            // CopyBack flags, one per argument: only slots marked true may receive values the
            // callee writes to by-ref parameters.
            bool[] ObjArrayBool = { true, true, true, true, true, false, false, false, false, false, false, true };

            NewLateBinding.LateCall(modCommon.DllReflection("cspChPrint.dll", "clsChPrint"),
                                    null,
                                    "chPrint",
                                    ObjArray,
                                    null,
                                    null,
                                    ObjArrayBool,
                                    true);

            // After LateCall each flag tells whether that argument was actually passed by
            // reference, so only those values are converted back, replacing the shared connection,
            // settings, department records and base path in modCommon.
            if (ObjArrayBool[0])
                modCommon.myCon = (MySqlConnection)Microsoft.VisualBasic.CompilerServices.Conversions.ChangeType(ObjArray[0], typeof(MySqlConnection));
            if (ObjArrayBool[1])
                modCommon.WSREC = (SuRec)Microsoft.VisualBasic.CompilerServices.Conversions.ChangeType(ObjArray[1], typeof(SuRec));
            if (ObjArrayBool[2])
                modCommon.WKSREC = (KwaSuRec[])Microsoft.VisualBasic.CompilerServices.Conversions.ChangeType(ObjArray[2], typeof(KwaSuRec[]));
            if (ObjArrayBool[3])
                reSn = (reSnRecord)Microsoft.VisualBasic.CompilerServices.Conversions.ChangeType(ObjArray[3], typeof(reSnRecord));
            if (ObjArrayBool[4])
                mUsrR = (userRecord)Microsoft.VisualBasic.CompilerServices.Conversions.ChangeType(ObjArray[4], typeof(userRecord));
            if (ObjArrayBool[11])
                modCommon.BasePath = Conversions.ToString(ObjArray[11]);
        }
    }
}

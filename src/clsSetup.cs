/*
 * Loads the program's setup through late-bound calls into a separately loaded library: first a
 * general record, stored in modCommon.WSREC, then an array of per-code records, stored in
 * modCommon.WKSREC. Each call may hand back a replaced connection and base path, which are written
 * to modCommon before the next call uses them.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static cspVarSetup.clsVarSetup;

namespace lanviNix;

public class clsSetup
{
    public clsSetup()
    {
    }

    public static void setupRead()
    {
        object obj = RuntimeHelpers.GetObjectValue(modCommon.DllReflection("cspSetupRead.dll", "clsSetupRead"));
        object obj2 = obj;
        var aRGudtTKwag = new object[4] { true, modCommon.myCon, modCommon.BasePath, true };
        var array = aRGudtTKwag;
        // Copy-back flags: the connection and base path may come back through ByRef parameters,
        // while the two booleans are never copied back.
        var array2 = new bool[4] { false, true, true, false };
        var array3 = array2;
        object obj3 = NewLateBinding.LateGet(obj2, null, "SetupRead", aRGudtTKwag, null, null, array2);
        if (array3[1])
        {
            modCommon.myCon = (MySql.Data.MySqlClient.MySqlConnection)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[1]), typeof(MySql.Data.MySqlClient.MySqlConnection));
        }

        if (array3[2])
        {
            modCommon.BasePath = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[2]), typeof(string));
        }

        SuRec wSREC;
        // A null result is stored as a default, empty record instead of failing the cast.
        if (obj3 == null)
        {
            var suRec = default(SuRec);
            wSREC = suRec;
        }
        else
        {
            wSREC = (SuRec)obj3;
        }

        modCommon.WSREC = wSREC;
        var obj4 = obj;
        var aRGudtTKwag2 = new object[3] { modCommon.myCon, modCommon.BasePath, true };
        array = aRGudtTKwag2;
        var array4 = new bool[3] { true, true, false };
        array3 = array4;
        var obj5 = NewLateBinding.LateGet(obj4, null, "saupSetupRead", aRGudtTKwag2, null, null, array4);
        if (array3[0])
        {
            modCommon.myCon = (MySql.Data.MySqlClient.MySqlConnection)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(MySql.Data.MySqlClient.MySqlConnection));
        }

        if (array3[1])
        {
            modCommon.BasePath = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[1]), typeof(string));
        }

        // The cast throws if the library returns anything other than a KwaSuRec array, and null
        // passes through.
        modCommon.WKSREC = (KwaSuRec[])obj5;
    }
}

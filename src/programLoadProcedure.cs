/*
 * Records program-usage events in a MySQL log table. One path forwards to a method in a separately
 * loaded DLL. The other takes either loose field values or a filled programLogModel, escapes every
 * text field, and runs one REPLACE INTO programlog statement through modCommon.My_EXECUTE on the
 * shared modCommon.myCon connection.
 */
namespace lanviNix;

public class programLoadProcedure
{
    public programLoadProcedure()
    {
    }

    /// <summary>
    /// Forwards to programLogInsert on clsProgramLog from pelnodexLogin.dll, looked up and bound at
    /// run time, so a renamed method or changed signature fails only when called. The result is
    /// converted to bool.
    /// </summary>
    public static bool programLogInsert(string logGubun, string tProgram, string tSubProgram, cspVarSetup.clsVarSetup.userRecord tusrR)
    {
        // LateGet is given no argument names, so the four values bind by position and must stay in
        // the target method's parameter order.
        return Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(modCommon.DllReflection("pelnodexLogin.dll", "clsProgramLog"), null, "programLogInsert", new object[]
        {
            logGubun,
            tProgram,
            tSubProgram,
            tusrR
        }, null, null, null));
    }

    /// <summary>
    /// Auto is never set here, so it stays at 0.0, and logDate is left null; the insert takes its
    /// date from the server clock instead.
    /// </summary>
    public static void programLogTableInsert(string logGubun, string User, string uName, string Program, string subProgram, string Chart, string Reason, string Bigo, string Etc1, string Etc2, string Etc3, string Etc4, string Etc5)
    {
        programLogModel programLogModel = new programLogModel
        {
            Gubun = logGubun,
            User = User,
            Name = uName,
            Computer = modCommon.COMNAME
        };
        // The IP is looked up from the Computer name set in the initializer just above, so that
        // assignment must come first.
        programLogModel.computerIP = modCommon.ComputerIPSeek(programLogModel.Computer);
        programLogModel.Program = Program;
        programLogModel.subProgram = subProgram;
        programLogModel.Chart = Chart;
        programLogModel.Reason = Reason;
        programLogModel.Bigo = Bigo;
        programLogModel.Etc1 = Etc1;
        programLogModel.Etc2 = Etc2;
        programLogModel.Etc3 = Etc3;
        programLogModel.Etc4 = Etc4;
        programLogModel.Etc5 = Etc5;
        programLogTableInsert(programLogModel);
    }

    public static void programLogTableInsert(programLogModel oplogM)
    {
        programLogModel programLogModel = oplogM;
        // REPLACE rather than INSERT means that if the new row collides with an existing unique
        // key, MySQL deletes the old row and inserts this one.
        string text = " REPLACE INTO programlog ";
        text += " ( pl_auto, pl_date, pl_gubun, pl_user, pl_username, pl_computer, pl_computerip, pl_program, pl_subprogram, pl_chart, pl_reason, pl_bigo, pl_etc1, pl_etc2, pl_etc3, pl_etc4, pl_etc5 )  ";
        text += " VALUES ";
        // Auto is written unquoted as a number, so 0.0 becomes 0. pl_date is built by the server
        // as a 14-digit year, month, day, hour, minute, second string, so the model's logDate is
        // never written.
        text = text + " ( " + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(programLogModel.Auto) + ", DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '" + sqlText(programLogModel.Gubun) + "', '" + sqlText(programLogModel.User) + "', '" + sqlText(programLogModel.Name) + "', ";
        text = text + "'" + sqlText(programLogModel.Computer) + "', '" + sqlText(programLogModel.computerIP) + "', '" + sqlText(programLogModel.Program) + "', ";
        text = text + " '" + sqlText(programLogModel.subProgram) + "', '" + sqlText(programLogModel.Chart) + "', '" + sqlText(programLogModel.Reason) + "', '" + sqlText(programLogModel.Bigo) + "', '" + sqlText(programLogModel.Etc1) + "', '" + sqlText(programLogModel.Etc2) + "', '" + sqlText(programLogModel.Etc3) + "', '" + sqlText(programLogModel.Etc4) + "', '" + sqlText(programLogModel.Etc5) + "' ) ";
        modCommon.My_EXECUTE(modCommon.myCon, text, "cs2002log");
        programLogModel = null;
    }

    private static string sqlText(string value)
    {
        // Null becomes an empty string, so missing fields are stored as '' rather than SQL NULL.
        // Other values have their quotes and backslashes escaped so they stay inside the quoted
        // literal.
        return value == null ? "" : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
    }
}

/*
 * Writes one setup value into the setup table row that matches a code and number, using the shared
 * connection and database directory in modCommon.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix;

public class clsSaupSetup
{
    public clsSaupSetup()
    {
    }

    public static void Update(string Saup, string No, string Value)
    {
        // A one-character code gets a leading zero, so "5" matches rows stored as "05".
        if (Strings.Len(Saup) == 1)
        {
            Saup = "0" + Saup;
        }

        var Updatesql = string.Format(" UPDATE setup SET\r\n             su_value = '{0}'\r\n             WHERE su_kwamok = '{1}'\r\n             AND su_no = '{2}' ", Escape(Value), Escape(Saup), Escape(No));
        modCommon.My_EXECUTE(modCommon.myCon, Updatesql, modCommon.WSREC.DBDir);
    }

    private static string Escape(string text)
    {
        // A null input stays null.
        return text == null ? null : MySqlHelper.EscapeString(text);
    }
}

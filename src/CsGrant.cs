using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    /// <summary>
    /// Class CsGrant
    /// </summary>
    public class CsGrant
    {
        /// <summary>
        /// Sets the grant.
        /// </summary>
        /// <param name="authString">The authentication string.</param>
        /// <param name="dataBase">The data base.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="uid">The uid.</param>
        /// <param name="pwd">The password.</param>
        public static void SetGrant(string authString, string dataBase, string tableName, string uid, string pwd)
        {
            string query = String.Format(@"
GRANT {0} ON {1}.{2} TO '{3}'@'%' identified by '{4}';
FLUSH PRIVILEGES;", authString, dataBase, tableName, EscapeLiteral(uid), EscapeLiteral(pwd));

            modCommon.My_EXECUTE(modCommon.myCon, query, dataBase);
        }

        /// <summary>
        /// Escapes a value placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
    }
}

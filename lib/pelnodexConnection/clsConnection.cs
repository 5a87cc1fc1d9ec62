// The program's connection library (pelnodexConnection.dll): a connection to one database of the
// server that the program's settings name. tbLoad / jbLoad use its first exported type.
using MySql.Data.MySqlClient;
using pelnodexSetupRead;

namespace pelnodexConnection
{
    public class clsConnection
    {
        public MySqlConnection Con { get; private set; }

        /// <summary>Opens Con on the configured server and switches it to dbName.</summary>
        public void Connection(ref string DBEtc, ref string UserDir, string dbName)
        {
            MySqlConnection con = null;
            bool msgShow = false;
            if (!new clsSetupRead().ConnectionOpen(ref con, ref msgShow))
                throw new System.InvalidOperationException("The database server named in SuClient.ini cannot be reached.");
            con.ChangeDatabase(dbName);
            Con = con;
        }
    }
}

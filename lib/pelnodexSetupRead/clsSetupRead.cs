// The program's setup reader (pelnodexSetupRead.dll, and cspSetupRead.dll built from the same file):
// opens the MariaDB connection from the client settings in the program's folder and loads the setup
// records from the setup table (su_kwamok '00': su_no 'XML' for WSREC, 'SAUPXML' for WKSREC).
using System;
using System.Windows.Forms;
using lanviNix;
using MySql.Data.MySqlClient;
using static cspVarSetup.clsVarSetup;

namespace pelnodexSetupRead
{
    public class clsSetupRead
    {
        /// <summary>The hospital database that holds the setup table (WSREC.DBDir once it is read).</summary>
        public const string SetupDatabase = "cs2002";

        static string ReadSetupRow(MySqlConnection tCon, string suNo)
        {
            using (var cmd = new MySqlCommand("SELECT su_value FROM setup WHERE su_kwamok = '00' AND su_no = @no", tCon))
            {
                cmd.Parameters.AddWithValue("@no", suNo);
                return Convert.ToString(cmd.ExecuteScalar()) ?? "";
            }
        }

        /// <summary>
        /// Opens tCon on the server that SuClient.ini names ([0002] 02 and 106, as modCommon's
        /// reconnect reads them) with the program's DB_ID / DB_PWD settings; false when it cannot.
        /// </summary>
        public bool ConnectionOpen(ref MySqlConnection tCon, ref bool MsgShow)
        {
            try
            {
                var builder = new MySqlConnectionStringBuilder
                {
                    Server = modCommon.clientSetupRead("0002", "02"),
                    Port = (uint)Microsoft.VisualBasic.Conversion.Val(modCommon.clientSetupRead("0002", "106")),
                    UserID = lanviNix.My.MySettings.Default.DB_ID,
                    Password = lanviNix.My.MySettings.Default.DB_PWD,
                    Database = SetupDatabase,
                    CharacterSet = "utf8mb4",
                    AllowUserVariables = true,
                    SslMode = MySqlSslMode.None,
                    PersistSecurityInfo = true
                };
                if (tCon != null && tCon.State != System.Data.ConnectionState.Closed) tCon.Close();
                tCon = new MySqlConnection(builder.ConnectionString);
                tCon.Open();
                return true;
            }
            catch (Exception ex)
            {
                if (MsgShow) MessageBox.Show("데이터베이스에 연결하지 못했습니다.\r\n" + ex.Message);
                return false;
            }
        }

        public object SetupRead(bool serverSetup, ref MySqlConnection tCon, ref string BasePath, bool msgShow)
        {
            string xmlStr = "";
            return SetupRead(serverSetup, ref tCon, ref BasePath, msgShow, ref xmlStr);
        }

        /// <summary>Reads the server setup XML into WSREC through modCommon.XmlReadToSurec and returns the record.</summary>
        public object SetupRead(bool serverSetup, ref MySqlConnection tCon, ref string BasePath, bool msgShow, ref string xmlStr)
        {
            xmlStr = ReadSetupRow(tCon, "XML");
            modCommon.WSREC = default(SuRec);
            modCommon.XmlReadToSurec(xmlStr);
            if (string.IsNullOrEmpty(BasePath)) BasePath = Application.StartupPath;
            return modCommon.WSREC;
        }

        public object saupsetupRead(ref MySqlConnection tCon, ref string BasePath, bool msgShow)
        {
            string xmlStr = "";
            return saupsetupRead(ref tCon, ref BasePath, msgShow, ref xmlStr);
        }

        /// <summary>Reads the department setup XML into the records 1 to 4 (slot 0 stays empty).</summary>
        public object saupsetupRead(ref MySqlConnection tCon, ref string BasePath, bool msgShow, ref string xmlStr)
        {
            xmlStr = ReadSetupRow(tCon, "SAUPXML");
            modCommon.WKSREC = new KwaSuRec[5];
            modCommon.XmlReadToKwaSuRec(xmlStr);
            return modCommon.WKSREC;
        }
    }
}

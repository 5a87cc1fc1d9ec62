/*
 * Opens MySQL connections to one of two servers, taking host, port, account and password from
 * client setup or application settings. Each server has a settings subclass whose constructor
 * gathers its values and passes them to SetConnectinoSetting on the shared base, which
 * ConnectionString then formats. CreateConnection picks the subclass from a ConnectionType, opens
 * the connection with up to three attempts, and hands the open connection to the caller, who must
 * dispose it.
 */
using lanviNix.My;
using ConvenientLib;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    class MyConnectionSettingBase
    {
        private string _server;
        private int _port;
        private string _database;
        private string _uid;
        private string _pwd;
        
        public MyConnectionSettingBase()
        {
        }

        internal string ConnectionString
        {
            get
            {
                // ALLOW USER VARIABLES lets SQL sent over this connection use @name session
                // variables without the connector treating them as missing parameters.
                return $"Server={_server};" +
                    $"Port={_port};" +
                    $"Database={_database};" +
                    $"Uid={_uid};" +
                    $"Pwd={_pwd};" +
                    $"ALLOW USER VARIABLES=TRUE;";
            }
        }

        /// <summary>
        /// Every field is overwritten, nothing is merged, and the same instance is returned so the
        /// call can be chained.
        /// </summary>
        internal virtual MyConnectionSettingBase SetConnectinoSetting(string server, int port, string database, string uid, string pwd)
        {
            this._server = server;
            this._port = port;
            this._database = database;
            this._uid = uid;
            this._pwd = pwd;

            return this;
        }
    }

    class MyConnectionHospServerSetting : MyConnectionSettingBase
    {
        public MyConnectionHospServerSetting()
        {
            string ip = modCommon.clientSetupRead("0002", "02");
            // The port arrives as text, and Conversions.ToInteger throws if it is not numeric, so
            // a bad setup value fails here before any connect attempt.
            string port = modCommon.clientSetupRead("0002", "106");
            string uid = MySettings.Default.DB_ID;
            string pwd = MySettings.Default.DB_PWD;
            base.SetConnectinoSetting(ip, Conversions.ToInteger(port), "mysql", uid, pwd);
        }
    }

    class MyConnectionClickServerSetting : MyConnectionSettingBase
    {
        public MyConnectionClickServerSetting()
        {
            string ip = MySettings.Default.CLICKSERVER_IP;
            int port = MySettings.Default.CLICKSERVER_PORT;
            string db = "mysql";
            string uid = MySettings.Default.CLICKSERVER_UID;
            string pwd = MySettings.Default.ENC_PWD;
            base.SetConnectinoSetting(ip, port, db, uid, pwd);
        }
    }

    public class MyConnection
    {
        public MyConnection()
        {

        }

        public static MySqlConnection CreateConnection(ConnectionType settingType)
        {
            MyConnectionSettingBase mySetting;
            switch (settingType)
            {
                case ConnectionType.HospServer
                :
                    mySetting = new MyConnectionHospServerSetting();
                    break;
                case ConnectionType.ClickServer
                :
                default:
                    mySetting = new MyConnectionClickServerSetting();
                    break;
            }
            string strCon = mySetting.ConnectionString;
            MySqlConnection connection = new MySqlConnection(strCon);

            // Three attempts with a one-second pause after each of the first two failures. On the
            // third failure the connection is disposed and the original exception is rethrown with
            // its stack intact.
            var cnt = 3;
            for (int i = 1; i <= cnt; i++)
            {
                try
                {
                    connection.Open();
                    break;
                }
                catch (Exception ex)
                {
                    if (i == cnt)
                    {
                        connection.Dispose();
                        throw;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            return connection;
        }

        public static MySqlConnection CreateConnection()
        {
            return CreateConnection(ConnectionType.HospServer);
        }
    }

}

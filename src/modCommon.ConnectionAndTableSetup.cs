/*
 * Gathers static helpers for the application's MySQL and ODBC connections. MySQL statements run
 * through MyExecuteBase, CsMaria or an explicit MySqlCommand, and most are wrapped in
 * SlowQueryService.UploadSlowQuery. The ODBC helpers first switch the connection to a target
 * database, which defaults to WSREC.DBDir. DatabaseConnection loads a setup DLL by reflection and
 * calls it late-bound to open myCon and then fill the shared WSREC and WKSREC records, so it must
 * run before any helper that reads WSREC fields such as DBDir, DBEtc or the Setup entries. The
 * remaining helpers check whether tables exist, build column lists and duplicate-key update
 * clauses from SHOW FIELDS, create socket clients on first use and clean strings before they are
 * embedded in SQL.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using lanviNix.My;
using ConvenientLib.MessageSocket;
using cspRefInterface;
using cspRefInterface.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public static partial class modCommon
    {
#pragma warning disable CA1416

        #region DataBase
        public static void My_EXECUTE(MySqlConnection tCon, string SQuery, string DBNm = "")
        {
            // Passes 300 as the timeout to MyExecuteBase and discards the value it returns.
            MyExecuteBase(tCon, SQuery, DBNm, 300);
        }

        /// <summary>
        /// Same as My_EXECUTE, except that the caller chooses the timeout passed to MyExecuteBase
        /// instead of the fixed 300.
        /// </summary>
        public static void My_EXECUTE_TIMEOUT(MySqlConnection tCon, string SQuery, string DBNm, int timeout)
        {
            MyExecuteBase(tCon, SQuery, DBNm, timeout);
        }

        public static void My_EXECUTE(MySqlConnection tCon, string SQuery, string DBNm, ref Int64 LastInsertedId)
        {
            // Hands MyExecuteBase's return value back to the caller through the ref
            // LastInsertedId.
            LastInsertedId = MyExecuteBase(tCon, SQuery, DBNm, 300);
        }

        /// <summary>
        /// Opens a CsMaria on the given database for this one query only. The using block disposes
        /// it after the DataTable has been read, so the returned table outlives the connection
        /// object.
        /// </summary>
        private static System.Data.DataTable _GetDataTable(string query, string database)
        {
            using (CsMaria maria = new CsMaria(database))
            {
                System.Data.DataTable table = maria.GetDataTable(query);
                return table;
            }
        }
        public static System.Data.DataTable GetDataTable(string query, string database)
        {
            // Passes the read as a delegate so that UploadSlowQuery runs it together with the
            // query text and returns its DataTable. The CsMaria is created inside the delegate,
            // not here.
            System.Data.DataTable table = SlowQueryService.UploadSlowQuery<System.Data.DataTable>(query, () => _GetDataTable(query, database));
            return table;
        }

        private static long _Execute(string query, string database, params byte[][] buffers)
        {
            long result = 0;
            return result;
        }
        /// <summary>
        /// 쿼리계산 > 성공여부 
        /// </summary>
        /// <param name="query"></param>
        /// <param name="database"></param>
        /// <returns> 성공여부 </returns>
        public static long Execute(string query, string database)
        {
            // Passes a literal null for buffers, so this overload reaches the params overload with
            // a null array rather than an empty one.
            return Execute(query, database, null);
        }
        public static long Execute(string query, string database, params byte[][] buffers)
        {
            long result;
            // The delegate runs inside the using block, so maria is not yet disposed when
            // UploadSlowQuery invokes it, and the long it returns becomes the result.
            using (CsMaria maria = new CsMaria(database))
            {
                result = SlowQueryService.UploadSlowQuery(query, () => maria.Execute(query, buffers));
            }
            return result;
        }


        /// <summary>
        /// Binds each buffer as a binary parameter named ?1, ?2 and so on, in array order, so the
        /// SQL text has to use those placeholder names. It switches tCon to DBName if needed,
        /// executes the statement and returns the command's LastInsertedId.
        /// </summary>
        public static long BlobExecute(MySqlConnection tCon, string Sql, string DBName, params byte[][] Buffer)
        {
            long result;
            MySqlCommand myCmd = new MySqlCommand();

            // UBound gives the last index, so the inclusive loop covers every element. With three
            // buffers, i runs from 0 to 2 and the names are ?1, ?2 and ?3. With an empty array the
            // loop does not run.
            int loopTo = Information.UBound(Buffer, 1);
            for (int i = 0; i <= loopTo; i++)
            {
                myCmd.Parameters.Add("?" + (i + 1).ToString(), MySqlDbType.Binary).Value = Buffer[i];
            }

            // The false argument selects a binary, case-sensitive comparison, so a name that
            // differs only in case still triggers ChangeDatabase.
            if (Operators.CompareString(tCon.Database, DBName, false) != 0)
            {
                tCon.ChangeDatabase(DBName);
            }

            myCmd.Connection = tCon;

            myCmd.CommandText = Sql;
            myCmd.CommandType = CommandType.Text;
            // The row count from ExecuteNonQuery is discarded. Only LastInsertedId is used, and it
            // is read after UploadSlowQuery has run the delegate.
            SlowQueryService.UploadSlowQuery(Sql, () => myCmd.ExecuteNonQuery());
            result = myCmd.LastInsertedId;
            return result;
        }

        /// <summary>
        /// Wrapper that drops the id returned by BlobExecute.
        /// </summary>
        public static void byteToBlobField(MySqlConnection tCon, string Sql, string DBName, params byte[][] Buffer)
        {
            BlobExecute(tCon, Sql, DBName, Buffer);
        }

        /// <summary>
        /// Single-buffer variant. Any exception from the execution is shown in a message box
        /// instead of propagating, so the caller never receives it.
        /// </summary>
        public static void byteToBlobField(MySqlConnection tCon, string Sql, byte[] Buffer, string DBName)
        {
            MySqlCommand myCmd = new MySqlCommand();
            MySqlParameter param;
            // The parameter is named with a bare '?', which pairs with a single ? placeholder in
            // the SQL.
            param = myCmd.Parameters.Add("?", MySqlDbType.Binary);
            param.Value = Buffer;

            if (Operators.CompareString(tCon.Database, DBName, false) != 0)
            {
                tCon.ChangeDatabase(DBName);
            }

            myCmd.Connection = tCon;
            myCmd.CommandText = Sql;
            myCmd.CommandType = CommandType.Text;
            try
            {
                SlowQueryService.UploadSlowQuery(Sql, () => { myCmd.ExecuteNonQuery(); });
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
            }
        }

        /// <summary>
        /// Same as the overload above, but it always uses the shared myCon and never switches
        /// database. The statement therefore runs against whichever database myCon currently has
        /// selected.
        /// </summary>
        public static void byteToBlobField(string Sql, byte[] Buffer)
        {

            MySqlCommand myCmd = new MySqlCommand();
            MySqlParameter param;
            param = myCmd.Parameters.Add("?", MySqlDbType.Binary);
            param.Value = Buffer;
            myCmd.Connection = myCon;
            myCmd.CommandText = Sql;
            myCmd.CommandType = CommandType.Text;

            try
            {
                SlowQueryService.UploadSlowQuery(Sql, () => { myCmd.ExecuteNonQuery(); });
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly);
            }
        }


        #endregion

        #region ODBC

        /// <summary>
        /// Builds an ODBC connection string from the WSREC setup entries and opens it. On success
        /// it hands the open connection to svCon and returns "Y". Otherwise it returns a message
        /// naming the setup items to check and leaves svCon unchanged.
        /// </summary>
        public static string ServerConnect(ref OdbcConnection svCon, string dbPort = "3306", string dbName = "")
        {
            string functionReturnValue = null;
            string mySystem = null;
            OdbcConnection tmpCon = new OdbcConnection();
            string sqlConnectionString = null;

            // Server, database, user and password come from WSREC.Setup66 through Setup69. An
            // empty dbName argument falls back to Setup67.
            mySystem = WSREC.Setup66;
            if (Strings.Trim(dbName) == "")
            {
                dbName = WSREC.Setup67;
            }

            string userID = WSREC.Setup68;
            string userPw = WSREC.Setup69;

            // Each required value is checked in turn and only the first blank one is reported, so
            // the message points to a single setup item.
            if (Strings.Trim(mySystem) == "")
            {
                functionReturnValue = "환경설정(Server Setup 83번)을 확인하세요.!!";
            }
            else if (Strings.Trim(dbName) == "")
            {
                functionReturnValue = "환경설정(Server Setup 84번)을 확인하세요.!!";
            }
            else if (Strings.Trim(userID) == "")
            {
                functionReturnValue = "환경설정(Server Setup 85번)을 확인하세요.!!";
            }
            else if (Strings.Trim(userPw) == "")
            {
                functionReturnValue = "환경설정(Server Setup 86번)을 확인하세요.!!";
            }
            else
            {
                if (Strings.Trim(userID) == "")
                {
                    userID = "root";
                }

                // An empty port string, such as a caller passing "", falls back to 3306, just like
                // the default parameter value.
                if (Strings.Trim(dbPort) == "")
                {
                    dbPort = "3306";
                }

                try
                {
                    sqlConnectionString = "PROVIDER=MSDASQL;DRIVER={MySQL ODBC 3.51 Driver};";
                    sqlConnectionString = sqlConnectionString + "SERVER=" + mySystem + ";";
                    sqlConnectionString = sqlConnectionString + "PORT=" + dbPort + ";";
                    // The user ID and database name are lower-cased before they go into the
                    // string, while the password is used as given.
                    sqlConnectionString = sqlConnectionString + "UID=" + userID.ToLower() + ";";
                    sqlConnectionString = sqlConnectionString + "PWD=" + userPw + ";";
                    sqlConnectionString = sqlConnectionString + "DATABASE=" + dbName.ToLower() + ";";

                    tmpCon.ConnectionString = sqlConnectionString;
                    tmpCon.Open();
                }
                catch (Exception ex)
                {
                    // On failure tmpCon is dropped and svCon keeps its previous value. The
                    // exception text is not included in the returned message.
                    functionReturnValue = "서버데이터베이스와 연결하지 못했습니다.\r\n환경설정(Sever Setup 83~86번)이나 인터넷(네트워크)을 확인하세요.!!";
                    return functionReturnValue;
                }

                // The connection is handed to the caller only after Open has succeeded.
                svCon = tmpCon;
                tmpCon = null;

                functionReturnValue = "Y";
            }

            return functionReturnValue;
        }
        /// <summary>
        /// Switches tCon to Database and returns a reader from the command. An empty Database means
        /// WSREC.DBDir. Callers can request SequentialAccess to read columns in order. The caller
        /// owns the returned reader and has to close it.
        /// </summary>
        public static OdbcDataReader Odbc_Reader(OdbcConnection tCon, string Sql, string Database = "", bool useSequentialAccess = false)
        {
            OdbcDataReader result = null;
            using (OdbcCommand myCmd = new OdbcCommand(Sql, tCon))
            {
                if (Operators.CompareString(Database, "", false) == 0)
                {
                    Database = WSREC.DBDir;
                }

                // UCase on both sides makes this check case-insensitive, unlike the MySQL helpers
                // above, so "ABC" and "abc" count as the same database.
                if (Operators.CompareString(Strings.UCase(tCon.Database), Strings.UCase(Database), false) != 0)
                {
                    tCon.ChangeDatabase(Database);
                }

                result = myCmd.ExecuteReader(useSequentialAccess ? CommandBehavior.SequentialAccess : CommandBehavior.Default);
            }

            return result;
        }

        /// <summary>
        /// Selects DBNm on tCon and fills a new DataTable from SQuery, using a 300-second command
        /// timeout. The adapter and command are disposed on return, but tCon stays as it is.
        /// </summary>
        public static DataTable ODBC_SELECT(OdbcConnection tCon, string SQuery, string DBNm = "")
        {
            using OdbcDataAdapter myAdp = new OdbcDataAdapter();
            using OdbcCommand myCmd = new OdbcCommand();
            DataTable myDt;

            myDt = new DataTable();
            myCmd.CommandTimeout = 300;


            // Because of Trim, a whitespace-only DBNm also counts as empty here, whereas
            // Odbc_Reader tests only for exactly "".
            if (Strings.Trim(DBNm) == "")
            {
                DBNm = WSREC.DBDir;
            }

            myCmd.Connection = tCon;

            if (Strings.UCase(tCon.Database) != Strings.UCase(DBNm))
            {
                tCon.ChangeDatabase(DBNm);
            }

            myCmd.CommandText = SQuery;

            myAdp.SelectCommand = myCmd;

            myAdp.Fill(myDt);
            return myDt;
        }

        /// <summary>
        /// Runs a non-query on tCon after the same database switch as ODBC_SELECT, with a
        /// 300-second timeout. The affected row count is discarded.
        /// </summary>
        public static void ODBC_EXECUTE(OdbcConnection tCon, string SQuery, string DBNm = "")
        {
            using OdbcCommand myCmd = new OdbcCommand();
            myCmd.CommandTimeout = 300;

            if (Strings.Trim(DBNm) == "")
            {
                DBNm = WSREC.DBDir;
            }
            myCmd.Connection = tCon;

            if (Strings.UCase(tCon.Database) != Strings.UCase(DBNm))
            {
                tCon.ChangeDatabase(DBNm);
            }

            myCmd.CommandText = SQuery;
            myCmd.ExecuteNonQuery();
        }
        #endregion

        /// <summary>
        /// Both properties ask the Bootstrapper container on every access instead of caching the
        /// result. GetRequiredService throws if the service is not registered.
        /// </summary>
        public static IRef Ref => Bootstrapper.Services.GetRequiredService<IRef>();
        public static cspRepositories.MySql.IInfoSchemaRepository InfoSchemaRepository => Bootstrapper.Services.GetRequiredService<cspRepositories.MySql.IInfoSchemaRepository>();

        /// <summary>
        /// The client is created on first access for the loopback address and
        /// CALLMANAGER_SOCKET_PORT, and the same instance is reused afterwards.
        /// </summary>
        public static SocketClient CallManagerSocketClient
        {
            get
            {
                if (_callManagerSocketClient == null)
                {
                    _callManagerSocketClient = new SocketClient("127.0.0.1", CALLMANAGER_SOCKET_PORT);
                }

                return _callManagerSocketClient;
            }
        }

        /// <summary>
        /// Creates the client on first access from BaseListR's CIport and CIip settings. Each is
        /// split on '/': the port is the third field and the host is the second.
        /// </summary>
        public static SocketClient MediHomeSocketClient
        {
            get
            {
                if (_MediHomeSocketClient == null)
                {
                    var ComIp = Strings.Split(BaseListR.실손보험청구.CIport, "/");
                    // For example, "a/b/9000" yields port 9000, and with fewer than three fields
                    // the port falls back to 20101. A non-numeric third field makes ToInteger
                    // throw.
                    MEDIHOME_SOCKET_PORT = (ComIp.Length > 2) && (ComIp[2] != null) ? Conversions.ToInteger(ComIp[2]) : 20101;

                    var ComIp2 = Strings.Split(BaseListR.실손보험청구.CIip, "/");
                    // If CIip contains no '/', the client stays null and the getter returns null,
                    // so the next access tries again.
                    if (ComIp2.Length > 1)
                    {
                        _MediHomeSocketClient = new SocketClient(ComIp2[1], MEDIHOME_SOCKET_PORT);
                    }
                }

                return _MediHomeSocketClient;
            }
        }

        #region Printer
        /// <summary>
        /// A new PrinterSettings starts out naming the system default printer, so each read returns
        /// the current default printer's name.
        /// </summary>
        public static string DevPrt
        {
            get
            {
                var settings = new PrinterSettings();
                var defaultPrinter = settings.PrinterName;
                return defaultPrinter;
            }
        }
        #endregion

        /// <summary>
        /// Any exception is turned into a false return. The 100000 connection timeout is in
        /// milliseconds, and the final true allows an existing file to be overwritten.
        /// </summary>
        public static bool HttpDownload(string address, string destinationFileName)
        {
            try
            {
                // No progress dialog (showUI false): Mono's one fails before the download starts.
                MyProject.Computer.Network.DownloadFile(address, destinationFileName, "", "", false, 100000, true);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 설치프로그램 디렉토리
        /// </summary>
        /// <returns></returns>
        public static string InstallDirectory
        {
            get
            {
                // Reading the property creates the InstallProgram folder under the startup path if
                // it is missing, so callers receive a path that exists.
                var di = new DirectoryInfo($"{Application.StartupPath}\\InstallProgram");
                if (!di.Exists)
                {
                    di.Create();
                }
                return di.FullName;
            }
        }

        /// <summary>
        /// Contrue is ignored and myCon is always the target. This loader asks the connection step
        /// to show messages.
        /// </summary>
        public static bool DbConLoad(bool Contrue = true)
        {
            return DatabaseConnection(ref myCon, true);
        }

        /// <summary>
        /// Same as DbConLoad, but with MsgShow passed as false.
        /// </summary>
        public static bool DbConLoad2(bool Contrue = true)
        {
            return DatabaseConnection(ref myCon, false);
        }

        /// <summary>
        /// Calls setup methods in pelnodexSetupRead.dll by late binding. The copyBack arrays mark
        /// which arguments are ByRef, and only flagged values are copied back into tCon, BasePath
        /// and the XML strings.
        /// </summary>
        public static bool DatabaseConnection(ref MySqlConnection tCon, bool MsgShow = false, bool OnlyConnecting = false)
        {
            // The late-bound calls run in a fixed order. ConnectionOpen runs first. Only if it did
            // not return false, and OnlyConnecting is false, do SetupRead (which fills WSREC) and
            // then saupsetupRead (which fills WKSREC) run.
            bool functionReturnValue = false;
            var SetupRead = DllReflection("pelnodexSetupRead.dll", "clsSetupRead");
            // BasePath is reset to the startup path before the DLL calls, which can replace it
            // through their copied-back arguments.
            BasePath = Application.StartupPath;
            object[] parameters = new object[] { tCon, MsgShow };
            bool[] copyBack = new bool[] { true, true };

            object result = NewLateBinding.LateGet(SetupRead, null, "ConnectionOpen", parameters, null, null, copyBack);
            // LateGet clears a copyBack flag when the target parameter is not ByRef. These checks
            // therefore copy back only the values the DLL method could have changed.
            if (copyBack[0])
            {
                tCon = (MySqlConnection)parameters[0];
            }
            if (copyBack[1])
            {
                MsgShow = (bool)parameters[1];
            }

            // A result of false, compared by VB object rules, marks the connection as failed, and
            // none of the setup reads run.
            if (Operators.ConditionalCompareObjectEqual(result, false, false))
            {
                functionReturnValue = false;
            }
            else
            {
                if (OnlyConnecting == false)
                {
                    // 'serverName, 'dbname - ServerDb Database
                    parameters = new object[]
                    {
                        true,
                        tCon,
                        BasePath,
                        true,
                        wXmlStr
                    };
                    // Only positions 1, 2 and 4 (tCon, BasePath and wXmlStr) are requested back.
                    // The two true literals are not copied back.
                    copyBack = new bool[] { false, true, true, false, true };

                    object setupResult = NewLateBinding.LateGet(SetupRead, null, "SetupRead", parameters, null, null, copyBack);
                    if (copyBack[1])
                    {
                        tCon = (MySqlConnection)parameters[1];
                    }
                    if (copyBack[2])
                    {
                        BasePath = (string)parameters[2];
                    }
                    if (copyBack[4])
                    {
                        wXmlStr = (string)parameters[4];
                    }
                    // A null result resets WSREC to default(SuRec) instead of keeping the previous
                    // setup.
                    WSREC = setupResult == null ? default(cspVarSetup.clsVarSetup.SuRec) : (cspVarSetup.clsVarSetup.SuRec)setupResult;

                    //'serverName, 'dbname - SaupDb Database
                    parameters = new object[]
                    {
                        tCon,
                        BasePath,
                        true,
                        kXmlStr
                    };
                    // Here tCon, BasePath and kXmlStr are copied back. The returned array becomes
                    // WKSREC, so a null result leaves WKSREC null.
                    copyBack = new bool[] { true, true, false, true };

                    object saupResult = NewLateBinding.LateGet(SetupRead, null, "saupsetupRead", parameters, null, null, copyBack);
                    if (copyBack[0])
                    {
                        tCon = (MySqlConnection)parameters[0];
                    }
                    if (copyBack[1])
                    {
                        BasePath = (string)parameters[1];
                    }
                    if (copyBack[3])
                    {
                        kXmlStr = (string)parameters[3];
                    }
                    WKSREC = (cspVarSetup.clsVarSetup.KwaSuRec[])saupResult;
                }

                // True means ConnectionOpen did not report failure. When OnlyConnecting is false,
                // it also means both setup reads ran, and their results are stored without further
                // checks.
                functionReturnValue = true;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Loads pelnodexConnection.dll from the startup folder and uses its first exported type. If
        /// the file is missing, tCon is left unchanged.
        /// </summary>
        public static void tbLoad(ref MySqlConnection tCon)
        {
            object StaticDll = null;
            var file = $"{Application.StartupPath}\\pelnodexConnection.dll";
            if (File.Exists(file))
            {
                var asm = System.Reflection.Assembly.LoadFile(file);
                if (asm != null)
                {
                    // The instance is created from the first type in GetExportedTypes, so the
                    // connection class has to be the first public type the assembly reports. An
                    // assembly with no public types makes the index throw.
                    StaticDll = asm.CreateInstance(asm.GetExportedTypes()[0].FullName);
                    object[] parameters = new object[3];

                    // Connection receives DBEtc and UserDir, which are copied back into WSREC,
                    // plus a fixed third string that is not copied back.
                    parameters[0] = WSREC.DBEtc;
                    parameters[1] = WSREC.UserDir;
                    parameters[2] = "test";
                    bool[] copyBack = new bool[] { true, true, false };
                    NewLateBinding.LateCall(StaticDll, null, "Connection", parameters, null, null, copyBack, true);
                    if (copyBack[0])
                    {
                        WSREC.DBEtc = (string)parameters[0];
                    }
                    if (copyBack[1])
                    {
                        WSREC.UserDir = (string)parameters[1];
                    }

                    // The connection is read from the Con property after Connection has run, and
                    // it replaces whatever tCon held before.
                    tCon = (MySqlConnection)NewLateBinding.LateGet(StaticDll, null, "Con", new object[0], null, null, null);

                    StaticDll = null;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as tbLoad, but the third argument is WSREC.JinryoDir followed by
        /// Saup. For example, a JinryoDir of "x_" and a Saup of "01" give "x_01".
        /// </summary>
        public static void jbLoad(ref MySqlConnection tCon, string Saup)
        {
            object StaticDll;
            StaticDll = null;

            var sPath = $"{Application.StartupPath }\\pelnodexConnection.dll";
            if (File.Exists(sPath))
            {
                var asm = System.Reflection.Assembly.LoadFile(sPath);
                if (asm != null)
                {
                    StaticDll = asm.CreateInstance(asm.GetExportedTypes()[0].FullName);
                    object[] parameters = new object[3];

                    parameters[0] = WSREC.DBEtc;
                    parameters[1] = WSREC.UserDir;
                    parameters[2] = WSREC.JinryoDir + Saup;
                    bool[] copyBack = new bool[] { true, true, false };
                    NewLateBinding.LateCall(StaticDll, null, "Connection", parameters, null, null, copyBack, true);
                    if (copyBack[0])
                    {
                        WSREC.DBEtc = (string)parameters[0];
                    }
                    if (copyBack[1])
                    {
                        WSREC.UserDir = (string)parameters[1];
                    }

                    tCon = (MySqlConnection)NewLateBinding.LateGet(StaticDll, null, "Con", new object[0], null, null, null);

                    StaticDll = null;
                }
            }
        }

        /// <summary>
        /// Wraps each table name in a CreateTableRecord with the same database and data directory,
        /// then passes the whole list to the list overload in one call. An empty tables array
        /// passes an empty list.
        /// </summary>
        public static void TableCreate(MySqlConnection tCon, string dataDir, string database, string[] tables)
        {
            var ctrList = new List<cspVarSetup.clsVarSetup.CreateTableRecord>();
            foreach (var table in tables)
            {
                ctrList.Add(new cspVarSetup.clsVarSetup.CreateTableRecord(database, table, dataDir));
            }

            TableCreate(tCon, ctrList);
        }

        /// <summary>
        /// Single-table form that builds a one-element list for the same list overload.
        /// </summary>
        public static void TableCreate(MySqlConnection tCon, string DataDir, string DBname, string TbName)
        {
            var varList = new cspVarSetup.clsVarSetup.CreateTableRecord(DBname, TbName, DataDir);
            TableCreate(tCon, new List<cspVarSetup.clsVarSetup.CreateTableRecord>() { varList });
        }

        /// <summary>
        /// The lookup depends on WSREC.DBEtc: "3" runs SHOW TABLES LIKE on myCon, "4" queries
        /// INFORMATION_SCHEMA, and any other value leaves Res false. If the table is not found and
        /// CreateYn is true, TableCreate runs on tCon and the method returns true without checking
        /// again.
        /// </summary>
        public static bool TableExist(ref MySqlConnection tCon, ref string DbDir, ref string DBName, ref string TbName, [Optional(), DefaultParameterValue(false)] ref bool CreateYn)
        {
            DataTable argDataTable = null;
            string argsql = null;
            bool Res = false;

            if (Operators.CompareString(WSREC.DBEtc, "3", false) == 0)
            {

                Res = false;
                if (Operators.CompareString(DBName, "", false) == 0)
                {
                    // An empty DBName is replaced by WSREC.DBDir, and because DBName is passed by
                    // ref, the caller sees the substituted name.
                    DBName = WSREC.DBDir;
                }
                argsql = " SHOW TABLES LIKE '" + MySqlHelper.EscapeString(TbName ?? "") + "'";

                argDataTable = My_SELECT(myCon, argsql, DBName);
                if (argDataTable.Rows.Count > 0)
                {
                    // InStr looks for the returned name inside the trimmed TbName and ignores
                    // case. For TbName "Abc" and a returned "abc", it finds position 1 and Res
                    // becomes true.
                    if (Strings.InStr(Strings.Trim(TbName), Conversions.ToString(argDataTable.Rows[0][0]), CompareMethod.Text) > 0)
                    {
                        Res = true;
                    }
                }

                argDataTable = null;
            }
            else if (Operators.CompareString(WSREC.DBEtc, "4", false) == 0)
            {
                if (Operators.CompareString(DBName, "", false) == 0)
                {
                    DBName = WSREC.DBDir;
                }
                argsql = $@"SELECT 1 FROM INFORMATION_SCHEMA.tables 
              WHERE table_schema = '{MySqlHelper.EscapeString(DBName ?? "")}' 
              AND table_name = '{MySqlHelper.EscapeString(TbName ?? "")}' ";

                // DpQueryFirst runs the query on the "mysql" database and reads its first value as
                // a bool, where a matching row supplies the selected 1.
                Res = DpQueryFirst<bool>(myCon, argsql, null, "mysql");
            }

            if (Res == false)
            {
                // CreateYn defaults to false, so unless the caller passes true, a missing table is
                // only reported and not created.
                if (CreateYn)
                {
                    TableCreate(tCon, DbDir, DBName, TbName);
                    Res = true;
                }
            }

            return Res;
        }

        /// <summary>
        /// 지정한 DB, Table의 존재유무를 파악
        /// 2018-09-19
        /// </summary>
        /// <param name="DBName"></param>
        /// <param name="TblName"></param>
        /// <returns>존재유무</returns>
        public static bool TableExists(string DBName, string TblName)
        {
            string argsql = $@"SELECT 1 FROM INFORMATION_SCHEMA.tables 
                WHERE table_schema = '{MySqlHelper.EscapeString(DBName ?? "")}' 
                AND table_name = '{MySqlHelper.EscapeString(TblName ?? "")}' ";

            // Unlike TableExist, this always queries INFORMATION_SCHEMA through myCon, whatever
            // WSREC.DBEtc holds, and never creates the table.
            return DpQueryFirst<bool>(myCon, argsql, null, "mysql");
        }
        /// <summary>
        /// Joins the Field column of SHOW FIELDS into a comma-separated list in column order. For
        /// fields a, b and c, the loop builds "a, b, c, " and the final Mid cuts at the last comma,
        /// giving "a, b, c".
        /// </summary>
        public static string TableStringSeek(MySqlConnection tCon, string dbName, string tblName)
        {
            string returnValue = "";

            // The table is named as db.table in the SQL text, so the result does not depend on the
            // WSREC.DBDir database passed to My_SELECT.
            string sql = " SHOW FIELDS FROM " + dbName + "." + tblName + " ";

            DataTable dt = My_SELECT(tCon, sql, WSREC.DBDir);

            if (dt.Rows.Count == 0)
            {
                return "";
            }
            else
            {
                string strTmp;

                foreach (DataRow dr in dt.Rows)
                {
                    strTmp = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dr["Field"], "")));

                    if (Strings.Trim(returnValue) == "")
                    {
                        returnValue = strTmp + ", ";
                    }
                    else
                    {
                        returnValue = returnValue + strTmp + ", ";
                    }
                }

                return Strings.Mid(returnValue, 1, Strings.InStrRev(returnValue, ",", -1, Microsoft.VisualBasic.CompareMethod.Binary) - 1);
            }
        }

        /// <summary>
        /// Builds a duplicate-key update list of col=Values(col) pairs from every column except
        /// dp_etc10. For columns id, nm and dp_etc10, the result is "id=Values(id), nm=Values(nm)".
        /// A table with no fields gives "".
        /// </summary>
        public static string DuplicateStringSeek_ds(MySqlConnection tCon, string dbName, string tblName)
        {
            string returnValue = null;
            string sql = null;
            DataTable dt = null;
            string Fld = "";
            string item = null;

            sql = " SHOW FIELDS FROM " + dbName + "." + tblName + " ";
            dt = My_SELECT(tCon, sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                returnValue = "";
            }
            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    item = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dr["Field"], "")));
                    // The comparison is case-sensitive, so a column named DP_ETC10 is not skipped.
                    if (Operators.CompareString(item, "dp_etc10", false) != 0)
                    {
                        if (Operators.CompareString(Strings.Trim(Fld), "", false) == 0)
                        {
                            Fld = item + "=Values(" + item + ")";
                        }
                        else
                        {
                            Fld = Fld + ", " + item + "=Values(" + item + ")";
                        }
                    }
                }

                returnValue = Fld;
            }
            return returnValue;
        }

        /// <summary>
        /// Builds the same list as DuplicateStringSeek_ds but keeps every column. Here the table
        /// name is left unqualified and dbName goes to My_SELECT instead.
        /// </summary>
        public static string DuplicateStringSeek(MySqlConnection tCon, string dbName, string tbName)
        {
            string returnValue = null;
            string sql = null;
            DataTable dt = null;
            string Fld = "";
            string item = null;

            sql = " SHOW FIELDS FROM " + tbName + " ";
            dt = My_SELECT(tCon, sql, dbName);
            if (dt.Rows.Count == 0)
            {
                returnValue = "";
            }
            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    item = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dr["Field"], "")));
                    if (Operators.CompareString(Strings.Trim(Fld), "", false) == 0)
                    {
                        Fld = item + "=Values(" + item + ")";
                    }
                    else
                    {
                        Fld = Fld + ", " + item + "=Values(" + item + ")";
                    }
                }

                returnValue = Fld;
            }
            return returnValue;
        }

        /// <summary>
        /// Copies at most StrSize characters of Myung, dropping NUL characters and turning each
        /// apostrophe into a backtick. A StrSize of 0 means the whole length. For example,
        /// GetStr("O'Ne", 3) returns "O`N".
        /// </summary>
        public static string GetStr(string Myung, int StrSize = 0)
        {
            string asc = null;
            string Myungstr = null;
            int i = 0;

            if (StrSize == 0)
            {
                StrSize = Strings.Len(Myung);
            }

            if (Operators.CompareString(Myung, "", false) == 0)
            {
                Myungstr = "";
            }
            else
            {
                // Mid counts positions from 1, and a dropped NUL still uses up one of the StrSize
                // positions, so the result can be shorter than StrSize.
                checked
                {
                    int loopTo = Conversions.ToInteger(Interaction.IIf(Myung.Length > StrSize, StrSize, Myung.Length));
                    for (i = 1; i <= loopTo; i++)
                    {
                        asc = Strings.Mid(Myung, i, 1);
                        if (Strings.Asc(asc) == 0)
                        {
                            asc = "";
                        }
                        else if (Operators.CompareString(asc, "'", false) == 0)
                        {
                            asc = "`";
                        }
                        Myungstr += asc;
                    }
                }
            }

            return Myungstr;
        }
    }
}

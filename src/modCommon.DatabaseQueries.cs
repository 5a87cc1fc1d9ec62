/*
 * Wraps SQL Server and MySQL/MariaDB access for the rest of the program. The SQL Server helpers
 * open a connection from connection-string pieces and run raw text on a connection the caller
 * supplies. They report failure by returning false and setting the ref connection to null. Most
 * MySQL helpers first pass the connection through CheckConnectIsNormal, which may reconnect
 * through ReConnection. They then switch to the requested database and give the real call to
 * SlowQueryService.UploadSlowQuery as a delegate, returning what it yields. The public My_*,
 * MyQuery and Dp* members are thin front ends that differ in result shape, CommandBehavior,
 * default database and timeout.
 */
using ConvenientLib.Common.Sqls;
using cspRefInterface;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using static cspVarSetup.clsVarSetup;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.Interaction;
using static Microsoft.VisualBasic.Strings;
using DbEx = Dapper.SqlMapper;

namespace lanviNix
{
    public static partial class modCommon
    {
        #region MS SQL

        /// <summary>
        /// Fills a new DataTable with the full result of SQuery on tCon, with a 300-second command
        /// timeout, and returns it even when no rows come back.
        /// </summary>
        public static DataTable MSSQL_SELECT(SqlConnection tCon, string SQuery, string DBNm = "")
        {
            var oAdapter = new SqlDataAdapter();
            var oCommand = new SqlCommand() { CommandTimeout = 300 };
            var ds2 = new DataTable();

            oCommand.Connection = tCon;
            oCommand.CommandText = SQuery;

            oAdapter.SelectCommand = oCommand;

            // SqlDataAdapter.Fill opens tCon itself if it is closed and closes it again
            // afterwards. If tCon was already open, Fill leaves it open.
            oAdapter.Fill(ds2);

            return ds2;
        }
        /// <summary>
        /// Runs SQuery as a non-query with the same 300-second timeout and discards the
        /// affected-row count. Unlike Fill, ExecuteNonQuery needs tCon to be open already and
        /// throws otherwise.
        /// </summary>
        public static void MSSQL_EXECUTE(SqlConnection tCon, string SQuery, string DBNm = "")
        {
            var oCommand = new SqlCommand() { CommandTimeout = 300, Connection = tCon, CommandText = SQuery };

            oCommand.ExecuteNonQuery();
        }
        /// <summary>
        /// Opens a connection with an explicit port. On any exception the ref argument becomes null
        /// and the method returns false, so callers must test the result because nothing is thrown.
        /// </summary>
        public static bool MSSQLConnection(ref SqlConnection MSSQLCon, string ServerIP, string DbName, string Port, string ID, string PW)
        {
            if (string.IsNullOrEmpty(Port))
            {
                // A null or empty Port becomes 1433, so the Server part always has the form
                // host,port.
                Port = "1433";
            }

            try
            {
                // Example: ServerIP "dbhost", Port "" and DbName "Sales" give
                // Server=dbhost,1433;Database=Sales;UId=...;Pwd=...; with each value inserted
                // verbatim.
                string ConnString = string.Format("Server={0},{1};Database={2};UId={3};Pwd={4};", ServerIP, Port, DbName, ID, PW);

                MSSQLCon = new SqlConnection(ConnString);
                MSSQLCon.Open();
            }
            catch (Exception ex)
            {
                MSSQLCon = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Has the same true/false and null contract as the port overload, but takes ServerIP as
        /// the Data Source unchanged. Persist Security Info=True keeps the password in
        /// ConnectionString after Open.
        /// </summary>
        public static bool MSSQLConnection(ref SqlConnection MSSQLCon, string ServerIP, string dbName, string ID, string PW)
        {
            try
            {
                string Connstring = string.Format(@"
            Data Source={0};
            Initial Catalog={1};
            User ID={2};
            Password={3};
            Persist Security Info=True; ",
                    ServerIP, dbName, ID, PW);

                MSSQLCon = new SqlConnection(Connstring);

                MSSQLCon.Open();
            }
            catch (Exception ex)
            {
                MSSQLCon = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Names no database, so the session starts in the login's default database. A failure
        /// gives null and false as in the other overloads.
        /// </summary>
        public static bool MSSQLConnection1(ref SqlConnection MSSQLCon, string ServerIP, string ID, string PW)
        {
            try
            {
                string Connstring = "Server=" + ServerIP + ";UId=" + ID + ";Pwd=" + PW + ";";

                MSSQLCon = new SqlConnection(Connstring);
                MSSQLCon.Open();
            }
            catch (Exception ex)
            {
                MSSQLCon = null;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same as the four-argument MSSQLConnection overload, but uses the Server/Database/UId/Pwd
        /// keywords and no port.
        /// </summary>
        public static bool MSSQLConnection2(ref SqlConnection MSSQLCon, string ServerIP, string DbName, string ID, string PW)
        {
            try
            {
                string Connstring = "Server=" + ServerIP + ";Database=" + DbName + ";UId=" + ID + ";Pwd=" + PW + ";";

                MSSQLCon = new SqlConnection(Connstring);
                MSSQLCon.Open();
            }
            catch (Exception ex)
            {
                MSSQLCon = null;
                return false;
            }

            return true;
        }

        #endregion

        #region [ 공용-MyReader ]

        //OutOfMemory 오류 개선
        private static cspRefInterface.Interfaces.ISlowQueryService SlowQueryService => _slowQuerySerivceLazy.Value;

        /// <summary>
        /// Shared by MyReader and My_Reader, which differ only in commandBehavior. conn is a local
        /// copy here, so if CheckConnectIsNormal replaces it, the new connection is used only for
        /// this call. The returned reader keeps conn busy, and MySQL allows one open reader per
        /// connection. The caller must therefore dispose the reader before running another command
        /// on that connection.
        /// </summary>
        private static MySqlDataReader MyReaderBase(MySqlConnection conn, string sql, string database, CommandBehavior commandBehavior)
        {
            MySqlDataReader reader = null;

            using (var command = new MySqlCommand(sql) { CommandTimeout = 28800 })
            {
                try
                {
                    CheckConnectIsNormal(ref conn);

                    command.Connection = conn;

                    // Uses IsNullOrEmpty, so a whitespace-only name is passed on to ChangeDatabase
                    // unchanged. The select and execute bases use Trim and would replace it with
                    // WSREC.DBDir.
                    if (string.IsNullOrEmpty(database)) database = WSREC.DBDir;

                    // 현재 db와 다를 시 db 변경
                    // parameter에 들어오는 문자열과 현재 db가 다를 수 있음 (대소문자 차이)
                    if (string.Compare(UCase(conn.Database), UCase(database), false) != 0) conn.ChangeDatabase(database);

                    // The ExecuteReader call is passed as a delegate so that UploadSlowQuery
                    // decides when it runs. The reader the wrapper returns becomes this method's
                    // result.
                    reader = SlowQueryService.UploadSlowQuery(sql, () => command.ExecuteReader(commandBehavior));
                }
                finally
                {
                    command?.Dispose();
                }
            }

            return reader;
        }

        /// <summary>
        /// DataTable을 반환하는 Select에 대한 base 메서드.
        /// </summary>
        private static DataTable MySelectBase(MySqlConnection conn, string sql, string database)
        {
            // Loads the whole result of sql into a new DataTable with a 300-second timeout. When
            // no rows are returned the result is an empty table, not null.
            DataTable dt;

            using (MySqlDataAdapter adapter = new MySqlDataAdapter())
            {
                using (var command = new MySqlCommand { CommandTimeout = 300 })
                {
                    dt = new DataTable();

                    // DB명이 공백으로 들어 왔을때 Database를 디폴트로 변경
                    if (string.Compare(Trim(database), "") == 0) database = WSREC.DBDir;

                    // 현재 db와 다를 시 db 변경
                    // parameter에 들어오는 문자열과 현재 db가 다를 수 있음 (대소문자 차이)
                    CheckConnectIsNormal(ref conn);
                    // CheckConnectIsNormal must run before this assignment and before the database
                    // comparison, because it may swap conn for a reconnected object.
                    command.Connection = conn;
                    if (string.Compare(UCase(conn.Database), UCase(database), false) != 0)
                        conn.ChangeDatabase(database);

                    command.CommandText = sql;
                    adapter.SelectCommand = command;

                    // Fill's row count is ignored; the caller only gets the table that the wrapped
                    // call filled.
                    SlowQueryService.UploadSlowQuery(sql, () => adapter.Fill(dt));
                }
            }

            return dt;
        }

        /// <summary>
        /// MySql 쿼리 실행에 대한 base 메서드.
        /// </summary>
        private static long MyExecuteBase(MySqlConnection conn, string sql, string database, int timeout = 300)
        {
            // Returns command.LastInsertedId after the statement runs, not the number of affected
            // rows, so inserts can give back their auto-increment key. The timeout defaults to 300
            // seconds.
            long insetedId;

            using (var command = new MySqlCommand { CommandTimeout = timeout, CommandText = sql })
            {
                // DB명이 공백으로 들어 왔을때 Database를 디폴트로 변경
                if (string.Compare(Trim(database), "") == 0) database = WSREC.DBDir;

                // 현재 db와 다를 시 db 변경
                // parameter에 들어오는 문자열과 현재 db가 다를 수 있음 (대소문자 차이)
                CheckConnectIsNormal(ref conn);
                command.Connection = conn;
                if (String.Compare(UCase(conn.Database), UCase(database), false) != 0) conn.ChangeDatabase(database);

                SlowQueryService.UploadSlowQuery(sql, () => command.ExecuteNonQuery());

                // Read only after the wrapped ExecuteNonQuery, because that execution is what sets
                // the property.
                insetedId = command.LastInsertedId;
            }

            return insetedId;
        }

        /// <summary>
        /// DataSet을 반환하는 Select에 대한 base 메서드.
        /// </summary>
        public static DataSet MySelectBaseOfDataSet(MySqlConnection conn, string sql, string database, string srcTable)
        {
            // Fills a new DataSet and names the produced table srcTable, so callers read
            // ds.Tables[srcTable]. The default database is chosen the same way as in MySelectBase.
            DataSet ds;

            using (MySqlDataAdapter adapter = new MySqlDataAdapter())
            {
                using (var command = new MySqlCommand { CommandTimeout = 300 })
                {
                    ds = new DataSet();

                    // DB명이 공백으로 들어 왔을때 Database를 디폴트로 변경
                    if (string.Compare(Trim(database), "") == 0) database = WSREC.DBDir;

                    // 현재 db와 다를 시 db 변경
                    // parameter에 들어오는 문자열과 현재 db가 다를 수 있음 (대소문자 차이)
                    command.Connection = conn;
                    if (string.Compare(UCase(conn.Database), UCase(database), false) != 0)
                        conn.ChangeDatabase(database);

                    command.CommandText = sql;
                    adapter.SelectCommand = command;

                    // When sql returns several result sets, the adapter names the tables srcTable,
                    // srcTable1, srcTable2 and so on. For example, "src" and two SELECTs give the
                    // tables src and src1.
                    SlowQueryService.UploadSlowQuery(sql, () => adapter.Fill(ds, srcTable));
                }
            }

            return ds;
        }

        /// <summary>
        /// DB연결 상태와 DB Name이 정상적인지를 확인합니다.
        /// </summary>
        private static bool CheckConnectIsNormal(ref MySqlConnection conn)
        {
            // DB Connection Lock
            lock (connLock)
            {
                // Runs inside connLock, so only one thread at a time checks or reconnects. A
                // reconnect happens only when Ping fails and conn is null or Closed. A connection
                // whose Ping fails but whose state is not Closed is returned unchanged with true.
                try
                {
                    // A null conn counts as a failed ping: conn?.Ping() is null, ?? turns that
                    // into false, and the negation enters the branch.
                    if (!(conn?.Ping() ?? false))
                    {
                        if (conn == null || conn.State == System.Data.ConnectionState.Closed)
                        {
                            // Once _applicationExited is set, no reconnection is tried and false
                            // is reported.
                            if (_applicationExited)
                                return false;
                            // A ref parameter cannot be captured by a lambda, so ReConnection
                            // works on this copy. The copy is written back to conn only when
                            // Show재연결시도 returns true.
                            MySqlConnection reconnectTarget = conn;
                            if (!FormManager.Show재연결시도(() => { return ReConnection(ref reconnectTarget); }))
                                return false;
                            conn = reconnectTarget;
                        }
                    }

                    return true;
                }
                catch (MySqlException ex)
                {
                    // Only this exact driver message starts recovery. The connection is closed,
                    // disposed and every pool cleared first, so the reconnect does not get back a
                    // pooled connection. Any other MySqlException is swallowed and the method
                    // returns true.
                    if (string.CompareOrdinal(ex.Message, "There is already an open DataReader associated with this Connection which must be closed first.") == 0)
                    {
                        conn.Close();
                        conn.Dispose();
                        MySqlConnection.ClearAllPools();
                        MySqlConnection reconnectTarget = conn;
                        if (!FormManager.Show재연결시도(() => { return ReConnection(ref reconnectTarget); }))
                            return false;
                        conn = reconnectTarget;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Non-MySQL exceptions are thrown again as a new Exception with the same
                    // message, with the original kept as InnerException.
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Returns true unless the exception has this HResult and the open-DataReader message and
        /// ReConnection then fails.
        /// </summary>
        private static bool FixExceptions(Exception ex, ref MySqlConnection conn)
        {
            bool isOk = true;
            switch (ex.HResult)
            {
                case -2147467259:
                    if (string.CompareOrdinal(ex.Message, "There is already an open DataReader associated with this Connection which must be closed first.") == 0)
                        isOk = ReConnection(ref conn);
                    break;
                default:
                    isOk = true;
                    break;
            }

            return isOk;
        }

        /// <summary>
        /// An already Open connection gives true without any change. A null conn gets a new
        /// connection built from setup values and settings, and that connection is also stored in
        /// the shared myCon field. An existing connection is closed, disposed and reopened on an
        /// extended copy of its own connection string. Any exception is logged through
        /// Ref.CspLogs.LoggingErrorAsync and reported as false.
        /// </summary>
        private static bool ReConnection(ref MySqlConnection conn)
        {
            try
            {
                if (conn?.State == System.Data.ConnectionState.Open)
                {
                    return true;
                }

                if (conn == null)
                {
                    // Connect MySQL Server
                    string sServerIP, sPort, Connstring;

                    // The server address and port come from clientSetupRead, read with the keys
                    // shown.
                    sServerIP = clientSetupRead("0002", "02");    //접속 IP
                    sPort = clientSetupRead("0002", "106");       //DB 포트번호

                    // The session starts in the mysql schema, and later callers move away from it
                    // with ChangeDatabase. ALLOW USER VARIABLES=TRUE lets SQL text use @variables
                    // without the driver treating them as missing parameters.
                    Connstring = $"Server={sServerIP};Port={sPort};Database=mysql;Uid={My.MySettings.Default.DB_ID};Pwd={My.MySettings.Default.DB_PWD};ALLOW USER VARIABLES=TRUE;";

                    // new MySql Connection
                    myCon = new MySqlConnection(Connstring);
                    myCon.Open();

                    conn = myCon;
                }
                else
                {
                    conn.Close();      //9527오류 수정사항 - 참조하지 말 것!!
                    conn.Dispose();
                    // A later duplicate keyword overrides an earlier one in a connection string,
                    // so appending is enough to set the values. The password is added again
                    // because it is dropped from ConnectionString after Open unless Persist
                    // Security Info is set.
                    conn.ConnectionString = conn.ConnectionString + string.Format(";pwd={0};database=mysql", My.MySettings.Default.DB_PWD);
                    conn.Open();
                }

                return true;
            }
            // 그외 오류 처리
            catch (Exception ex)
            {
                Ref.CspLogs.LoggingErrorAsync(ex);
                return false;
            }
        }
        #endregion

        #region DP Function.
        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (single equal member)
        /// </summary>
        public static IEnumerable<T> DpQuery<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002")
        {
            // Unlike the base methods, every Dp* method calls ChangeDatabase even when conn is
            // already on dbName. Their default database is cs2002, not WSREC.DBDir.
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Dapper's Query buffers by default, so all rows are read before the sequence is
            // returned and the connection is free again.
            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.Query<T>(conn, sql, param));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (2 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQuery<TFirst, TSecond, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // splitOn names the column where the next mapped object starts. With "Id", a row with
            // columns A, Id, B maps A to TFirst and Id, B to TSecond, and map combines the two
            // into TReturn.
            return SlowQueryService.UploadSlowQuery(sql, 
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (3 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TThird, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Three types need two split points. splitOn may list one column name per boundary,
            // separated by commas, and a single name such as "Id" is searched for at each
            // boundary.
            return SlowQueryService.UploadSlowQuery(sql, 
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (4 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TFourth, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TThird, TFourth, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Has the same connection check, database switch and splitOn rules as the smaller
            // overloads, with four mapped types.
            return SlowQueryService.UploadSlowQuery(sql, 
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (5 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Has the same connection check, database switch and splitOn rules as the smaller
            // overloads, with five mapped types.
            return SlowQueryService.UploadSlowQuery(sql, 
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. 한번만 이루어질 쿼리(한행만 나오는 쿼리)
        /// </summary>
        public static T DpQueryFirst<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // No row gives default(T), which the callers test for; extra rows are ignored.
            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.QueryFirstOrDefault<T>(conn, sql, param));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. 한번만 이루어질 쿼리(한행만 나오는 쿼리)
        /// </summary>
        public static T DpQuerySingle<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Zero rows give default(T); Dapper still throws on more than one row.
            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.QuerySingleOrDefault<T>(conn, sql, param));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. DB에 직접적인 영향을 주는 쿼리(추가, 삭제, 갱신 등)
        /// </summary>
        public static int DpExecute(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            SlowQueryService.UploadSlowQuery(sql, () => DbEx.Execute(conn, sql, param));


            // The result comes from a second query on the same session, LAST_INSERT_ID, and not
            // from Execute's affected-row count. After an UPDATE or DELETE it returns whatever the
            // session's last insert produced. Convert.ToInt32 throws OverflowException when the id
            // is above Int32.MaxValue.
            return Convert.ToInt32(DbEx.ExecuteScalar(conn, "SELECT LAST_INSERT_ID()"));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. 한번만 이루어질 쿼리
        /// </summary>
        public static T DpExecuteScalar<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002")
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Returns the first column of the first row converted to T. Dapper turns a null or
            // DBNull value into default(T).
            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.ExecuteScalar<T>(conn, sql, param));
        }

        #region DpTimeout Function 추가
        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (single equal member)
        /// </summary>
        public static IEnumerable<T> DpQueryTimeout<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002", int timeout = 28800)
        {
            // Each *Timeout method matches its Dp counterpart, but also gives Dapper timeout as
            // the command timeout in seconds, with a default of 28800.
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.Query<T>(conn, sql, param, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (2 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQueryTimeout<TFirst, TSecond, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);
            
            return SlowQueryService.UploadSlowQuery(sql,
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (3 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQueryTimeout<TFirst, TSecond, TThird, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TThird, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            return SlowQueryService.UploadSlowQuery(sql,
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (4 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQueryTimeout<TFirst, TSecond, TThird, TFourth, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TThird, TFourth, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            return SlowQueryService.UploadSlowQuery(sql,
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행 (5 member)
        /// </summary>
        public static IEnumerable<TReturn> DpQueryTimeout<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(MySqlConnection conn, string sql, Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, object param = null, string dbName = "cs2002", string splitOn = "Id", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            return SlowQueryService.UploadSlowQuery(sql,
                () => DbEx.Query(conn, sql, map, param, splitOn: splitOn, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. 한번만 이루어질 쿼리(한행만 나오는 쿼리)
        /// </summary>
        public static T DpQueryFirstTimeout<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // Uses QueryFirst, not QueryFirstOrDefault, so zero rows throws an exception here.
            // DpQueryFirst returns default(T) in that case.
            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.QueryFirst<T>(conn, sql, param, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. 한번만 이루어질 쿼리(한행만 나오는 쿼리)
        /// </summary>
        public static T DpQuerySingleTimeout<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            // QuerySingle throws on zero rows as well as on more than one row, which is stricter
            // than DpQuerySingle.
            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.QuerySingle<T>(conn, sql, param, commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. DB에 직접적인 영향을 주는 쿼리(추가, 삭제, 갱신 등)
        /// </summary>
        public static int DpExecuteTimeout(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            SlowQueryService.UploadSlowQuery(sql, () => DbEx.Execute(conn, sql, param, commandTimeout: timeout));

            // The LAST_INSERT_ID lookup gets the same timeout as the statement, and the same Int32
            // overflow rule as DpExecute applies.
            return Convert.ToInt32(DbEx.ExecuteScalar(conn, "SELECT LAST_INSERT_ID()", commandTimeout: timeout));
        }

        /// <summary>
        /// Dapper SqlMapper를 이용한 효율적인 쿼리 실행. 한번만 이루어질 쿼리
        /// </summary>
        public static T DpExecuteScalarTimeout<T>(MySqlConnection conn, string sql, object param = null, string dbName = "cs2002", int timeout = 28800)
        {
            CheckConnectIsNormal(ref conn);

            conn.ChangeDatabase(dbName);

            return SlowQueryService.UploadSlowQuery(sql, () => DbEx.ExecuteScalar<T>(conn, sql, param, commandTimeout: timeout));
        }
        #endregion
        #endregion

        #region [ 공용-MariaDB 접속 유무 확인 ]

        /// <summary>
        /// MariaDB 서버가 접속이 가능한지 확인
        /// </summary>
        public static string ServerConnectMariaDB(ref MySqlConnection svCon)
        {
            // Returns "Y" on success and gives the opened connection to svCon. On failure it
            // returns a message for the user and leaves svCon unchanged. The connection string is
            // built from application settings and targets the certification database.
            string Connstring;                       //Connection String
            MySqlConnection myCon = new MySqlConnection();  //Create new MySQL Connection
            string functionReturnValue;
            try
            {
                //MariaDB Server 설정.

                Connstring = "SERVER=" + My.MySettings.Default.CLICKSERVER_IP + ";";
                Connstring += "PORT=" + My.MySettings.Default.CLICKSERVER_PORT + ";";
                Connstring += "UID=" + My.MySettings.Default.CLICKSERVER_UID + ";";
                Connstring += "PWD=" + My.MySettings.Default.ENC_PWD + ";";
                Connstring += "DATABASE=certification;";
                Connstring += "ALLOW USER VARIABLES=TRUE;";

                //Connection String 저장
                myCon.ConnectionString = Connstring;

                //접속테스트
                myCon.Open();

                // Clearing the pool does not close myCon. It stays open and is the connection
                // handed to svCon.
                MySqlConnection.ClearPool(myCon);     //9527오류 방지.
            }
            catch (Exception e)
            {
                // Every exception produces this same message, whether the cause is a bad setting
                // or an unreachable server.
                functionReturnValue = "서버데이터베이스와 연결하지 못했습니다.\r\n환경설정(Sever Setup 83~86번)이나 인터넷(네트워크)을 확인하세요.!!";
                return functionReturnValue;
            }

            // The myCon here is the local declared above, which hides the shared modCommon.myCon
            // field. Setting it to null only drops the local reference, and the field is left
            // untouched.
            svCon = myCon;
            myCon = null;

            functionReturnValue = "Y";

            return functionReturnValue;
        }
        #endregion

        #region [ DB쿼리 전용 Query XXX 함수들 ]

        /// <summary>
        /// Model을 활용하여 결과를 반환하는 쿼리
        /// </summary>
        public static List<TModel> MyQuery<TModel>(string query, string database) where TModel : class, new()
        {
            // Runs the query on the shared modCommon.myCon connection.
            return MyQuery<TModel>(modCommon.myCon, query, database);
        }

        /// <summary>
        /// Model을 활용하여 결과를 반환하는 쿼리
        /// </summary>
        public static List<TModel> MyQuery<TModel>(MySqlConnection con, string query, string database) where TModel : class, new()
        {
            // Reads rows through MyReader, which uses SequentialAccess, so columns must be read in
            // ascending order, and DataReaderEx.SetProperties has to respect that. Each row
            // becomes a new TModel, and no rows gives an empty list, never null.
            List<TModel> list = new List<TModel>();
            // Disposing the reader at the end of the using frees the connection for its next
            // command, because only one reader may be open on it.
            using (MySqlDataReader reader = MyReader(con, query, database))
            {
                while (reader.Read())
                {
                    TModel data = new TModel();
                    DataReaderEx.SetProperties(data, reader);
                    list.Add(data);
                }
            }
            return list;
        }

        /// <summary>
        /// Model을 활용하여 결과의 첫번째행을 반환하는 메서드
        /// </summary>
        public static TModel MyQueryOne<TModel>(string query, string database) where TModel : class, new()
        {
            return MyQueryOne<TModel>(modCommon.myCon, query, database);
        }

        /// <summary>
        /// Model을 활용하여 결과의 첫번째행을 반환하는 메서드
        /// </summary>
        public static TModel MyQueryOne<TModel>(MySqlConnection con, string query, string database) where TModel : class, new()
        {
            // Reads only the first row. When there are no rows it returns null, the default for a
            // class, and the using disposes the reader in both cases.
            using (MySqlDataReader reader = MyReader(con, query, database))
            {
                if (reader.Read())
                {
                    TModel data = new TModel();
                    DataReaderEx.SetProperties(data, reader);
                    return data;
                }
                else
                {
                    return default;
                }
            }
        }
        #endregion

        # region [ DB 쿼리 전용 함수들 ]

        // Mysql 쿼리
        public static MySqlDataReader MyReader(MySqlConnection tCon, string Sql, string Database = "")
        {
            // SequentialAccess streams each row's columns in order, so a column cannot be read
            // again once the reader has moved past it.
            return MyReaderBase(tCon, Sql, Database, CommandBehavior.SequentialAccess);
        }

        // Mysql 쿼리
        public static MySqlDataReader My_Reader(MySqlConnection tCon, string Sql, string Database = "")
        {
            // Default behavior buffers each row, so its columns may be read in any order and more
            // than once.
            return MyReaderBase(tCon, Sql, Database, CommandBehavior.Default);
        }

        // Mysql DataAdapter 쿼리
        public static DataTable My_SELECT(MySqlConnection tCon, string SQuery, string DBNm = "")
        {
            // Passes through to MySelectBase; an empty or blank DBNm means WSREC.DBDir.
            return MySelectBase(tCon, SQuery, DBNm);
        }

        /// <summary>
        /// srcTable defaults to "src", which is the name of the first table in the returned
        /// DataSet.
        /// </summary>
        public static DataSet My_SELECT_dS(MySqlConnection tCon, string SQuery, string DBNm = "", string srcTable = "src")
        {
            return MySelectBaseOfDataSet(tCon, SQuery, DBNm, srcTable);
        }
        #endregion
    }
}

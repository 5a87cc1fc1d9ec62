using cspRefInterface;
using cspRefInterface.Interfaces;
using Dapper;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// Dapper 어뎁터 클래스
    /// mySQl 의 connection을 생성하며 인터페이스 및 데이터 기반 sql문을 제공하여 별도의 mySQL 데이터 핸들링이 필요하지 않다.
    /// DB명은 connection 할 때 생성자를 통해 카피하는 형태로 제공한다
    /// 현재 프로그램에서 설정되는 인스턴스 : IDapperAccessor dp = DapperAccessor.Create(ConnectionType.HospServer, WSREC.DBDir)
    ///                            또는 : IDapperAccessor dp = new DapperAccessor(ConnectionType.HospServer, WSREC.DBDir)
    /// </summary>
    public class DapperAccessor : IDapperAccessor, IClickDapperAccessor
    {
        private readonly ConnectionType _settingType;
        /// <summary>
        /// Not readonly: SetDbName changes it for every later query on this instance.
        /// </summary>
        private string _dbName;

        /// <summary>
        /// 타입과 DB명을 인자 값으로 전달하여 생성자를 통해 Dapper 어뎁터 클래스를 초기화 한다
        /// </summary>
        /// <param name="settingType">Connection 타입</param>
        /// <param name="dbName">DB명</param>
        public static DapperAccessor Create(ConnectionType settingType, string dbName)
        {
            return new DapperAccessor(settingType, dbName);
        }

        /// <summary>
        /// Dapper 어뎁터 클래스를 초기화 한다
        /// </summary>
        public DapperAccessor()
            : this(ConnectionType.HospServer, "cs2002")
        {

        }

        /// <summary>
        /// Connection 타입을 인자 값으로 전달하여 생성자를 통해 Dapper 어뎁터 클래스를 초기화 한다
        /// </summary>
        public DapperAccessor(ConnectionType settingType)
            : this(settingType, "cs2002")
        {
            
        }

        /// <summary>
        /// Connection 타입과 DB명을 인자 값으로 전달하여 생성자를 통해 Dapper 어뎁터 클래스를 초기화 한다
        /// </summary>
        public DapperAccessor(ConnectionType settingType, string dbName)
        {
            _settingType = settingType;
            _dbName = dbName;
        }

        /// <summary>
        /// 사용자가 원하는 DB명을 변경 할 시 DB 명을 세팅한다.
        /// </summary>
        /// <param name="dbName">DB명</param>
        public void SetDbName(string dbName)
        {
            _dbName = dbName;
        }

        /// <summary>
        /// MySql 쿼리문 실행 및 Connection 유틸
        /// Connection 타입에 따른 Connection connection 생성 및 쿼리문 실행
        /// 사용 후 Connection connection 객체는 자동 Close
        /// </summary>
        /// <typeparam name="T">제네릭 타입</typeparam>
        /// <param name="action">실행 할 쿼리 (Action)</param>
        /// <returns>실행 된 쿼리 결과</returns>
        private T ExecuteQuery<T>(Func<IDbConnection, T> action)
        {
            // Opens a fresh connection per call and disposes it afterwards, so nothing like
            // LAST_INSERT_ID is kept between calls.
            using (MySqlConnection connection = MyConnection.CreateConnection(_settingType))
            {
                // Switching the database here applies _dbName no matter what default the
                // connection type carries.
                connection.ChangeDatabase(_dbName);
                // Results must be materialized inside action; Dapper's default Query buffers them,
                // so nothing is read after the connection closes.
                return action(connection);
            }
        }

        /// <summary>
        /// 제네릭 타입 T 리턴의 Query문 실행
        /// </summary>
        /// <typeparam name="T">제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <returns>결과 데이터</returns>
        public IEnumerable<T> DpQuery<T>(string sql, object param = null)
        {
            return ExecuteQuery(conn => conn.Query<T>(sql, param));
        }

        /// <summary>
        /// 제네릭 타입 TT1, T2, T3 리턴의 Query문 실행
        /// </summary>
        /// <typeparam name="TFirst">첫 번째 제네릭 타입</typeparam>
        /// <typeparam name="TSecond">두 번째 제네릭 타입</typeparam>
        /// <typeparam name="TReturn">리턴 할 제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <param name="map">출력</param>
        /// <param name="param">입력</param>
        /// <param name="splitOn">상위키</param>
        /// <returns>결과 데이터</returns>
        public IEnumerable<TReturn> DpQuery<TFirst, TSecond, TReturn>(string sql, Func<TFirst, TSecond, TReturn> map, object param = null, string splitOn = "Id")
        {
            // splitOn defaults to "Id"; the SQL must have a column by that name where each next
            // type starts, or the mapping fails.
            return ExecuteQuery(conn => conn.Query(sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// 제네릭 타입 T1, T2, T3 리턴의 Query문 실행
        /// </summary>
        /// <typeparam name="TFirst">첫 번째 제네릭 타입</typeparam>
        /// <typeparam name="TSecond">두 번째 제네릭 타입</typeparam>
        /// <typeparam name="TThird">세 번째 제네릭 타입</typeparam>
        /// <typeparam name="TReturn">리턴 할 제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <param name="map">출력</param>
        /// <param name="param">입력</param>
        /// <param name="splitOn">상위키</param>
        /// <returns>결과 데이터</returns>
        public IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TReturn>(string sql, Func<TFirst, TSecond, TThird, TReturn> map, object param = null, string splitOn = "Id")
        {
            return ExecuteQuery(conn => conn.Query(sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// 제네릭 타입 T1, T2, T3, T4 리턴의 Query문 실행
        /// </summary>
        /// <typeparam name="TFirst">첫 번째 제네릭 타입</typeparam>
        /// <typeparam name="TSecond">두 번째 제네릭 타입</typeparam>
        /// <typeparam name="TThird">세 번째 제네릭 타입</typeparam>
        /// <typeparam name="TFourth">네 번째 제네릭 타입</typeparam>
        /// <typeparam name="TReturn">리턴 할 제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <param name="map">출력</param>
        /// <param name="param">입력</param>
        /// <param name="splitOn">상위키</param>
        /// <returns>결과 데이터</returns>
        public IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TFourth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, TReturn> map, object param = null, string splitOn = "Id")
        {
            return ExecuteQuery(conn => conn.Query(sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// 제네릭 타입 T1, T2, T3, T4, T5 리턴의 Query문 실행
        /// </summary>
        /// <typeparam name="TFirst">첫 번째 제네릭 타입</typeparam>
        /// <typeparam name="TSecond">두 번째 제네릭 타입</typeparam>
        /// <typeparam name="TThird">세 번째 제네릭 타입</typeparam>
        /// <typeparam name="TFourth">네 번째 제네릭 타입</typeparam>
        /// <typeparam name="TFifth">다섯 번째 제네릭 타입</typeparam>
        /// <typeparam name="TReturn">리턴 할 제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <param name="map">출력</param>
        /// <param name="param">입력</param>
        /// <param name="splitOn">상위키</param>
        /// <returns>결과 데이터</returns>
        public IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, object param = null, string splitOn = "Id")
        {
            return ExecuteQuery(conn => conn.Query(sql, map, param, splitOn: splitOn));
        }

        /// <summary>
        /// 리턴이 있는 단일 row에 대한 쿼리문 실행
        /// </summary>
        /// <typeparam name="T">제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <returns>결과 데이터</returns>
        public T DpQueryFirst<T>(string sql, object param = null)
        {
            // Returns default(T) when no rows come back; extra rows are ignored.
            return ExecuteQuery(conn => conn.QueryFirstOrDefault<T>(sql, param));
        }

        /// <summary>
        /// 리턴이 있는 단일 row에 대한 쿼리문 실행
        /// </summary>
        /// <typeparam name="T">제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <returns>결과 데이터</returns>
        public T DpQuerySingle<T>(string sql, object param = null)
        {
            // Returns default(T) on zero rows; Dapper throws if more than one row comes back.
            return ExecuteQuery(conn => conn.QuerySingleOrDefault<T>(sql, param));
        }

        /// <summary>
        /// 리턴이 없는 단일 row에 대한 쿼리문 실행
        /// </summary>
        /// <param name="sql">쿼리문</param>
        /// <returns>실행 후 마지막으로 생성된 AUTO_INCREMENT 값 (LAST_INSERT_ID)</returns>
        public int DpExecute(string sql, object param = null)
        {
            // Returns the last AUTO_INCREMENT id, not the affected-row count. Without an insert it
            // gives 0 or an earlier id on this connection.
            return Conversions.ToInteger(ExecuteQuery(conn =>
            {
                conn.Execute(sql, param);
                // Must run on the same connection as the Execute, since LAST_INSERT_ID is per
                // connection.
                return conn.ExecuteScalar("SELECT LAST_INSERT_ID()");
            }));
        }

        /// <summary>
        /// 리턴이 있는 단일 row에 대한 쿼리문 실행
        /// </summary>
        /// <typeparam name="T">제네릭 타입</typeparam>
        /// <param name="sql">쿼리문</param>
        /// <returns>Connection 의 첫번째 행의 첫번째 열 selected 데이터</returns>
        public T DpExecuteScalar<T>(string sql, object param = null)
        {
            return ExecuteQuery(conn => conn.ExecuteScalar<T>(sql, param));
        }
    }
}

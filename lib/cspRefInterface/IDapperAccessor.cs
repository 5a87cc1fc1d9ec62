// cspRefInterface: query access on one database through Dapper.
using System;
using System.Collections.Generic;

namespace cspRefInterface
{
    public interface IDapperAccessor
    {
        void SetDbName(string dbName);
        IEnumerable<T> DpQuery<T>(string sql, object param = null);
        /// <summary>
        /// Multi-mapping overloads for up to five types: each row is cut into parts at the columns
        /// named in splitOn, comma-separated when there are more than two types, and map builds one
        /// TReturn from the parts.
        /// </summary>
        IEnumerable<TReturn> DpQuery<TFirst, TSecond, TReturn>(string sql, Func<TFirst, TSecond, TReturn> map, object param = null, string splitOn = "Id");
        IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TReturn>(string sql, Func<TFirst, TSecond, TThird, TReturn> map, object param = null, string splitOn = "Id");
        IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TFourth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, TReturn> map, object param = null, string splitOn = "Id");
        IEnumerable<TReturn> DpQuery<TFirst, TSecond, TThird, TFourth, TFifth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, TFifth, TReturn> map, object param = null, string splitOn = "Id");
        T DpQueryFirst<T>(string sql, object param = null);
        T DpQuerySingle<T>(string sql, object param = null);
        /// <summary>
        /// Returns the number of rows the statement affected.
        /// </summary>
        int DpExecute(string sql, object param = null);
        /// <summary>
        /// Returns the first column of the first row, converted to T.
        /// </summary>
        T DpExecuteScalar<T>(string sql, object param = null);
    }

    /// <summary>The same access as handed to the vendor's own modules.</summary>
    public interface IClickDapperAccessor : IDapperAccessor
    {
    }
}

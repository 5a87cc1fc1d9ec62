/*
 * Runs a callback inside a database transaction on the given connection, opening a new one only
 * when no outer call on that connection is marked active. Activity is tracked in a static map
 * keyed by the connection's hash code. The entry is set to true right after BeginTransaction and
 * reset to false in a finally block after commit or rollback. A call that finds the flag true
 * hands the work to SavepointExecutor instead of starting another transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class SavepointHelper
    {
        /// <summary>
        /// Per-instance lock: it serializes calls on the same helper, while the state map below is
        /// shared by every instance.
        /// </summary>
        private readonly object _lockObject;
        private static readonly ConcurrentDictionary<int, bool> _connectionTransactionState = new ConcurrentDictionary<int, bool>();

        public SavepointHelper()
        {
            _lockObject = new object();
        }

        public T ExecuteWithTransaction<T>(IDbConnection con, Func<T> func)
        {
            // A C# lock is reentrant on the same thread, so a callback that calls back into this
            // helper proceeds. The nested call finds its connection marked true and takes the
            // SavepointExecutor branch.
            lock (_lockObject)
            {
                int connectionId = con.GetHashCode();

                bool isInTransaction = false;
                if (_connectionTransactionState.TryGetValue(connectionId, out isInTransaction) && isInTransaction)
                {
                    return new SavepointExecutor().Execute(con, func);
                }
                else
                {
                    using (var transaction = con.BeginTransaction())
                    {
                        // The flag is set only after BeginTransaction succeeds, so a failure to
                        // begin leaves it as it was.
                        _connectionTransactionState.AddOrUpdate(connectionId, true, (key, oldValue) => true);

                        try
                        {
                            var result = func();
                            transaction.Commit();
                            return result;
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            // throw; rethrows the original exception with its stack trace after
                            // the rollback, and the finally block still clears the flag.
                            throw;
                        }
                        finally
                        {
                            _connectionTransactionState.AddOrUpdate(connectionId, false, (key, oldValue) => false);
                        }
                    }
                }
            }
        }

        public void ExecuteWithTransaction(IDbConnection con, Action callback)
        {
            lock (_lockObject)
            {
                int connectionId = con.GetHashCode();

                bool isInTransaction = false;
                if (_connectionTransactionState.TryGetValue(connectionId, out isInTransaction) && isInTransaction)
                {
                    string savepointName = Guid.NewGuid().ToString();
                    // 부모 트랜잭션이 있는 경우 내부 실행
                    new SavepointExecutor().Execute(con, callback);
                }
                else
                {
                    // 트랜잭션이 시작되지 않았을 경우
                    // 트랜잭션 시작 및 콜백 실행
                    using (var transaction = con.BeginTransaction())
                    {
                        _connectionTransactionState.AddOrUpdate(connectionId, true, (key, oldValue) => true);
                        try
                        {
                            callback();
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            throw;
                        }
                        finally
                        {
                            _connectionTransactionState.AddOrUpdate(connectionId, false, (key, oldValue) => false);
                        }
                    }
                }
            }
        }
    }
}

// The program's logging library (cspLogs.dll): every query of modCommon's DB helpers runs through
// SlowQueryService, which writes the ones over its threshold to the SlowQuery log file; CspLogs
// writes errors to the Error log file (both through modCommon.ErrLog, under Log\yyyy\yyyyMMdd).
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using cspRefInterface;
using cspRefInterface.Interfaces;
using lanviNix;

namespace cspLogs
{
    public class SlowQueryService : ISlowQueryService
    {
        /// <summary>A query that takes longer than this is logged.</summary>
        public static TimeSpan Threshold = TimeSpan.FromSeconds(3);

        public T UploadSlowQuery<T>(string sql, Func<T> query)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                return query();
            }
            finally
            {
                if (watch.Elapsed > Threshold)
                    modCommon.ErrLog("SlowQuery", $"{watch.Elapsed.TotalSeconds:0.000}s", (sql ?? "").Replace("\r", " ").Replace("\n", " "), false);
            }
        }

        public void UploadSlowQuery(string sql, Action query) => UploadSlowQuery(sql, () => { query(); return 0; });
    }

    public class CspLogs : ICspLogs
    {
        public Task LoggingErrorAsync(Exception ex) =>
            Task.Run(() => modCommon.ErrLog("Error", ex.GetType().Name, ex.ToString().Replace("\r", " ").Replace("\n", " "), false));
    }
}

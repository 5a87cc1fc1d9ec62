// ConvenientLib: the maker's general helper library. Conversion, logging and colour lookup contracts.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using ConvenientLib.Common.Sqls;

namespace ConvenientLib.Common.Utils
{
    public static class ConvertExtensions
    {
        /// <summary>The value converted to T (numbers invariant, dates as yyyy-MM-dd HH:mm:ss); null or DBNull gives default(T).</summary>
        public static T To<T>(this object value) => (T)ValueConvert.Change(value, typeof(T));
    }

    /// <summary>Appends lines to Logs\yyyyMMdd.log in the program folder; logging never throws.</summary>
    public static class LogUtils
    {
        private static readonly object Sync = new object();

        public static void Save(string message)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                Directory.CreateDirectory(dir);
                lock (Sync)
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}{Environment.NewLine}", Encoding.UTF8);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>Looks up a code's colour; Color.Empty when there is none.</summary>
    public interface IColorSelector
    {
        Color this[string code, string id] { get; }
        Color this[string table, string code, string id] { get; }
        Color this[string table, string code, string id, int colorIdx] { get; }
    }
}

using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    internal static class SqlText
    {
        /// <summary>
        /// Null becomes an empty string, so a quoted literal built from it compares against ''
        /// rather than NULL.
        /// </summary>
        public static string Escape(object value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(Convert.ToString(value));
        }
    }
}

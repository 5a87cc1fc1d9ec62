/*
 * Escapes values before they are placed inside quoted literals in the SQL built by the
 * repositories; null becomes an empty string.
 */
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    internal static class SqlText
    {
        /// <summary>
        /// Non-string values are converted with Convert.ToString before escaping.
        /// </summary>
        public static string Escape(object value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(Convert.ToString(value));
        }
        public static string Escape(string value)
        {
            return value == null ? "" : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }
    }
}

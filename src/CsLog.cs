/*
 * Copies matching rows of a table into its log table with INSERT ... SELECT and stamps each copy
 * with a log kind, the user and the machine name; some variants also add a timestamp or free text.
 * The column list from modCommon.GetFieldStr_FromTable is used both as the target columns and the
 * selected columns, so the log table must hold the source table's columns after its own log
 * columns. Every query runs on the shared modCommon.myCon through My_EXECUTE. whereQuery is
 * appended verbatim after WHERE 1=1, so it must be empty or begin with AND.
 */
namespace lanviNix
{
    using lanviNix.EnumList;
    using lanviNix.My;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using MySql.Data.MySqlClient;
    using System;
    using System.Runtime.CompilerServices;

    public class CsLog
    {
        /// <summary>
        /// The log table is tableName plus log, unqualified. The field list is read from the
        /// WSREC.DBDir schema, not from the database argument, and frontFieldName prefixes the
        /// three log columns.
        /// </summary>
        public static void Save(string database, string tableName, string frontFieldName, string logGubun, string id, string whereQuery)
        {
            string fieldStr_FromTable = modCommon.GetFieldStr_FromTable(modCommon.WSREC.DBDir, tableName);
            string strQuery = string.Format("\r\nINSERT INTO {0}log(\r\n    {1}_loggubun, {2}_loguser, {3}_logcomputer, {4}\r\n) \r\nSELECT \r\n'{5}', '{6}', '{7}', {8}\r\nFROM {9}\r\nWHERE 1=1 \r\n{10}  ", new object[] { tableName, frontFieldName, frontFieldName, frontFieldName, fieldStr_FromTable, modCommon.SqlStr(logGubun, 0), modCommon.SqlStr(id, 0), modCommon.SqlStr(MyProject.Computer.Name, 0), fieldStr_FromTable, tableName, whereQuery });
            modCommon.My_EXECUTE(modCommon.myCon, strQuery, database);
        }

        /// <summary>
        /// For example, frontFieldName pt and auto 42 log the rows matching AND pt_auto = 42.
        /// </summary>
        public static void SaveFromAuto(string database, string tableName, string frontFieldName, string logGubun, string id, long auto)
        {
            Save(database, tableName, frontFieldName, logGubun, id, string.Format("AND {0}_auto = {1}", frontFieldName, auto));
        }

        /// <summary>
        /// Like the first Save, but it reads the field list from the database argument and adds a
        /// _logdatetime column filled by the server as a 14-digit yyyymmddhhmmss string.
        /// </summary>
        public static void SaveJ(string database, string tableName, string frontFieldName, string logGubun, string id, string whereQuery)
        {
            string fieldStr_FromTable = modCommon.GetFieldStr_FromTable(database, tableName);
            string strQuery = string.Format("\r\nINSERT INTO {0}log(\r\n   {1}_logdatetime, {2}_loggubun, {3}_loguser, {4}_logcomputer, {5}\r\n) \r\nSELECT \r\nDATE_FORMAT(now(),'%Y%m%d%H%i%s'), '{6}', '{7}', '{8}', {9}\r\nFROM {10}\r\nWHERE 1=1 \r\n{11}  ", new object[] { tableName, frontFieldName, frontFieldName, frontFieldName, frontFieldName, fieldStr_FromTable, modCommon.SqlStr(logGubun, 0), modCommon.SqlStr(id, 0), modCommon.SqlStr(MyProject.Computer.Name, 0), fieldStr_FromTable, tableName, whereQuery });
            modCommon.My_EXECUTE(modCommon.myCon, strQuery, database);
        }

        public static long Save(string database, string tableName, SaveLogKind kind, string userId, string whereQuery)
        {
            return Save(database, tableName, kind, userId, whereQuery, "");
        }

        /// <summary>
        /// The column prefix is the text before the first underscore of the field list, so "pt_id,
        /// pt_name" gives pt. The target is qualified as database plus log and table plus log, for
        /// example cs2002log.patientlog, and the number of rows copied is returned.
        /// </summary>
        public static long Save(string database, string tableName, SaveLogKind kind, string userId, string whereQuery, string logText)
        {
            string logKind = EnumList.SaveLog.ConvertToString(kind);
            string fieldStr_FromTable = modCommon.GetFieldStr_FromTable(database, tableName);
            string prefix = Strings.Split(fieldStr_FromTable, "_", -1, CompareMethod.Binary)[0];
            string name = database + "log";
            string tblName = tableName + "log";
            // When logText is empty, both the _logtext column and its value are left out, so the
            // log table needs that column only when text is given.
            string strQuery = string.Format("\r\nINSERT INTO {0}.{1}(\r\n  {2}_loggubun, {3}_loguser, {4}_logcomputer, {5}\r\n  {6} \r\n) \r\nSELECT \r\n  '{7}', '{8}', '{9}', {10}\r\n  {11} \r\nFROM {12} \r\nWHERE 1=1 {13}", new object[] { name, tblName, prefix, prefix, prefix, (Operators.CompareString(logText, "", false) == 0) ? "" : string.Format("{0}_logtext, ", prefix), fieldStr_FromTable, logKind, modCommon.SqlStr(userId, 0), modCommon.SqlStr(MyProject.Computer.Name, 0), (Operators.CompareString(logText, "", false) == 0) ? "" : string.Format("'{0}', ", modCommon.SqlStr(logText, 0)), fieldStr_FromTable, tableName, whereQuery });
            long count = 0L;
            modCommon.My_EXECUTE(modCommon.myCon, strQuery, database, ref count);
            // The checked cast throws OverflowException if the affected-row count exceeds
            // Int32.MaxValue.
            return checked((int) count);
        }
    }
}

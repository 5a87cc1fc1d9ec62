using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Dapper;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using cspVarSetup;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// DoEvents(EndLoopCount) 호출 횟수 (공용 카운터)
        /// </summary>
        public static int doEventsCount;

        /// <summary>
        /// Safe index: the element at index, or default(T) when the list is null or index is out of
        /// range. For example get(Split("a", ","), 1) gives null instead of throwing.
        /// </summary>
        public static T get<T>(IList<T> list, int index)
        {
            if (list == null || index < 0 || index >= list.Count)
                return default(T);
            return list[index];
        }

        /// <summary>
        /// value limited to min..max.
        /// </summary>
        public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }

        /// <summary>
        /// 진찰구분(jinchal) 사용 사업장: the site keeps visits apart by doctor when kSetup10 is "M" or
        /// kSetup28 is "Y" (the same test CsChk and clsJinryo make), so lookups add the jinchal filter.
        /// </summary>
        public static bool UseJinchal(string saup)
        {
            var kwa = WKSREC[(int)Math.Round(Conversion.Val(saup))];
            return Strings.UCase(Strings.Trim(kwa.kSetup10)) == "M" || Strings.UCase(Strings.Trim(kwa.kSetup28)) == "Y";
        }

        /// <summary>
        /// 수진DB 이름: MisDir (한방 사업장, kSetup11 "Y") or JinryoDir, followed by the site code.
        /// </summary>
        public static string GetJinDBNameBySaup(string saup)
        {
            bool hanbang = Strings.UCase(WKSREC[(int)Math.Round(Conversion.Val(saup))].kSetup11) == "Y";
            return (hanbang ? WSREC.MisDir : WSREC.JinryoDir) + saup;
        }

        /// <summary>
        /// The digits of the text only ("010-1234-5678" gives "01012345678"); null gives "".
        /// </summary>
        public static string GetOnlyNumber(string value)
        {
            var sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c >= '0' && c <= '9')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A value as trimmed text; null and DBNull give "".
        /// </summary>
        public static string FormatTrim(object value)
        {
            return Strings.Trim(value == null || value is DBNull ? "" : Convert.ToString(value));
        }

        /// <summary>
        /// GZip-compressed copy of the bytes (null stays null). DecompressByte_FromByte reverses it.
        /// </summary>
        public static byte[] CompressByte(byte[] buffer)
        {
            if (buffer == null)
                return null;
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    gz.Write(buffer, 0, buffer.Length);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// GZip-compressed contents of a file; null when the path is empty or the file is missing.
        /// </summary>
        public static byte[] CompressByte(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return null;
            return CompressByte(File.ReadAllBytes(fileName));
        }

        public static byte[] DecompressByte_FromByte(byte[] buffer)
        {
            if (buffer == null)
                return null;
            using (var gz = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress))
            using (var ms = new MemoryStream())
            {
                gz.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the decompressed bytes to fileName, replacing it.
        /// </summary>
        public static void DecompressFile_FromByte(byte[] buffer, string fileName)
        {
            File.WriteAllBytes(fileName, DecompressByte_FromByte(buffer) ?? new byte[0]);
        }
    
        /// <summary>
        /// Creates each listed table that is missing, in its database, with the columns of the
        /// schema's table whose name is the longest prefix of it (sn2025 from sn, jr202612 from jr).
        /// A chart form's table made from "emrform" (emr.emrf<code>) comes with its log table
        /// emrlog.emrflog<code>, where EMRF_Data.SaveLog writes.
        /// </summary>
        public static void TableCreate(MySqlConnection tCon, List<clsVarSetup.CreateTableRecord> ctList)
        {
            ctList = ctList.SelectMany(c => c.DataDir == "emrform" && (c.TbName ?? "").StartsWith("emrf", StringComparison.OrdinalIgnoreCase)
                ? new[] { c, new clsVarSetup.CreateTableRecord("emrlog", "emrflog" + c.TbName.Substring(4), c.DataDir) } : new[] { c }).ToList();
            const string templateSql = @"SELECT table_schema AS sch, table_name AS tbl FROM information_schema.tables
WHERE table_type = 'BASE TABLE' AND table_schema NOT IN ('mysql', 'information_schema', 'performance_schema', 'sys') AND @tb LIKE CONCAT(REPLACE(table_name, '_', '\_'), '%')
AND NOT (table_schema = @db AND table_name = @tb)
ORDER BY table_name = @tb DESC, table_schema = @db DESC, LENGTH(table_name) DESC LIMIT 1";
            foreach (var ctr in ctList)
            {
                if (string.IsNullOrEmpty(ctr.TbName) || string.IsNullOrEmpty(ctr.DBName)) continue;
                var template = tCon.QueryFirstOrDefault(templateSql, new { db = ctr.DBName, tb = ctr.TbName });
                if (template == null) continue;
                tCon.Execute($"CREATE DATABASE IF NOT EXISTS `{ctr.DBName}`");
                tCon.Execute($"CREATE TABLE IF NOT EXISTS `{ctr.DBName}`.`{ctr.TbName}` LIKE `{template.sch}`.`{template.tbl}`");
            }
        }
}
}

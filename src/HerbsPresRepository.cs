/*
 * Reads the herbspress table without writing to it: category and disease lists, per-code lookups
 * of disease, name and danga valid on a given date, and whole rows by code. Each method builds its
 * SQL text with Esc on every caller-supplied value, opens a reader with modCommon.MyReader on the
 * shared modCommon.myCon and modCommon.WSREC.DBDir, and copies rows out before the using block
 * disposes the reader. When nothing matches, the single-value lookups return a default rather than
 * throwing.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class HerbsPresRepository
    {
        const string table = "herbspress";

        public HerbsPresRepository()
        {
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and MySqlHelper.EscapeString escapes
        /// quotes and similar characters, so the result can sit inside a single-quoted SQL literal.
        /// </summary>
        private static string Esc(object value) => MySqlHelper.EscapeString(Convert.ToString(value));

        /// <summary>
        /// 카테고리 리스트 조회 (중복없이)
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCategories()
        {
            // GROUP BY gives each category once, and ORDER BY sorts the result.
            string strSql = $@"
SELECT hp_category FROM {table} 
GROUP BY hp_category
ORDER BY hp_category";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                List<string> list = new List<string>();
                while (rs.Read())
                {
                    var category = rs["hp_category"].ToString();
                    list.Add(category);
                }

                return list;
            }
        }

        public static string GetDisease(string code, string ymd)
        {
            // A row matches only when ymd lies between hp_symd and hp_eymd inclusive. The values
            // are compared as quoted literals.
            string strSql = $@"
SELECT hp_disease FROM herbspress
WHERE hp_code = '{Esc(code)}' 
AND hp_symd <= '{Esc(ymd)}' 
AND hp_eymd >= '{Esc(ymd)}'";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                // Only the first matching row is read. With no match the result is an empty
                // string.
                string diseaseName = rs.Read() ? rs["hp_disease"].ToString() : "";
                return diseaseName;
            }
        }

        /// <summary>
        /// 구분 조회, 중복없이
        /// </summary>
        /// <param name="category">카테고리</param>
        /// <returns></returns>
        public static List<string> GetDiseases(string category)
        {
            // WHERE 1=1 lets the optional category condition be appended with a plain AND.
            string strSql = $@"
SELECT hp_disease FROM {table} 
WHERE 1=1 ";
            // An empty category lists diseases of every category. A null category is not empty,
            // and Esc turns it into '', so it filters on hp_category = ''.
            if (category != "")
                strSql += $@"
AND hp_category = '{Esc(category)}' ";

            strSql += @"
GROUP BY hp_disease
ORDER BY hp_disease";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                List<string> list = new List<string>();
                while (rs.Read())
                {
                    var disease = rs["hp_disease"].ToString();
                    list.Add(disease);
                }

                return list;
            }
        }

        public static string GetName(string Code, string ymd)
        {
            string strSql = $@"
SELECT hp_name FROM {table}
WHERE hp_code = '{Esc(Code)}'
AND hp_symd <= '{Esc(ymd)}'
AND hp_eymd >= '{Esc(ymd)}' ";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? rs["hp_name"].ToString() : "0";
        }

        public static double GetDanga(string Code, string Ymd)
        {
            string strSql = $@"
SELECT hp_danga FROM {table}
WHERE hp_code = '{Esc(Code)}'
AND hp_symd <= '{Esc(Ymd)}'
AND hp_eymd >= '{Esc(Ymd)}' ";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? Convert.ToDouble(rs["hp_danga"]) : 0;
        }

        public static Lookup<string, HerbsPresModel> GetLookupByCodes(IEnumerable<string> codes)
        {
            // With codes ["A1","B2"] the filter becomes IN ('A1','B2'). An empty sequence becomes
            // IN (''). No date filter is applied, so one code can yield several rows.
            string strSql = $@"
SELECT hp_code, hp_name, hp_category, hp_disease FROM {table}
WHERE hp_code IN ('{string.Join("','", codes.Select(Esc))}') ";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                List<HerbsPresModel> list = new List<HerbsPresModel>();
                while (rs.Read())
                {
                    list.Add(new HerbsPresModel(rs));
                }

                // Rows are grouped by Code. Indexing the lookup with a code that has no rows gives
                // an empty sequence.
                return (Lookup<string, HerbsPresModel>)list.ToLookup(x => x.Code);
            }
        }

        public static HerbsPresModel GetModel(string code)
        {
            string strSql = $@"
SELECT * FROM {table}
WHERE hp_code = '{Esc(code)}'";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? new HerbsPresModel(rs) : null;
        }
    }
}

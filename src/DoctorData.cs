/*
 * Looks up doctor records in the doctor table, mostly for one department code (jinchal) that is
 * active on a yyyyMMdd date. A doctor counts as active when doctor_ymd is on or before that date
 * and doctor_jungji is empty or on or after it; both SQL and in-memory lookups compare these as
 * strings. The static methods query the database on every call, either through GetList and
 * DoctorModel or directly through MyReader. The nested Find class keeps two caches instead: an
 * instance DataTable loaded once, with a per-key dictionary, and a static DocList shared by every
 * caller until Clear or SetList resets it.
 */
using ConvenientLib.Common.Extensions;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using static lanviNix.modCommon;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class DoctorData
    {
        public DoctorData()
        {
        }

        /// <summary>
        /// Every value placed inside quoted SQL literals here passes through this method. A null
        /// becomes an empty string, so a null ymd or code produces ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary>
        /// DoctorData.GetModel()
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static DoctorModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            // Returns the first row GetList yields, or a default DoctorModel when no row matches.
            var allList = GetList(fromQuery, whereQuery);
            if (allList.Count > 0)
            {
                return allList[0];
            }
            else
            {
                return new DoctorModel();
            }
        }

        /// <summary>
        /// doctor에서 조건에 맞는 리스트를 가져온다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<DoctorModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<DoctorModel>();

            // Works the same way as DdData.GetList but always reads from doctor. whereQuery must
            // supply its own leading AND, for example the text from GetWhereSql_InDoctor.
            string sql = $@"
    SELECT {fromQuery} FROM doctor
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sql += whereQuery;
            }
            var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new DoctorModel(row));
                }
            }

            dt.Dispose();

            return list;
        }

        /// <summary>
        /// sql - doctor_ymd, doctor_jungji, doctor_code
        /// </summary>
        /// <param name="ymd"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetWhereSql_InDoctor(string ymd, string code = null)
        {
            // Gives the active-on-date rule as AND clauses. The string comparison works only when
            // ymd and the stored dates share one fixed-width format such as yyyyMMdd. With a null
            // or empty code, the result matches every department active on that date.
            string sql = $@"
AND doctor_ymd <= '{EscapeSql(ymd)}'
AND (doctor_jungji = '' OR doctor_jungji >= '" + EscapeSql(ymd) + "' )";

            if (!string.IsNullOrEmpty(code))
            {
                sql += $@"
AND doctor_code = '{EscapeSql(code)}' ";
            }

            return sql;
        }

        /// <summary>
        /// doctor에서 해당 날짜와 진료과에 해당하는 의사의 declareSaup을 가져온다.
        /// </summary>
        /// <param name="jinchal"></param>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static string GetSaup(string jinchal, string ymd = null)
        {
            // Defaults to today, formatted the same way the stored dates are compared.
            if (string.IsNullOrEmpty(ymd))
            {
                ymd = String.Format("{0:yyyyMMdd}", DateAndTime.Now);
            }

            // The lookup is run once to test and once more to return. A missing doctor, a NULL
            // doctor_saup and a blank doctor_saup all fall back to "01".
            if (string.IsNullOrWhiteSpace(GetModel("doctor_saup", GetWhereSql_InDoctor(ymd, jinchal)).saup))
            {
                return "01";
            }
            else
            {
                return GetModel("doctor_saup", GetWhereSql_InDoctor(ymd, jinchal)).saup;
            }
        }

        /// <summary>
        /// 사업자코드 전부를 가져온다.
        /// </summary>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static List<string> GetSaups(string ymd = null)
        {
            // Lists every distinct business code in the table, sorted, with no date filter
            // applied. Each value is converted with Conversions.ToString as it is read.
            string sql = "SELECT DISTINCT doctor_saup FROM doctor ORDER BY doctor_saup";

            using (var reader = MyReader(myCon, sql, modCommon.WSREC.DBDir))
            {
                List<string> saups = new List<string>();
                while (reader.Read())
                {
                    saups.Add(Conversions.ToString(reader["doctor_saup"]));
                }
                return saups;
            }
        }

        /// <summary>
        /// 사업자코드 전부를 조건에 맞게 가져온다. 한방의사 여부에 따라 조정
        /// </summary>
        /// <param name="hanbang"></param>
        /// <returns></returns>
        public static List<string> GetSaupsByHanbang(string hanbang)
        {
            string sql = $@"
SELECT DISTINCT doctor_saup FROM doctor 
WHERE 1=1 ";
            // hanbang is a string converted with VB rules, so "True" or "False" is accepted and an
            // unconvertible value throws. The kwamok test is a string comparison: "85" >= "80"
            // passes, "79" does not.
            if (Conversions.ToBoolean(hanbang))
            {
                sql += $@"
AND doctor_kwamok >= '80' ";
            }
            else
            {
                sql += $@"
AND doctor_kwamok < '80' ";
            }

            sql += $@" 
ORDER BY doctor_saup";

            using (var reader = MyReader(myCon, sql, modCommon.WSREC.DBDir))
            {
                List<string> saups = new List<string>();
                while (reader.Read())
                {
                    saups.Add(Conversions.ToString(reader["doctor_saup"]));
                }
                return saups;
            }
        }

        /// <summary>
        /// Reads doctor_sign from the first active row for the department and converts the bytes
        /// with the ToBitmap extension. Returns null when no row matches or the column is NULL.
        /// </summary>
        public static Image GetSignImage(string jinchal, string ymd)
        {
            string sql = $@"
SELECT doctor_sign FROM doctor
WHERE 1=1 {GetWhereSql_InDoctor(ymd, jinchal)} ";

            using (var reader = MyReader(myCon, sql, modCommon.WSREC.DBDir))
            {
                if (reader.Read() && reader["doctor_sign"] != DBNull.Value)
                {
                    return ((byte[])reader["doctor_sign"]).ToBitmap();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// ymd를 기준으로 진료과의 한방여부를 가져온다.
        /// </summary>
        /// <param name="jinchal"></param>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static bool GetHanbang(string jinchal, string ymd = null)
        {
            if (string.IsNullOrEmpty(ymd))
            {
                ymd = String.Format("{0:yyyyMMdd}", DateAndTime.Now);
            }
            // Kwamok "80" and above is oriental medicine, as in GetSaupsByHanbang.
            // When no doctor matches, kwamok is null, which compares below "80", so the result is
            // false.
            return string.CompareOrdinal(GetModel("doctor_kwamok", GetWhereSql_InDoctor(ymd, jinchal)).kwamok, "80") >= 0;
        }

        /// <summary>
        /// 해당 날짜 기준의 jinchal 해당 진료과의 의사가 정신과의사면 true, 아니면 false
        /// </summary>
        /// <param name="jinchal"></param>
        /// <param name="ymd"></param>
        /// <returns></returns>
        public static bool IsPsyDoctor(string jinchal, string ymd)
        {
            // Unlike GetHanbang, this method does not default ymd. A null date escapes to '',
            // which no stored start date precedes. Only an exact kwamok of "03" counts.
            string sql = $@"
SELECT 1 FROM doctor
WHERE doctor_ymd <= '{EscapeSql(ymd)}'
AND (doctor_jungji = '' OR doctor_jungji >= '{EscapeSql(ymd)}')
AND doctor_code = '{EscapeSql(jinchal)}'
AND doctor_kwamok = '03'";

            using (var reader = MyReader(myCon, sql, modCommon.WSREC.DBDir))
            {
                return reader.Read(); // row가 있으면 true;
            }
        }

        /// <summary>
        /// Inherits from DataFindBase and uses its fromQuery, dT, dataDict and DataExists to hold
        /// one instance's loaded doctor table and lookup cache.
        /// </summary>
        public class Find : DataFindBase
        {
            public Find() : base()
            {
            }

            public Find(DoctorFindType setQueryType)
            {
                var addNm = "";
                // Any other DoctorFindType value adds no columns, leaving only the four columns
                // the date filter in GetDoctorModel needs.
                switch (setQueryType)
                {
                    
                    case DoctorFindType.Name:
                        addNm = ", doctor_name";
                        break;
                    case DoctorFindType.Myung:
                        addNm = ", doctor_myung";
                        break;
                    case DoctorFindType.NameAndMyung:
                        addNm = ", doctor_name, doctor_myung";
                        break;
                }

                SetFromQuery("doctor_code, doctor_ymd, doctor_jungji, doctor_kwamok"+addNm);
                SetData();
            }

            public void SetData()
            {
                if (!DataExists)
                {
                    string sql = $@"SELECT {fromQuery} FROM doctor";
                    var tb = My_SELECT(myCon, sql, WSREC.DBDir);
                    // Loads the whole doctor table once per instance, while DataExists is false.
                    // The (doctor_code, doctor_ymd) key requires those pairs to be unique; a
                    // duplicate pair makes the assignment throw.
                    tb.PrimaryKey = new DataColumn[]
                    {
                        tb.Columns["doctor_code"],
                        tb.Columns["doctor_ymd"]
                    };
                    DataSetTablesAdd(tb);
                }
            }

            public DoctorModel GetDoctorModel(string jinchal, string ymd)
            {
                // Caches by department and date together, so the same doctor looked up on two
                // dates occupies two entries.
                string findKey = $@"{jinchal}/{ymd}";

                if (dataDict.ContainsKey(findKey))
                {
                    // A null entry is returned as an empty DoctorModel instead of being cast.
                    return dataDict[findKey] == null ? new DoctorModel() : (DoctorModel)dataDict[findKey];
                }
                else
                {
                    var model = new DoctorModel();
                    // Doubling single quotes escapes them inside DataTable.Select string literals.
                    string filterCode = jinchal?.Replace("'", "''");
                    string filterYmd = ymd?.Replace("'", "''");
                    // Filters the in-memory table with the same active-on-date rule as the SQL
                    // version. Sorting doctor_ymd descending makes the most recent start date win
                    // when several rows qualify.
                    var rows = dT.Select($@"doctor_code = '{filterCode}' AND doctor_ymd <= '{filterYmd}' AND (doctor_jungji = '' OR doctor_jungji >= '{filterYmd}')", "doctor_ymd DESC");
                    if (rows.Length > 0)
                    {
                        model = new DoctorModel(rows[0]);
                        // Only hits are cached. A key with no matching row is searched again on
                        // each call.
                        dataDict.Add(findKey, model);
                    }
                    return model;
                }
            }

            /// <summary>
            /// Static, so the list is shared by every Find instance and every caller until Clear or
            /// the setter replaces it.
            /// </summary>
            private static List<DoctorModel> _docList;
            /// <summary>
            /// 로드시에만 이 전역변수에 담기며, 그 이후로는 재사용한다.
            /// </summary>
            /// <returns></returns>
            public static List<DoctorModel> DocList
            {
                get
                {
                    // The first read after startup or after Clear loads the list from the database
                    // with only the default columns.
                    if (_docList == null)
                    {
                        SetList("");
                    }
                    return _docList;
                }
                set => _docList = value;
            }

            /// <summary>
            /// 리스트요소에 객체를 추가해줌.
            /// </summary>
            /// <param name="fromQuery"></param>
            public static void SetList(string fromQuery = "")
            {
                // Clear runs first, so if GetList throws, DocList is left null and is reloaded on
                // the next read.
                Clear();
                // Code, start and end dates, name and myung are always loaded. Extra columns from
                // fromQuery are appended after a comma.
                DocList = DoctorData.GetList("doctor_code, doctor_ymd, doctor_jungji, doctor_name, doctor_myung" + (string.IsNullOrEmpty(fromQuery?.Trim()) ? "" : ", " + fromQuery));
            }

            /// <summary>
            /// static 변수로 담기는 리스트를 초기화해줌.
            /// </summary>
            public static void Clear()
            {
                _docList = default;
            }

            /// <summary>
            /// 지정된 doctor_code와 ymd로 doctor 객체를 반환해줌.
            /// </summary>
            /// <param name="jinchal"></param>
            /// <param name="ymd"></param>
            /// <returns></returns>
            public static DoctorModel GetModel(string jinchal, string ymd)
            {
                // Applies the active-on-date rule in memory with ordinal string comparisons,
                // treating a null or empty jungji as no stop date. The latest doctor_ymd comes
                // first, and an empty DoctorModel is returned when nothing matches.
                var docTor
                        = DocList
                        .Where((doc) => doc.code == jinchal && string.CompareOrdinal(doc.ymd, ymd) <= 0 && (string.IsNullOrEmpty(doc.jungji) || string.CompareOrdinal(doc.jungji, ymd) >= 0))
                        .OrderByDescending(doc => doc.ymd);

                return docTor.Count() > 0 ? docTor.ElementAtOrDefault(0) : new DoctorModel();
            }
        }


    }
}

/*
 * Builds and runs MySQL text against the hcheopdata and herbscarconsent tables to check or delete
 * submission rows, and computes fee figures such as reduced co-payments, unit prices and COVID-19
 * amounts. Range lookups go through jrUnionSqlSeek, which joins hcheopdata with one jr table per
 * month and chains them with UNION ALL; the delete path then removes each matched cd_auto from
 * hcheopdata and hcheopdatalist. Every query runs through the shared myCon connection and the
 * WSREC/WKSREC settings, so these must be set up before any call. Formula pricing runs in a fixed
 * order: getYsFormula loads the formula and its constants, valueFromFormula substitutes the
 * values, and formulaCalcFromSql has the database evaluate the result.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using cspCalculateStructure;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.DateAndTime;
using static Microsoft.VisualBasic.Strings;
using static lanviNix.modCommon;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Backslashes are doubled first and single quotes doubled second, so the value can sit
        /// inside a single-quoted MySQL literal; null becomes an empty string. For example O'K\
        /// becomes O''K\\.
        /// </summary>
        private static string SqlStr(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Wraps the value in backticks and doubles any backtick inside it, so a`b becomes `a``b`;
        /// null gives the empty identifier ``.
        /// </summary>
        private static string SqlIdent(string value)
        {
            return "`" + (value ?? "").Replace("`", "``") + "`";
        }

        /// <summary>
        /// Emits one parenthesised SELECT for each calendar month from Symd's month through Eymd's
        /// month, each joining hcheopdata to that month's jr table in the database returned for
        /// Saup. With isDelete false, each part also requires the row to be submitted, have status
        /// '1', and not be cancelled on either side; with isDelete true those filters are dropped,
        /// so rows are matched whatever their status.
        /// </summary>
        static string jrUnionSqlSeek(
            string Saup,
            string Weibgu,
            string Chart,
            string Yuhyung,
            string Jinchal,
            string Symd,
            string Eymd,
            bool isDelete)
        {
            string Ym = Strings.Left(Symd, 6);
            // Year and month are read from the first six characters (yyyyMM); Val yields 0 for
            // non-numeric text instead of throwing.
            int y = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Left(Ym, 4))));
            int m = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(Ym, 5, 2))));

            string startYmd = string.Empty;
            string endYmd = string.Empty;

            string result = "";

            // yyyyMM strings are compared ordinally, which orders them correctly because both are
            // fixed-width digits. If Eymd's month is earlier than Symd's, the loop never runs and
            // an empty string is returned.
            while (string.Compare(Strings.Trim(Ym), Strings.Left(Eymd, 6)) <= 0)
            {
                // monthTermSeek sets startYmd and endYmd through ref for the current month, and
                // these bound cd_ymd in this month's part.
                monthTermSeek(Ym, Symd, Eymd, ref startYmd, ref endYmd);

                // For Ym 202403 the table is `<db>`.`jr202403`, with both names quoted by
                // SqlIdent.
                string tableSql = SqlIdent(modCommon.GetJinDBNameBySaup(Saup)) + "." + SqlIdent("jr" + Strings.Trim(Ym));

                string setSql = " SELECT *, " + modCommon.Decryptsql("jr_jumin", "jr_jumin") + " FROM hcheopdata \r\n" +
                                "        INNER JOIN " + tableSql + " ON ( cd_jrauto = jr_auto AND cd_ymd = jr_ymd AND cd_chart = jr_chart )\r\n" +
                                "        WHERE cd_saup = '" + SqlStr(Saup) + "' \r\n" +
                                "        AND jr_weibgu = '" + SqlStr(Weibgu) + "'\r\n" +
                                "        AND jr_chart = '" + SqlStr(Chart) + "'\r\n" +
                                "        AND jr_yuhyung = '" + SqlStr(Yuhyung) + "'\r\n" +
                                "        AND jr_jinchal = '" + SqlStr(Jinchal) + "'\r\n" +
                                "        AND cd_ymd >= '" + SqlStr(startYmd) + "'\r\n" +
                                "        AND cd_ymd <= '" + SqlStr(endYmd) + "' ";

                if (!isDelete)
                {
                    setSql += " AND cd_notsubmit <> '1' \r\n" +
                              "        AND cd_status = '1'\r\n" +
                              "        AND cd_dc <> '1'\r\n" +
                              "        AND jr_dc <> '1' ";
                }

                // The first part gets no UNION ALL prefix. A range from 20231215 to 20240110 gives
                // two parts, for jr202312 and jr202401, joined by one UNION ALL.
                result += "\n" +
                          (result == "" ? "" : " UNION ALL ") + "\n" +
                          " ( " + setSql + " ) ";

                m += 1;
                // Rolls the month over: year 2023 and month 12 become 2024 and 1, so the next Ym
                // is 202401.
                if (m > 12)
                {
                    m = 1;
                    y += 1;
                }

                Ym = Format(y, "0000") + Format(m, "00");
            }

            return result;
        }

        /// <summary>
        /// Returns true when at least one row in the range passes the submitted-status filters. A
        /// blank Eymd makes the range cover only Ymd's own month.
        /// </summary>
        public static bool herbsCarIsSubmit(
            string Saup,
            string Weibgu,
            string Chart,
            string Yuhyung,
            string Jinchal,
            string Ymd,
            string Eymd = "")
        {
            bool result;

            string sql = jrUnionSqlSeek(
                Saup,
                Weibgu,
                Chart,
                Yuhyung,
                Jinchal,
                Ymd,
                Strings.Trim(Eymd) != "" ? Eymd : Ymd,
                false);

            DataTable dtS = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtS.Rows.Count < 1)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Same as the five-argument overload with onCheck false, so a missing row counts as not
        /// submitted.
        /// </summary>
        public static bool herbsCarIsSubmit(
            double jrAuto,
            double jyAuto,
            string Saup,
            string Ymd)
        {
            return herbsCarIsSubmit(jrAuto, jyAuto, Saup, Ymd, false);
        }

        /// <summary>
        /// Looks up a single day's non-cancelled, not-withheld hcheopdata row by its jr and jy auto
        /// keys and reports whether its cd_status is "1". onCheck sets the answer when no row
        /// exists.
        /// </summary>
        public static bool herbsCarIsSubmit(
            double jrAuto,
            double jyAuto,
            string Saup,
            string Ymd,
            bool onCheck)
        {
            bool result;

            string sql = " SELECT cd_status FROM hcheopdata\r\n" +
                         "      WHERE cd_jrauto = " + Convert.ToString(jrAuto) + "\r\n" +
                         "      AND cd_jyauto = " + Convert.ToString(jyAuto) + "\r\n" +
                         "      AND cd_saup = '" + SqlStr(Saup) + "'\r\n" +
                         "      AND cd_ymd = '" + SqlStr(Ymd) + "'\r\n" +
                         "      AND cd_notsubmit <> '1'\r\n" +
                         "      AND cd_dc <> '1' ";

            DataTable dtS = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtS.Rows.Count < 1)
            {
                // When no row matches, the result is onCheck itself.
                result = onCheck ? true : false;
            }
            else if (Trim(Convert.ToString(dtS.Rows[0]["cd_status"] + "")) == "1")
            {
                // Only the first returned row's cd_status is checked.
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Selects the range with isDelete true, so cancelled and unsubmitted rows are matched too,
        /// and deletes every row whose cd_auto is non-zero. Returns true whenever any row was
        /// found, even if each cd_auto was zero and nothing was deleted; returns false when none
        /// was found.
        /// </summary>
        public static bool herbsCarDelete(
            string Saup,
            string Weibgu,
            string Chart,
            string Yuhyung,
            string Jinchal,
            string Ymd,
            string Eymd = "",
            string tUser = "")
        {
            bool result;

            string sql = jrUnionSqlSeek(
                Saup,
                Weibgu,
                Chart,
                Yuhyung,
                Jinchal,
                Ymd,
                Strings.Trim(Eymd) != "" ? Eymd : Ymd,
                true);

            DataTable dtS = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtS.Rows.Count < 1)
            {
                dtS.Dispose();
                dtS = null;
                result = false;
            }
            else
            {
                // Rows whose cd_auto is 0 are skipped, so they are never passed to the single-row
                // delete.
                foreach (DataRow dr in dtS.Rows)
                {
                    double cdAuto = Convert.ToDouble(dr["cd_auto"]);
                    if (cdAuto != 0)
                    {
                        herbsCarDelete(cdAuto);
                    }
                }

                dtS.Dispose();
                dtS = null;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns a boxed bool. Unlike the matching herbsCarIsSubmit overload, this query does not
        /// exclude cd_notsubmit rows, so unsubmitted rows for that day are deleted as well.
        /// </summary>
        public static object herbsCarDelete(
            double jrAuto,
            double jyAuto,
            string Saup,
            string Ymd)
        {
            object result;

            string sql = " SELECT * FROM hcheopdata\r\n" +
                         "      WHERE cd_jrauto = " + Convert.ToString(jrAuto) + "\r\n" +
                         "      AND cd_jyauto = " + Convert.ToString(jyAuto) + "\r\n" +
                         "      AND cd_saup = '" + Saup + "'\r\n" +
                         "      AND cd_ymd = '" + Ymd + "'\r\n" +
                         "      AND cd_dc <> '1' ";

            DataTable dtS = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtS.Rows.Count < 1)
            {
                dtS.Dispose();
                dtS = null;
                result = false;
            }
            else
            {
                foreach (DataRow dr in dtS.Rows)
                {
                    double cdAuto = Convert.ToDouble(dr["cd_auto"]);
                    if (cdAuto != 0)
                    {
                        herbsCarDelete(cdAuto);
                    }
                }

                dtS.Dispose();
                dtS = null;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Removes the header row and its detail rows in hcheopdatalist in one batch of two
        /// statements, keyed by the same cd_auto value.
        /// </summary>
        static void herbsCarDelete(double cdAuto)
        {
            string query = $@" 
      DELETE FROM hcheopdata WHERE cd_auto = {cdAuto};
      DELETE FROM hcheopdatalist WHERE cdl_cdauto = {cdAuto};";

            My_EXECUTE(myCon, query, WSREC.DBDir);
        }

        /// <summary>
        /// The newest non-cancelled consent dated on or before Ymd decides the answer, and is true
        /// only when its hcc_status is "1". For example, with consents dated 20240101 (status 1)
        /// and 20240301 (status 0), Ymd 20240315 gives false and Ymd 20240215 gives true.
        /// </summary>
        public static bool herbsCarConsentCheck(
            string Chart,
            string Ymd)
        {
            bool result;

            string sql = " SELECT * FROM herbscarconsent \r\n" +
                         "      WHERE hcc_chart = '" + SqlStr(Chart) + "'\r\n" +
                         "      AND hcc_ymd <= '" + SqlStr(Ymd) + "'       \r\n" +
                         "      AND hcc_dc <> '1'\r\n" +
                         "      ORDER BY hcc_ymd DESC ";

            DataTable dtS = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtS.Rows.Count < 1)
            {
                dtS.Dispose();
                dtS = null;
                result = false;
            }
            else if (Trim(Convert.ToString(dtS.Rows[0]["hcc_status"] + "")) == "1")
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Passes local copies to RoundD by ref, so nothing RoundD assigns to them reaches the
        /// caller.
        /// </summary>
        static double roundKumak(double value, short digit, bool roundFlag, string roundMode)
        {
            return modCommon.RoundD(ref value, ref digit, ref roundFlag, ref roundMode);
        }

        /// <summary>
        /// Splits a patient co-payment by the rate pYul. When 보훈감면환자 is "Y", the reduced share goes
        /// to bchungKumak and pBChungKumak, and both bonKumak and pbonKumak are lowered. Otherwise
        /// the share goes to jiwonKumak; with isCheck true only exemptKumak is set, and every other
        /// ref argument is left unchanged.
        /// </summary>
        public static void 보훈감면환자계산(
            string Sw13,
            string 보훈감면환자,
            ref double bonKumak,
            double hyBonKumak,
            double covidBonKumak,
            ref double jiwonKumak,
            ref double bchungKumak,
            ref double pbonKumak,
            ref double pBChungKumak,
            ref double exemptKumak,
            bool isCheck = false)
        {
            double pYul = 0;
            // Sw13 is compared case-insensitively, so "s" also selects 0.9; any other value,
            // including empty, gives 0.6.
            if (string.Compare(UCase(Sw13), "S") == 0)
            {
                pYul = 0.9;
            }
            else
            {
                pYul = 0.6;
            }

            if (string.Compare(UCase(보훈감면환자), "Y") == 0)
            {
                // The hyBonKumak and covidBonKumak portions are excluded from the base before the
                // rate is applied. For example, bonKumak 10000, hyBonKumak 2000, covidBonKumak 0
                // and pYul 0.6 give 4800 before RoundD, leaving bonKumak 5200.
                bchungKumak = roundKumak(((bonKumak - hyBonKumak - covidBonKumak) * pYul), 1, true, "-");
                bonKumak = roundKumak((bonKumak - bchungKumak), 1, true, "-");

                // The rate applies to the whole of pbonKumak, with no amounts taken out first.
                pBChungKumak = roundKumak((pbonKumak * pYul), 1, true, "-");
                pbonKumak = roundKumak((pbonKumak - pBChungKumak), 1, true, "-");

                exemptKumak = bchungKumak + pBChungKumak;
            }
            else
            {
                if (isCheck)
                {
                    // Check mode only reports the amount and leaves bonKumak and jiwonKumak as
                    // they came in.
                    exemptKumak = roundKumak((bonKumak - hyBonKumak - covidBonKumak) * pYul, 1, true, "-");
                }
                else
                {
                    jiwonKumak = roundKumak((bonKumak - hyBonKumak - covidBonKumak) * pYul, 1, true, "-");
                    bonKumak = roundKumak((bonKumak - jiwonKumak), 1, true, "-");

                    exemptKumak = jiwonKumak;
                }
            }
        }

        public static string getJinhcalFromJrAuto(string Saup, string Ymd, double jrAuto, bool tHanbang = false)
        {
            // The database folder is MisDir or JinryoDir with Saup appended, and the table is the
            // jr table for Ymd's yyyyMM.
            string dbDir = (tHanbang ? WSREC.MisDir : WSREC.JinryoDir) + Saup;
            string jrTable = "jr" + Strings.Left(Ymd, 6);

            var jR = JrData.GetModel(dbDir, jrTable, "*", $" AND jr_auto = {jrAuto} AND jr_dc <> 1 ");

            return jR.Jinchal;
        }

        /// <summary>
        /// True when any setup row with su_no '026' has su_value 'Y' and an su_kwamok that sorts
        /// above '00'.
        /// </summary>
        public static bool 요양병원여부()
        {
            bool result;

            string sql = " SELECT su_value FROM setup \r\n" +
                         "            WHERE su_kwamok > '00'\r\n" +
                         "            AND su_no = '026'\r\n" +
                         "            AND su_value = 'Y' ";

            DataTable dtS = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dtS.Rows.Count < 1)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        public static string samfileToString(string filePath)
        {
            // A missing file gives an empty string rather than an exception.
            if (!File.Exists(filePath)) return "";

            return File.ReadAllText(filePath, Encoding.GetEncoding("ks_c_5601-1987"));
        }

        public static bool get요양정신병원(string Saup)
        {
            bool result;

            // Saup is converted to an int to index WKSREC, so "01" selects entry 1. Mid takes the
            // third and fourth characters of Yoyangno; for "12345678" that is "34".
            string jungsin = Strings.Mid(WKSREC[Convert.ToInt32(Saup)].Yoyangno, 3, 2);

            if (string.Compare(jungsin, "28") == 0 || string.Compare(jungsin, "29") == 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        public static string getBaseSaup()
        {
            // Uses today's date as yyyyMMdd.
            return getBaseSaup(Format(Now, "yyyyMMdd"));
        }

        public static string getBaseSaup(string Ymd)
        {
            return getBaseSaup(Ymd, false);
        }

        /// <summary>
        /// Picks the lowest doctor_saup among doctors active on Ymd. Hanbang mode takes
        /// doctor_kwamok '80' and above, otherwise below '80'. A doctor counts as active when
        /// doctor_ymd is on or before Ymd and doctor_jungji is either empty or on or after Ymd.
        /// </summary>
        public static string getBaseSaup(string Ymd, bool tHanbang)
        {
            string setSql = $@" SELECT doctor_saup FROM doctor
      WHERE doctor_kwamok " + (tHanbang ? " >= '80' " : " < '80' ") + $@"
      AND (( doctor_jungji = '' AND doctor_ymd <= '{Ymd}' ) 
      OR ( doctor_jungji <> '' AND doctor_ymd <= '{Ymd}' AND doctor_jungji >= '{Ymd}' ))
      GROUP BY doctor_saup
      ORDER BY doctor_saup
      LIMIT 1 ";

            return DpQuerySingle<string>(myCon, setSql, WSREC.DBDir, "cs2002");
        }

        public static bool isSaturdayJinchal(clsCalculateStructure.calculateDateRecord adR, clsCalculateStructure.ittRecord itR)
        {
            bool result;

            // Weekday uses Sunday as day 1, so 7 means Saturday; any other weekday gives false at
            // once.
            if (Weekday((Conversions.ToDate(Format(myVal(adR.jrR.Ymd), "0000-00-00")))) != 7)
            {
                result = false;
            }
            else if (string.Compare(UCase(adR.swR.Ghyn), "Y") == 0)
            {
                // Ghyn "Y", in any case, rules the visit out.
                result = false;
            }
            else if (!(string.Compare(UCase(WKSREC[Convert.ToInt32(adR.jrR.Saup)].kSetup10), "M") != 0 & string.Compare(Trim(adR.jrR.Ymd), "20131001") >= 0 | !WSREC.HanLocalYn & string.Compare(Trim(adR.jrR.Ymd), "20250101") >= 0))
            {
                // In C#, & binds tighter than |, so the visit continues only if (kSetup10 is not
                // "M" and Ymd is 20131001 or later) or (HanLocalYn is false and Ymd is 20250101 or
                // later). For example, kSetup10 "M" with HanLocalYn true always ends here with
                // false.
                result = false;
            }
            else if (string.Compare(Trim(adR.jrR.Weibgu), "2") == 0)
            {
                // For Weibgu "2", an inspection or a 비대면진료시범사업 value of "Y" rules the visit out
                // before Chojae is checked.
                if (adR.swR.isInspect | string.Compare(UCase(adR.swR.비대면진료시범사업), "Y") == 0)
                {
                    result = false;
                }
                else if (string.Compare(Trim(adR.jrR.Ymd), "20250305") >= 0)
                {
                    // A null Chojae is treated as empty and falls to the default branch, giving
                    // false.
                    switch (UCase(adR.jrR.Chojae ?? ""))
                    {
                        case var @case when @case == "1":
                        case var case1 when case1 == "2":
                        case var case2 when case2 == "F":
                            {
                                result = true;
                                break;
                            }

                        default:
                            {
                                result = false;
                                break;
                            }
                    }
                }
                else
                {
                    switch (UCase(adR.jrR.Chojae ?? ""))
                    {
                        case var case3 when case3 == "1":
                        case var case4 when case4 == "2":
                        case var case5 when case5 == "F":
                            {
                                result = true;
                                break;
                            }

                        default:
                            {
                                result = false;
                                break;
                            }
                    }
                }
            }
            else if (string.Compare(Trim(adR.jrR.Ymd), Trim(itR.Ibymd)) != 0)
            {
                // For any other Weibgu, the visit date must equal itR.Ibymd exactly after
                // trimming.
                result = false;
            }
            else
            {
                // Here itR.Chojae is used instead of the jr record's value, and only "1" and "2"
                // qualify; "F" does not.
                switch (UCase(itR.Chojae ?? ""))
                {
                    case var case6 when case6 == "1":
                    case var case7 when case7 == "2":
                        {
                            result = true;
                            break;
                        }

                    default:
                        {
                            result = false;
                            break;
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// Prefixes baseCode according to WSREC.Local and CityYn. For example, "114" with Local not
        /// "M" gives "ZZZ91114", and with Local "M" and CityYn true gives "ZZZ92114".
        /// </summary>
        public static string getBaseCode(string baseCode)
        {
            string result;

            if (string.Compare(UCase(WSREC.Local), "M") == 0)
            {
                if (WSREC.CityYn)
                {
                    result = $"ZZZ92{baseCode}";
                }
                else
                {
                    result = $"ZZZ93{baseCode}";
                }
            }
            else
            {
                result = $"ZZZ91{baseCode}";
            }

            return result;
        }

        static string getJumdangaBaseCode(string Saup, string Ymd)
        {
            string code;

            // All three conditions must hold for "282"; any other combination uses "114".
            if (string.Compare(UCase(WSREC.Local), "M") == 0 && string.Compare(Trim(Ymd), "20250101") >= 0 && get요양정신병원(Saup))
            {
                code = "282";
            }
            else
            {
                code = "114";
            }

            return getBaseCode(code);
        }

        /// <summary>
        /// Reads the newest jk or hjk row for the base code dated on or before Ymd and returns one
        /// of its unit prices, chosen by Yuhyung. oJumdan is the fallback whenever the row has an
        /// empty code, the chosen price is not numeric, or any exception occurs.
        /// </summary>
        public static double getJumdanga(string Saup, string Ymd, string Yuhyung, double oJumdan = 0, bool tHanbang = false)
        {
            double result;

            string jkTable = tHanbang ? "hjk" : "jk";
            string baseCode = getJumdangaBaseCode(Saup, Ymd);
            string sql;

            try
            {
                double jumdan = 0;

                sql = $@" SELECT jk_code, jk_bodanga, jk_jbdanga, jk_ildanga
        FROM {jkTable}
        WHERE jk_code = @ysCode
        AND jk_ymd <= @Ymd
        ORDER BY jk_ymd DESC ";

                cspModels.Cs2002.Jk jkR = DpQueryFirst<cspModels.Cs2002.Jk>(myCon, sql, new { ysCode = baseCode, Ymd }, WSREC.DBDir);

                if (string.Compare(Trim(jkR.Code), "") == 0)
                {
                    jumdan = oJumdan;
                }
                else
                {
                    // Yuhyung is trimmed, so " 07 " selects jk_jbdanga; "06" selects jk_ildanga,
                    // and every other value, including empty, selects jk_bodanga.
                    switch (Trim(Yuhyung))
                    {
                        case "06":
                            {
                                if (Information.IsNumeric(jkR.Ildanga))
                                {
                                    // The value goes through decimal before double, so numeric
                                    // text such as "95.4" converts without error.
                                    jumdan = Convert.ToDouble(Convert.ToDecimal(jkR.Ildanga));
                                }
                                else
                                {
                                    jumdan = oJumdan;
                                }

                                break;
                            }

                        case "07":
                            {
                                if (Information.IsNumeric(jkR.Jbdanga))
                                {
                                    jumdan = Convert.ToDouble(Convert.ToDecimal(jkR.Jbdanga));
                                }
                                else
                                {
                                    jumdan = oJumdan;
                                }

                                break;
                            }

                        default:
                            {
                                if (Information.IsNumeric(jkR.Bodanga))
                                {
                                    jumdan = Convert.ToDouble(Convert.ToDecimal(jkR.Bodanga));
                                }
                                else
                                {
                                    jumdan = oJumdan;
                                }

                                break;
                            }
                    }
                }

                result = jumdan;
            }
            catch (Exception ex)
            {
                result = oJumdan;
            }

            return result;
        }

        /// <summary>
        /// Returns the jk_ymd of the same row that getJumdanga would use, or an empty string when
        /// there is no row or any error occurs.
        /// </summary>
        public static string getJumdangaDate(string Saup, string Ymd, bool tHanbang = false)
        {
            string result;

            string jkTable = tHanbang ? "hjk" : "jk";
            string baseCode = getJumdangaBaseCode(Saup, Ymd);
            string sql;

            try
            {
                sql = $@" SELECT jk_ymd
        FROM {jkTable}
        WHERE jk_code = @ysCode
        AND jk_ymd <= @ymd
        ORDER BY jk_ymd DESC
        LIMIT 1 ";

                result = DpQuerySingle<string>(myCon, sql, new { ysCode = baseCode, Ymd }, WSREC.DBDir) ?? "";
            }
            catch (Exception ex)
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Returns jumDanga only when Ymd is 20250101 or later, is요양정신병원 is true and
        /// onlyMedicalJumsu is "1"; in every other case it returns baseJumdanga.
        /// </summary>
        public static double getJumdangaFromCode(string Ymd, bool is요양정신병원, string onlyMedicalJumsu, double baseJumdanga, double jumDanga)
        {
            double result = baseJumdanga;

            if (string.Compare(Trim(Ymd), "20250101") >= 0)
            {
                if (is요양정신병원 && string.Compare(Trim(onlyMedicalJumsu), "1") == 0)
                {
                    result = jumDanga;
                }
            }

            return result;
        }

        public static string getYsFormula(
            string ysIndex,
            string ysCode,
            string Ymd,
            ref string Fixed,
            ref string baseDose,
            [Optional, DefaultParameterValue("0")] ref string yTime,
            [Optional, DefaultParameterValue("0")] ref string addDose)
        {
            string result;

            try
            {
                // A row applies when Ymd falls within yf_symd and yf_eymd, both inclusive.
                string sql = $@" SELECT * FROM ysformula 
      WHERE yf_index = @ysIndex
      AND yf_yscode = @ysCode
      AND yf_symd <= @Ymd
      AND yf_eymd >= @Ymd ";

                cspModels.Cs2002.Ysformula ysfR =
                    DpQueryFirst<cspModels.Cs2002.Ysformula>(myCon, sql, new { ysIndex, ysCode, Ymd }, WSREC.DBDir);

                // With no matching row, all four outputs are set to "0" and an empty formula is
                // returned.
                if (string.Compare(Trim(ysfR?.Yscode), "") == 0)
                {
                    Fixed = Convert.ToString(0);
                    baseDose = Convert.ToString(0);
                    yTime = "0";
                    addDose = "0";
                    result = "";
                }
                else
                {
                    Fixed = Convert.ToString(ysfR.Fixed);
                    baseDose = Convert.ToString(ysfR.BaseDose);
                    yTime = Trim(ysfR.Etc1);
                    // Val reads only the leading number, so Etc2 "1.5mg" gives "1.5" and
                    // non-numeric text gives "0".
                    addDose = Convert.ToString(Val(ysfR.Etc2));
                    result = ysfR.Formula;
                }
            }
            catch (Exception ex)
            {
                // On an exception only the return value is reset; any ref output already assigned
                // keeps its value.
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Lets MySQL evaluate an arithmetic expression by selecting it rounded to 4 decimals. A
        /// NULL result, such as MySQL's result for division by zero, becomes 0 through IFNULL. A
        /// failing query, such as text that is not a valid expression, also returns 0.
        /// </summary>
        public static double formulaCalcFromSql(string nFormula)
        {
            double result;

            string sql = $" SELECT IFNULL(ROUND( {nFormula} , 4), 0) AS value ";

            try
            {
                result = DpQuerySingle<double>(myCon, sql, null, "cs2002");
            }
            catch (Exception ex)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Reads Ilto as hours.minutes and returns total minutes. For example, 1.3 gives hour 1 and
        /// minute "3", padded to "30", so 90; 2.05 gives 125. Only two digits after the dot are
        /// read, so 1.755 gives 105.
        /// </summary>
        public static double timeIltoCalculation(double Ilto)
        {
            string strIlDos = Convert.ToString(Ilto);
            long cntHour = 0;
            long cntMin = 0;

            int dotPos = Strings.InStr(1, strIlDos, ".");

            if (dotPos > 0)
            {
                cntHour = Convert.ToInt64(Convert.ToDecimal(Strings.Left(strIlDos, (dotPos - 1))));

                string strMin = Strings.Mid(strIlDos, (dotPos + 1), 2);

                // A single minute digit is treated as tens, so .3 means 30 minutes, not 3.
                if (Strings.Len(Strings.Trim(strMin)) == 1)
                {
                    strMin = Strings.Trim(strMin) + "0";
                }

                cntMin = Convert.ToInt64(Convert.ToDecimal(strMin));
            }
            else
            {
                cntHour = Convert.ToInt64(Convert.ToDecimal(strIlDos));
            }

            return cntHour * 60 + cntMin;
        }

        /// <summary>
        /// Scans the formula one character at a time and replaces I, D, F, B and A, in either case,
        /// with Ilto, Haesu, Fixed, baseDose and addDose; all other characters are copied
        /// unchanged. Every such letter is replaced wherever it appears, including inside words.
        /// For example, "F+B*D" with 100, 10 and 3 becomes "100+10*3".
        /// </summary>
        public static string valueFromFormula(
            ref string ysFormula,
            ref double Ilto,
            ref double Haesu,
            ref double Fixed,
            ref double baseDose,
            [Optional, DefaultParameterValue(0d)] ref double addDose)
        {
            string formulaValue = "";

            for (long i = 1, loopTo = Strings.Len(ysFormula); i <= loopTo; i++)
            {
                switch (UCase(Strings.Mid(ysFormula, (int)i, 1)))
                {
                    case var @case when @case == "I":
                        {
                            formulaValue += Convert.ToString(Ilto);
                            break;
                        }

                    case var case1 when case1 == "D":
                        {
                            formulaValue += Convert.ToString(Haesu);
                            break;
                        }

                    case var case2 when case2 == "F":
                        {
                            formulaValue += Convert.ToString(Fixed);
                            break;
                        }

                    case var case3 when case3 == "B":
                        {
                            formulaValue += Convert.ToString(baseDose);
                            break;
                        }

                    case var case4 when case4 == "A":
                        {
                            formulaValue += Convert.ToString(addDose);
                            break;
                        }

                    default:
                        {
                            formulaValue += Strings.Mid(ysFormula, (int)i, 1);
                            break;
                        }
                }
            }

            return formulaValue;
        }

        /// <summary>
        /// When yTime is "1", Ilto is converted to minutes first, working on a copy so the caller's
        /// Ilto is left unchanged. For example, Ilto 1.3, formula "I*B" and baseDose 10 become
        /// "90*10", which evaluates to 900.
        /// </summary>
        public static double ysFormulaCalculation(
            ref double Ilto,
            ref double Haesu,
            ref string ysFormula,
            ref double Fixed,
            ref double baseDose,
            [Optional, DefaultParameterValue("0")] ref string yTime,
            [Optional, DefaultParameterValue(0d)] ref double addDose)
        {
            double IltoVal = Ilto;

            if (string.Compare(Strings.Trim(yTime), "1") == 0)
            {
                IltoVal = timeIltoCalculation(Ilto);
            }

            return formulaCalcFromSql(valueFromFormula(ref ysFormula, ref IltoVal, ref Haesu, ref Fixed, ref baseDose, ref addDose));
        }

        public static void covKumakCalculate(ref clsCalculateStructure.totalRecord ototR)
        {
            // Uses Yuhyung "04" with an empty Gongsang.
            covKumakCalculate(ref ototR, "04", "");
        }

        /// <summary>
        /// 코로나19 급여금액 계산
        /// </summary>
        public static void covKumakCalculate(ref clsCalculateStructure.totalRecord ototR, string Yuhyung, string Gongsang)
        {
            // When both amounts are zero or negative, the cov* result fields are not touched and
            // keep their earlier values.
            if (ototR.covMedKumak > 0 | ototR.covInjKumak > 0)
            {
                ototR.covMedChongKumak = ototR.covMedKumak + ototR.covInjKumak;
                // Non-injection and injection amounts each use their own share from
                // getCovBonPercent, chosen by the last argument.
                ototR.covMedBonKumak = ototR.covMedKumak * getCovBonPercent(Yuhyung, Gongsang, false) + ototR.covInjKumak * getCovBonPercent(Yuhyung, Gongsang, true);

                ototR.covMedChongKumak = roundKumak(ototR.covMedChongKumak, 0, true, "-");
                ototR.covMedBonKumak = roundKumak(ototR.covMedBonKumak, 0, true, "-");

                // The remainder is taken from the two values already rounded, so chong always
                // equals bon plus chung.
                ototR.covMedChungKumak = ototR.covMedChongKumak - ototR.covMedBonKumak;
                ototR.covMedChungKumak = roundKumak(ototR.covMedChungKumak, 0, true, "-");
            }
        }
    }
}

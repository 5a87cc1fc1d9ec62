/*
 * Classifies a visit as first or repeat and looks up a per-code value, by querying MySQL tables
 * split by month. ChojaeCheck calls lastChojaeYmdSeek, which walks the monthly tables backwards
 * from the visit month to find the latest earlier visit date. ChojaeCheck then turns the day gap
 * into a base code and adjusts it by weekday and entry time. skMyungSeek reads one js_etc4 value
 * from a monthly table. Every query goes through modCommon.MyReader on the shared modCommon.myCon,
 * with string values escaped by SqlText.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class clsJinryo
    {
        public clsJinryo()
        {
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted SQL literal. Null stays null, which
        /// string interpolation renders as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// 진료 테이블에서 해당 코드의 js_etc4 값을 찾아 리턴한다.
        /// </summary>
        public static string skMyungSeek(string Code, string Ymd, string Saup, string Chart, string Weibgu, string Yuhyung, string Jinchal, bool Hanbang = false)
        {
            string myDirTable = (Hanbang ? modCommon.WSREC.MisDir : modCommon.WSREC.JinryoDir) + Saup;
            // Saup must be exactly two characters whose numeric value is 1 to 4, such as "03";
            // otherwise the result is null. This also keeps the WKSREC index below within 1 to 4.
            if (Strings.Len(Saup) != 2 || Conversion.Val(Saup) < 1 || Conversion.Val(Saup) > 4)
            {
                return null;
            }

            // The table name is "js" plus the first six characters (yyyyMM) of Ymd.
            string JTable = "js" + Strings.Left(Ymd, 6);
            string returnVal = null;
            // Count -1 removes every dot, so "A1.2" becomes "A12" before matching js_skcode.
            Code = Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary);
            try
            {
                string strSql = $@"SELECT js_etc4 FROM {JTable}
                    WHERE js_saup = '{SqlText(Saup)}' 
                      AND js_weibgu = '{SqlText(Weibgu)}' 
                      AND js_chart = '{SqlText(Chart)}' 
                      AND js_yuhyung= '{SqlText(Yuhyung)}' 
                      AND js_ymd = '{SqlText(Ymd)}' 
                      AND js_skcode = '{SqlText(Code)}' ";
                // The js_jinchal filter is added only when this Saup's settings have kSetup10 "M"
                // or kSetup28 "Y", Weibgu is "2", and the global Setup250 is "Y".
                if ((Strings.UCase(Strings.Trim(modCommon.WKSREC[(int)Math.Round(Conversion.Val(Saup))].kSetup10)) == "M" 
                    || Strings.UCase(Strings.Trim(modCommon.WKSREC[(int)Math.Round(Conversion.Val(Saup))].kSetup28)) == "Y")
                    && Strings.Trim(Weibgu) == "2" 
                    && Strings.Trim(modCommon.WSREC.Setup250) == "Y")
                {
                    strSql += $@" AND js_jinchal = '{SqlText(Jinchal)}' ";
                }

                using (MySqlDataReader myRs = modCommon.MyReader(modCommon.myCon, strSql, myDirTable))
                {
                    // Only the first row is read, and with no ORDER BY, any one of several matches
                    // may be returned.
                    if (myRs.HasRows)
                    {
                        myRs.Read();
                        returnVal = Strings.Trim(myRs["js_etc4"] + "");
                    }
                }
            }
            catch
            {
                // ignored
            }
            // Null means an invalid Saup, no matching row, or any swallowed exception. An empty
            // string means a row was found with a blank value.
            return returnVal;
        }

        /// <summary>
        /// 재초진을 체크하여 재초진 useing code 리턴
        /// </summary>
        public static string ChojaeCheck(string Saup, string Chart, string Ymd, string Weibgu, string Yuhyung, string Kwamok, string Mansung, string JRTABLE, string DBName, string jTime = "", bool entryInput = false)
        {
            string returnVal;

            // An empty Ymd or Weibgu "1" yields "1" without any date or database work.
            if (string.IsNullOrEmpty(Ymd) || Weibgu == "1")
            {
                returnVal = "1";
            }
            else
            {
                // Weekday counts from Sunday as 1, so 7 below means Saturday.
                var myWeek = DateAndTime.Weekday(Conversions.ToDate(modCommon.Dtrim(Ymd)), FirstDayOfWeek.Sunday);
                if (Strings.Len(jTime) == 4)
                {
                    // A four-digit time such as "0930" becomes Val 930, formatted "09:30" plus
                    // ":00", giving "09:30:00". This lets plain string comparison work against
                    // evTime.
                    jTime = Strings.Format(Conversion.Val(jTime), "00:00") + ":00";
                }
                else if (Strings.Len(jTime) == 6)
                {
                    jTime = Strings.Format(Conversion.Val(jTime), "00:00:00");
                }
                string evTime = "09:00:00";
                string stTime;
                string enTime;
                // Comparing yyyyMMdd strings is chronological. Dates between the two cut-offs use
                // a 15:00–20:00 window, and all other dates use 13:00–18:00.
                if (Strings.Trim(Ymd).CompareTo("20060201") >= 0)
                {
                    stTime = "13:00:00";
                    enTime = "18:00:00";
                }
                else if (Strings.Trim(Ymd).CompareTo("20010701") >= 0)
                {
                    stTime = "15:00:00";
                    enTime = "20:00:00";
                }
                else
                {
                    stTime = "13:00:00";
                    enTime = "18:00:00";
                }
                string Result;
                switch (Strings.Trim(Mansung))
                {
                    // Mansung "2" or "3" forces a repeat visit ("2") without looking up earlier
                    // visits.
                    case "2":
                    case "3":
                        Result = "2";
                        break;
                    default:
                    {
                        // Mansung "1" widens both the lookback (3 months instead of 1) and the
                        // repeat threshold (90 days instead of 30). For example, with an earlier
                        // visit 45 days before, Mansung "1" gives "2", while other values give
                        // "1".
                        var monTh = 1;
                        if (Strings.Trim(Mansung) == "1")
                        {
                            monTh = 3;
                        }
                        var tmpJaechaoDate = lastChojaeYmdSeek(Saup, Chart, Ymd, Yuhyung, Kwamok, JRTABLE, DBName, monTh, entryInput);
                        Result = "1";
                        if (Strings.Trim(tmpJaechaoDate) != "")
                        {
                            // checked makes an out-of-range day count throw instead of wrapping.
                            int dayCount = checked((int)DateAndTime.DateDiff(DateInterval.Day, Conversions.ToDate(modCommon.Dtrim(tmpJaechaoDate)), Conversions.ToDate(modCommon.Dtrim(Ymd)), FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                            if (Strings.Trim(Mansung) == "1")
                            {
                                if (dayCount < 90)
                                {
                                    Result = "2";
                                }
                            }
                            else
                            {
                                if (dayCount < 30)
                                {
                                    Result = "2";
                                }
                            }
                        }
                        break;
                    }
                }

                // The current clock time is used unless jTime is set and is 09:00:00 or later.
                string entryTime = Strings.Format(DateTime.Now, "HH:mm:ss");
                if (myWeek == 7)
                {
                    //토요일체크
                    if (Strings.Trim(jTime) != "" && Strings.Trim(jTime).CompareTo(Strings.Trim(evTime)) >= 0)
                    {
                        entryTime = jTime;
                    }
                    // Outside 09:00 to enTime, a first visit "1" becomes "3" and a repeat "2"
                    // becomes "4". For example, 08:30 on a Saturday with no earlier visit gives
                    // "3".
                    if (entryTime.CompareTo(evTime) < 0 || entryTime.CompareTo(enTime) >= 0)
                    {
                        if (Strings.Trim(Result) == "1")
                        {
                            Result = "3";
                        }
                        else
                        {
                            Result = "4";
                        }
                    }
                    else if (entryTime.CompareTo(stTime) >= 0 && entryTime.CompareTo(enTime) < 0)
                    {
                        if (Strings.Trim(Result) == "1")
                        {
                            Result = "5";
                        }
                        else
                        {
                            Result = "6";
                        }
                    }
                }
                else
                {
                    // On other days only the outside-hours rule applies, so afternoon times keep
                    // "1" or "2".
                    if (Strings.Trim(jTime) != "" && Strings.Trim(jTime).CompareTo(Strings.Trim(evTime)) >= 0)
                    {
                        entryTime = jTime;
                    }
                    if (entryTime.CompareTo(evTime) < 0 || entryTime.CompareTo(enTime) >= 0)
                    {
                        if (Strings.Trim(Result) == "1")
                        {
                            Result = "3";
                        }
                        else
                        {
                            Result = "4";
                        }
                    }
                }

                returnVal = Result;
            }
            return returnVal;
        }

        /// <summary>
        /// 이전 진료일을 찾아서 리턴한다.
        /// </summary>
        public static string lastChojaeYmdSeek(string Saup, string Chart, string Ymd, string Yuhyung, string Kwamok, string JRTABLE, string DBName
            , int nMonth, bool entryInput = false)
        {
            string returnVal;
            // wDate is the yyyyMM that lies nMonth months before Ymd, and the loop runs from Ymd's
            // month down to wDate inclusive. So nMonth 1 searches two monthly tables and nMonth 3
            // searches four.
            string wDate = Strings.Format(DateAndTime.DateAdd("m", -nMonth, modCommon.Dtrim(Ymd))
                , "yyyyMM");
            string TABLE = Strings.Mid(Ymd, 1, 6);
            string lastYmd = "";
            string myTable = "";
            while (Strings.Trim(TABLE).CompareTo(Strings.Trim(wDate)) >= 0)
            {
                int nYear = (int)Math.Round(Conversion.Val(Strings.Mid(TABLE, 1, 4)));
                int nMon = (int)Math.Round(Conversion.Val(Strings.Mid(TABLE, 5, 2)));
                myTable = JRTABLE + TABLE;
                // With entryInput and Setup4 "Y", tables are named "cjr" plus yyyyMM instead of
                // JRTABLE plus yyyyMM.
                if (entryInput && Strings.UCase(modCommon.WSREC.Setup4) == "Y")
                {
                    myTable = "cjr" + TABLE;
                }
                // Months whose table does not exist in database DBName+Saup are skipped.
                if (TableManagement.Instance.Exists(DBName + Saup, myTable))
                {
                    // The variable holds the query text here. Rows strictly before Ymd count,
                    // except those with jr_chojae 8, E, H or I, or jr_dc "1".
                    returnVal = "SELECT jr_ymd FROM " + myTable + @" 
                    WHERE jr_saup = '" + SqlText(Saup) + @"' 
                      AND jr_chart = '" + SqlText(Chart) + @"' 
                      AND jr_yuhyung = '" + SqlText(Yuhyung) + @"' 
                      AND jr_ymd < '" + SqlText(Ymd) + @"' 
                      AND NOT ( jr_chojae = '8' OR jr_chojae = 'E' OR jr_chojae = 'H' OR jr_chojae = 'I' ) 
                      AND jr_dc <> '1' ";
                    if (Strings.UCase(Strings.Trim(modCommon.WKSREC[Convert.ToInt32(Saup)].kSetup10)) == "M")
                    {
                        returnVal += "\n  AND jr_kwamok = '" + SqlText(Kwamok) + "' ";
                    }
                    // Descending order puts the month's latest date first. Because months are
                    // scanned newest first, the break returns the overall latest earlier date.
                    returnVal += "\nORDER BY jr_ymd DESC ";
                    using (MySqlDataReader myRs = modCommon.MyReader(modCommon.myCon, returnVal, DBName + Saup))
                    {
                        if (myRs.HasRows)
                        {
                            myRs.Read();
                            lastYmd = Strings.Trim(myRs["jr_ymd"] + "");
                            break;
                        }
                    }
                }

                // Steps back one month, wrapping month 1 to month 12 of the previous year.
                nMon -= 1;
                if (nMon < 1)
                {
                    nYear -= 1;
                    nMon = 12;
                }
                TABLE = Strings.Format(nYear, "0000") + Strings.Format(nMon, "00");
            }
            // An empty string means no earlier visit was found. A date found in the oldest table
            // may fall more than nMonth months back, and ChojaeCheck's day count decides whether
            // it still counts.
            return lastYmd;
        }
    }
}

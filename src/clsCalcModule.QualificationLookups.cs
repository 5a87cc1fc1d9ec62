/*
 * Static helpers on clsCalcModule that turn short codes into display labels and answer eligibility
 * and date questions during calculation. The label helpers are plain switches that return an empty
 * string for any key they do not list, so callers can test for "" to spot unknown codes. The
 * database helpers build SQL text and run it on modCommon's shared connection myCon against
 * WSREC.DBDir. spStartymdSeek, getLdrgCode and isHBA1C only issue SELECTs, while pclExist may
 * write a patientchecklist row through pclTableInsert when no matching row is found. babyCheck
 * feeds pclExist's exception decision, and monthTermSeek works on date strings alone.
 */
using cspCalculateStructure;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Policy;
using ConvenientLib;
using cspVarSetup;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// 산정특례 지표번호명칭 찾기
        /// </summary>
        /// <param name="qualifyIndex">지표번호</param>
        /// <returns></returns>
        public static string getQualifyIndexName(string qualifyIndex)
        {
            string diagName;
            // Keys are matched exactly and are not trimmed, unlike the other lookups here, so " 1"
            // or "01" falls through to the default empty name.
            switch (Strings.UCase(qualifyIndex))
            {
                case "1":
                    diagName = "희귀난치대상자";
                    break;
                case "2":
                    diagName = "산정특례(희귀)등록대상자";
                    break;
                case "3":
                    diagName = "차상위대상자";
                    break;
                case "4":
                    diagName = "산정특례(암)등록대상자";
                    break;
                case "5":
                    diagName = "산정특례(화상)등록대상자";
                    break;
                case "6":
                    diagName = "당뇨병 요양비 대상자 등록일";
                    break;
                case "7":
                    diagName = "동일성분 의약품 제한자";
                    break;
                case "8":
                    diagName = "자가도뇨 카테타 대상자";
                    break;
                case "9":
                    diagName = "산정특례(결핵)등록대상자";
                    break;
                case "10":
                    diagName = "노인틀니 대상자(상악)";
                    break;
                case "11":
                    diagName = "노인틀니 대상자(하악)";
                    break;
                case "12":
                    diagName = "임플라트 대상자정보1";
                    break;
                case "13":
                    diagName = "임플라트 대상자정보2";
                    break;
                case "14":
                    diagName = "산정특례(극희귀)등록 대상자";
                    break;
                case "15":
                    diagName = "산정특례(상세불명희귀)등록 대상자";
                    break;
                case "16":
                    diagName = "보훈대상자";
                    break;
                case "17":
                    diagName = "조산아 및 저체중출생아 등록대상자";
                    break;
                case "18":
                    diagName = "산정특례(암)등록 대상자2";
                    break;
                case "19":
                    diagName = "산정특례(암)등록 대상자3";
                    break;
                case "20":
                    diagName = "산정특례(암)등록 대상자4";
                    break;
                case "21":
                    diagName = "산정특례(암)등록 대상자5";
                    break;
                case "22":
                    diagName = "요양기관별 산정특례(결핵)등록 대상자";
                    break;
                case "23":
                    diagName = "산정특례(중증치매)등록 대상자";
                    break;
                case "24":
                    diagName = "산정특례(중증난치)등록 대상자";
                    break;
                case "25":
                    diagName = "산정특례(기타염색체)등록 대상자";
                    break;
                // An empty name marks an index outside 1 to 25.
                default:
                    diagName = "";
                    break;
            }
            return diagName;
        }

        /// <summary>
        /// Passes "" for mdcareHsptHsptzYn, so the first branch of the full overload can never fire
        /// and the check starts at dprtYn.
        /// </summary>
        public static bool carePatientCheck(string Yuhyung, string specialCode, string dprtYn, string resGubun)
        {
            return carePatientCheck(Yuhyung, specialCode, dprtYn, resGubun, "");
        }

        /// <summary>
        /// Branches are tried in order and the first match decides. For example, mdcareHsptHsptzYn
        /// "y" gives true whatever the other values are, because of UCase. Yuhyung "05" with
        /// specialCode "" and resGubun "02" gives false, because once Yuhyung is "05" resGubun is
        /// no longer consulted, except through the dprtYn branch above.
        /// </summary>
        public static bool carePatientCheck(string Yuhyung, string specialCode, string dprtYn, string resGubun, string mdcareHsptHsptzYn)
        {
            bool carePatientCheck;
            if (Strings.UCase(mdcareHsptHsptzYn) == "Y")
            {
                carePatientCheck = true;
            }
            else if (Strings.UCase(dprtYn) == "Y" & Strings.Trim(resGubun) == "01")
            {
                carePatientCheck = true;
            }
            else if (Strings.Trim(Yuhyung) == "05")
            {
                // Only these four special codes qualify a Yuhyung "05" patient; any other code,
                // including an empty one, returns false.
                switch (Strings.Trim(specialCode) ?? "")
                {
                    case "M001":
                    case "M002":
                    case "B001":
                    case "B002":
                        {
                            carePatientCheck = true;
                            break;
                        }

                    default:
                        {
                            carePatientCheck = false;
                            break;
                        }
                }
            }
            else
            {
                string argvalue1 = Strings.Trim(resGubun);
                // For every other Yuhyung, resGubun "01" to "05" qualifies after trimming; "1" or
                // "06" does not.
                switch (argvalue1 ?? "")
                {
                    case "01":
                    case "02":
                    case "03":
                    case "04":
                    case "05":
                        {
                            carePatientCheck = true;
                            break;
                        }

                    default:
                        {
                            carePatientCheck = false;
                            break;
                        }
                }
            }

            return carePatientCheck;
        }

        // oStarymd: 이전 진료시작일
        public static string spStartymdSeek(string Chart, string Ibymd, string oStarymd)
        {
            // Dates are compared as strings, so ch_startymd and oStarymd must share one
            // fixed-width digit format for "<" and DESC ordering to follow date order.
            string datasql = " SELECT ch_startymd, ch_etc4 FROM ich\r\n                WHERE ch_chart = '" + escapeSqlValue(Chart) + "' \r\n                AND ch_ibymd = '" + escapeSqlValue(Ibymd) + "' \r\n                AND ch_startymd < '" + escapeSqlValue(oStarymd) + "' \r\n                AND ch_jabo < '1' \r\n                ORDER BY ch_startymd DESC ";
            var argmyCon = modCommon.myCon;
            DataTable dxpart = modCommon.My_SELECT(argmyCon, datasql, modCommon.WSREC.DBDir);
            string spStartymdSeek;
            if (dxpart.Rows.Count < 1)  // 작성된 데이터가 없는 경우
            {
                spStartymdSeek = oStarymd;
            }
            else
            {
                // 최종 확인된 SP 특례일 찾기
                string SpStartymd = oStarymd;
                // The loop walks back from the newest earlier row and keeps taking start dates
                // while ch_etc4 is "3", stopping at the first row that is not. For example, with
                // oStarymd 20240301 and rows 20240201 (3), 20240101 (3) and 20231201 (1), the
                // result is 20240101. If the newest row is not "3", oStarymd comes back unchanged.
                foreach (DataRow dr in dxpart.Rows)
                {
                    if (Strings.Trim(Strings.Trim(Conversions.ToString((Operators.ConcatenateObject(dr["ch_etc4"], "")))) ?? "") != "3")
                    {
                        break;
                    }

                    SpStartymd = Strings.Trim(Conversions.ToString((Operators.ConcatenateObject(dr["ch_startymd"], ""))));
                }

                dxpart.Dispose();
                dxpart = null;
                spStartymdSeek = SpStartymd;
            }

            return spStartymdSeek;
        }

        public static string getLdrgCode(string Saup, string Chart, string Yuhyung, string Ibymd, string Ymd)
        {
            try
            {
                // Saup, Chart, Ibymd and Yuhyung are bound as parameters, while the month is
                // written into the text from the first six characters of Ymd. For example, Ymd
                // "20240315" matches rows whose ldl_startymd begins "202403".
                string datasql = string.Format(" SELECT ldl_etc4 FROM ltcdrglist \r\n      WHERE ldl_index = '0'\r\n      AND ldl_saup = @Saup\r\n      AND ldl_chart = @Chart\r\n      AND ldl_ibymd = @Ibymd\r\n      AND ldl_yuhyung = @Yuhyung      \r\n      AND LEFT(ldl_startymd, 6) = '{0}'\r\n      AND ldl_dc <> '1'\r\n    ", escapeSqlValue(Strings.Left(Ymd, 6)));
                // A null result is turned into "", so callers get the same value for "no row" as
                // for the catch branch.
                return modCommon.DpQuerySingle<string>(modCommon.myCon, datasql, new { Saup = Saup, Chart = Chart, Ibymd = Ibymd, Yuhyung = Yuhyung }, modCommon.WSREC.DBDir) ?? "";
            }
            catch (Exception ex)
            {
                // Any failure during query or conversion is reported as "", the same as when no
                // matching row is found.
                string getResult = "";
                return getResult;
            }
        }

        /// <summary>
        /// Returns true when at least one yj row for ysCode has a jk_ycode whose first five
        /// characters are one of the listed prefixes.
        /// </summary>
        public static bool isHBA1C(string ysCode)
        {
            bool isHBA1C;
            string datasql = " SELECT jk_ycode FROM yj ";
            datasql += " WHERE ys_code = '" + escapeSqlValue(ysCode) + "' ";
            datasql += " AND LEFT(jk_ycode, 5) IN ( 'D3061', 'D3062', 'D3063', 'D3064', 'D3065' ) ";
            var argmyCon = modCommon.myCon;
            DataTable dxpart = modCommon.My_SELECT(argmyCon, datasql, modCommon.WSREC.DBDir);
            if (dxpart.Rows.Count < 1)
            {
                isHBA1C = false;
            }
            else
            {
                isHBA1C = true;
            }

            dxpart.Dispose();
            return isHBA1C;
        }

        /// <summary>
        /// Clips the period Symd to Eymd to the month Ym and returns the bounds through Fymd and
        /// Lymd. Ym must be exactly six characters, because "01" and the two-digit day are appended
        /// to it directly. For example, Ym "202402" with Symd "20240110" and Eymd "20240320" gives
        /// Fymd "20240201" and Lymd "202402" plus the day NalsuGaesan2(2024, 2) returns.
        /// </summary>
        public static void monthTermSeek(string Ym, string Symd, string Eymd, ref string Fymd, ref string Lymd)
        {
            // When the period starts inside Ym, its own start day is kept; otherwise the month
            // starts on day 01.
            if (Strings.Left(Ym, 6) == Strings.Left(Symd, 6))
            {
                Fymd = Symd;
                if (Strings.Left(Ym, 6) == Strings.Left(Eymd, 6))
                {
                    Lymd = Eymd;
                }
                else
                {
                    // Month end is built from the value NalsuGaesan2 returns for the year and
                    // month, zero-padded to two digits.
                    Lymd = Ym + Strings.Format(modCommon.NalsuGaesan2((int)Math.Round(Conversion.Val(Strings.Left(Ym, 4))), (int)Math.Round(Conversion.Val(Strings.Mid(Ym, 5, 2)))), "00");
                }
            }
            else if (Strings.Left(Ym, 6) == Strings.Left(Eymd, 6))
            {
                Fymd = Ym + "01";
                Lymd = Eymd;
            }
            else
            {
                Fymd = Ym + "01";
                Lymd = Ym + Strings.Format(modCommon.NalsuGaesan2((int)Math.Round(Conversion.Val(Strings.Left(Ym, 4))), (int)Math.Round(Conversion.Val(Strings.Mid(Ym, 5, 2)))), "00");
            }
        }

        /// <summary>
        /// Returns the string "1" only when the seventh character is 3, 4, 7 or 8 and characters
        /// eight to twelve are "00000"; every other input, including a short one, gives "0".
        /// </summary>
        public static string babyCheck(string Jumin)
        {
            string babyCheck;
            string Gubun = Strings.Trim(Strings.Mid(Jumin, 7, 1));
            if (Gubun == "3" || Gubun == "4" || Gubun == "7" || Gubun == "8")
            {
                if (Strings.Mid(Jumin, 8, 5) == "00000")
                {
                    babyCheck = "1";
                }
                else
                {
                    babyCheck = "0";
                }
            }
            else
            {
                babyCheck = "0";
            }

            return babyCheck;
        }

        /// <summary>
        /// This overload never inserts a row for the non-exception case, because isQRCode is false.
        /// </summary>
        public static bool pclExist(string Jumin, string Ymd, string Chart) => pclExist(Jumin, Ymd, Chart, false, "");

        public static bool pclExist(string Jumin, string Ymd, string Chart, bool isQRCode, string pclUser)
        {
            bool pclExist;
            string Age = modCommon.NaiGaesan(Ymd, Jumin);

            string datasql;
            DataTable dxpart;

            string babyCheck;
            int Year, Month;
            string excpResult;
            babyCheck = clsCalcModule.babyCheck(Jumin);

            // Age is read positionally: characters one to three give the years and characters five
            // to seven give the months.
            Year = (int)Math.Round(Conversion.Val(Strings.Left(Age, 3)));
            Month = (int)Math.Round(Conversion.Val(Strings.Mid(Age, 5, 3)));
            excpResult = "0";
            // The & operators bind tighter than ||, so this reads (1..18 years) or (0 years and at
            // least one month) or babyCheck "1". For example, an Age beginning "005" gives Year 5
            // and the exception flag "1".
            if (Year > 0 & Year < 19 || Year == 0 & Month > 0 || Strings.Trim(babyCheck) == "1")
            {
                excpResult = "1";
            }

            if (Strings.Trim(pclUser) == "")                                 //QRCODE 리더기 : kioskUser(키오스크)
            {
                pclUser = "키오스크";
            }

            // The row matches if any of three cases holds: an exact-date row with excheck "1", any
            // row whose pcl_exception starts with "1" (only for exception patients), or a
            // non-excheck row whose pcl_ymd to pcl_eymd range covers Ymd. Rows with pcl_dc "1"
            // never count.
            datasql = " SELECT pcl_auto FROM patientchecklist\r\n      WHERE pcl_jumin = " + modCommon.Encryptsql(Jumin) + " ";
            datasql += "\n" + " AND ( ( pcl_ymd = '" + escapeSqlValue(Ymd) + "' AND pcl_excheck = '1' ) ";
            if (Strings.Trim(excpResult) == "1")
            {
                datasql += "\n" + " OR LEFT(pcl_exception, 1) = '1' "; // 결과값 1
            }

            datasql += "\n" + " OR ( pcl_ymd <= '" + escapeSqlValue(Ymd) + "' AND pcl_eymd >= '" + escapeSqlValue(Ymd) + "'AND pcl_excheck <> '1' )) ";
            datasql += "\n" + " AND pcl_dc <> '1' ";
            dxpart = modCommon.My_SELECT(modCommon.myCon, datasql, modCommon.WSREC.DBDir);
            if (dxpart.Rows.Count < 1)                         // 해당조각 검사완료,제외대상 없으면
            {
                if (Strings.Trim(excpResult) == "1")
                {
                    // An exception patient without a matching row gets one written at once, with
                    // excheck "1" and exception "1000". The method returns whatever the insert
                    // reports, which is false when no name is found for Chart.
                    pclExist = pclTableInsert(Jumin, Ymd, Chart, "1", "1000", pclUser);
                }
                else
                {
                    if (isQRCode)
                    {
                        // A QR-code call records a plain row with excheck "0"; otherwise the
                        // method returns false and writes nothing.
                        pclExist = pclTableInsert(Jumin, Ymd, Chart, "0", "0000", pclUser);
                    }
                    else
                    { pclExist = false; }
                }
            }
            else
            {
                pclExist = true;                                            // 저장된 데이터가 있으면
            }
            dxpart.Dispose();

            return pclExist;
        }

        private static bool pclTableInsert(string Jumin, string Ymd, string Chart, string exCheck, string Exception, string tUser)
        {
            bool pclTableInsert;
            // Ymd is read as a number, shown as yyyy-MM-dd and moved six months ahead. For
            // example, 20240315 becomes 20240915. DateAdd clamps to the month end, so 20240831
            // becomes 20250228.
            string pHistoryLastymd = Strings.Format(DateAndTime.DateAdd("m", 6d, Strings.Format(Conversion.Val(Ymd), "0000-00-00")), "yyyyMMdd");
            string pHanName = modCommon.wjSunameSeek(Chart);
            // Without a name for Chart no row is written and false is returned, so pclExist
            // reports the check as absent.
            if (Strings.Trim(pHanName) == "")
            {
                pclTableInsert = false;
            }
            else
            {
                string datasql = " REPLACE INTO patientchecklist ";
                datasql += "\n" + " ( pcl_auto, pcl_ymd, pcl_jumin, pcl_suname, pcl_eymd, pcl_excheck, pcl_exception, pcl_enctype, pcl_dc, pcl_indate, pcl_update, pcl_dcdate, pcl_inuser, pcl_upuser, pcl_dcuser, ";
                datasql += "\n" + " pcl_etc1, pcl_etc2, pcl_etc3, pcl_etc4, pcl_etc5 ) ";
                datasql += "\n" + " VALUES ";
                // pcl_auto is sent as NULL, so the database assigns it. pcl_enctype takes the
                // current WSREC.Setup237 setting, and pcl_dc starts at "0" so the row passes
                // pclExist's pcl_dc filter.
                datasql += "\n" + " ( NULL, '" + escapeSqlValue(Ymd) + "', " + modCommon.Encryptsql(Jumin) + ", '" + escapeSqlValue(pHanName) + "', '" + pHistoryLastymd + "', '" + escapeSqlValue(exCheck) + "', '" + escapeSqlValue(Exception) + "', '" + modCommon.WSREC.Setup237 + "', '0', ";
                datasql += "\n" + " DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '', '', '" + escapeSqlValue(tUser) + "', '', '', '', '', '', '', '' ) ";
                modCommon.My_EXECUTE(modCommon.myCon, datasql, modCommon.WSREC.DBDir);
                // true is set once the statement has been handed to My_EXECUTE; no affected-row
                // count is read here.
                pclTableInsert = true;
            }

            return pclTableInsert;
        }

        public static string drgIndexNameSeek(string drgIndex)
        {
            string drgIndexNameSeek;
            // Input is trimmed first, so " 3" matches, but only 1, 3 and 9 have labels; "2" or any
            // other value gives "".
            string strData = Strings.Trim(drgIndex);
            switch (strData ?? "")
            {
                case "1":
                    {
                        drgIndexNameSeek = "정액";
                        break;
                    }

                case "3":
                    {
                        drgIndexNameSeek = "특정";
                        break;
                    }

                case "9":
                    {
                        drgIndexNameSeek = "완화의료";
                        break;
                    }

                default:
                    {
                        drgIndexNameSeek = "";
                        break;
                    }
            }

            return drgIndexNameSeek;
        }

        public static string spGubunNameSeek(string spGubun)
        {
            string spGubunNameSeek;
            // Codes 1 to 6 map after trimming; anything else, including "0" or "7", gives "".
            string strData = Strings.Trim(spGubun);
            switch (strData ?? "")
            {
                case "1":
                    {
                        spGubunNameSeek = "폐렴";
                        break;
                    }

                case "2":
                    {
                        spGubunNameSeek = "패혈증";
                        break;
                    }

                case "3":
                    {
                        spGubunNameSeek = "ICU";
                        break;
                    }

                case "4":
                    {
                        spGubunNameSeek = "격리실";
                        break;
                    }

                case "5":
                    {
                        spGubunNameSeek = "외과적수술";
                        break;
                    }

                case "6":
                    {
                        spGubunNameSeek = "체내출혈";
                        break;
                    }

                default:
                    {
                        spGubunNameSeek = "";
                        break;
                    }
            }

            return spGubunNameSeek;
        }


        public static string hCodeNameSeek(string hCode)
        {
            string hCodeNameSeek;
            // Keys are two-digit strings, so a trimmed "1" does not match "01" and gets the empty
            // default.
            string strData = Strings.Trim(hCode);
            switch (strData ?? "")
            {
                case "01":
                    {
                        hCodeNameSeek = "진찰료";
                        break;
                    }

                case "02":
                    {
                        hCodeNameSeek = "입원료";
                        break;
                    }

                case "03":
                    {
                        hCodeNameSeek = "투약및처방전료";
                        break;
                    }

                case "04":
                    {
                        hCodeNameSeek = "주사료";
                        break;
                    }

                case "05":
                    {
                        hCodeNameSeek = "마취료";
                        break;
                    }

                case "06":
                    {
                        hCodeNameSeek = "이학요법료";
                        break;
                    }

                case "07":
                    {
                        hCodeNameSeek = "정신요법료";
                        break;
                    }

                case "08":
                    {
                        hCodeNameSeek = "처치및수술료";
                        break;
                    }

                case "09":
                    {
                        hCodeNameSeek = "검사료";
                        break;
                    }

                case "10":
                    {
                        hCodeNameSeek = "방사선료";
                        break;
                    }

                case "11":
                    {
                        hCodeNameSeek = "CT료";
                        break;
                    }

                case "12":
                    {
                        hCodeNameSeek = "MRI료";
                        break;
                    }

                case "13":
                    {
                        hCodeNameSeek = "예방접종료";
                        break;
                    }

                case "14":
                    {
                        hCodeNameSeek = "정액수가";
                        break;
                    }

                case "15":
                    {
                        hCodeNameSeek = "기타";
                        break;
                    }

                default:
                    {
                        hCodeNameSeek = "";
                        break;
                    }
            }

            return hCodeNameSeek;
        }
    }

}

/*
 * Static helpers on clsCalcModule that turn short claim codes into Korean display labels, pick a
 * fractional rate from two codes, and check whether a code exists in a database table. The label
 * and rate methods are plain switch lookups. They trim or upper-case their input first, and any
 * unmatched value falls to a default, so an unexpected code gives a fallback result instead of an
 * error. The two existence checks choose their table name from isHanbang, pass the code as a bound
 * parameter, and run on the shared modCommon.myCon connection. No state is kept between calls.
 */
using cspModels.Cs2002;
using Dapper;
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Returns a fraction, not a whole percent, and only a trimmed Yuhyung of "04" can give a
        /// non-zero value. Under "04", Gongsang is upper-cased but not trimmed, so "c" matches C
        /// while " C" falls to the default. Example: Yuhyung " 04 ", Gongsang "a" and isInj true
        /// give 0.016, and the same with isInj false gives 0.05.
        /// </summary>
        public static double getCovBonPercent(string Yuhyung, string Gongsang, bool isInj = false)
        {
            double functionReturnValue;
            switch (Microsoft.VisualBasic.Strings.Trim(Yuhyung))
            {
                case "04":
                    switch (Microsoft.VisualBasic.Strings.UCase(Gongsang))
                    {
                        case "C":
                        case "E":
                        case "F":
                            // Gongsang C, E and F get no rate even under "04".
                            functionReturnValue = 0;
                            break;
                        default:
                            functionReturnValue = isInj ? 0.016 : 0.05;
                            break;
                    }

                    break;
                default:
                    // Any other Yuhyung, including an empty string or null, gives zero whatever
                    // Gongsang and isInj are.
                    functionReturnValue = 0;
                    break;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Maps a trimmed week code to its claim label. "0" and each of "1" to "6" have their own
        /// label, and "0" is not the same as the fallback. Everything else, including "7", an empty
        /// string or null, gets the default label.
        /// </summary>
        public static string getWeekName(string Week)
        {
            string functionReturnValue;

            switch (Microsoft.VisualBasic.Strings.Trim(Week))
            {
                case "0":
                    {
                        functionReturnValue = "월단위청구";
                        break;
                    }

                case "1":
                    {
                        functionReturnValue = "1주차청구";
                        break;
                    }

                case "2":
                    {
                        functionReturnValue = "2주차청구";
                        break;
                    }

                case "3":
                    {
                        functionReturnValue = "3주차청구";
                        break;
                    }

                case "4":
                    {
                        functionReturnValue = "4주차청구";
                        break;
                    }

                case "5":
                    {
                        functionReturnValue = "5주차청구";
                        break;
                    }

                case "6":
                    {
                        functionReturnValue = "6주차청구";
                        break;
                    }

                default:
                    {
                        functionReturnValue = "월통합청구";
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// dbGubun is upper-cased but not trimmed, so "b" matches B while " B" falls to the
        /// default. For B, L, W and X the label also depends on the other two arguments: checkTrue
        /// true wins regardless of Yuhyung. Otherwise a trimmed Yuhyung of "04" picks the first
        /// variant, and any other value, including empty, picks the second. Example: dbGubun "l",
        /// Yuhyung " 04", checkTrue false returns "장기(보험)". Every other code ignores Yuhyung and
        /// checkTrue.
        /// </summary>
        public static string getChungYuhyungName(string dbGubun, string Yuhyung, bool checkTrue = false)
        {
            string functionReturnValue;

            switch (Microsoft.VisualBasic.Strings.UCase(dbGubun))
            {
                case "B":
                    {
                        if (checkTrue == true)
                        {
                            functionReturnValue = "보험+의급";
                        }
                        else if (Microsoft.VisualBasic.Strings.Trim(Yuhyung) == "04")
                        {
                            functionReturnValue = "건강보험";
                        }
                        else
                        {
                            functionReturnValue = "의료급여";
                        }

                        break;
                    }

                case "L":
                    {
                        if (checkTrue == true)
                        {
                            functionReturnValue = "장기요양";
                        }
                        else if (Microsoft.VisualBasic.Strings.Trim(Yuhyung) == "04")
                        {
                            functionReturnValue = "장기(보험)";
                        }
                        else
                        {
                            functionReturnValue = "장기(의급)";
                        }

                        break;
                    }

                case "W":
                    {
                        if (checkTrue == true)
                        {
                            functionReturnValue = "완화의료";
                        }
                        else if (Microsoft.VisualBasic.Strings.Trim(Yuhyung) == "04")
                        {
                            functionReturnValue = "완화(보험)";
                        }
                        else
                        {
                            functionReturnValue = "완화(의급)";
                        }

                        break;
                    }

                case "X":
                    {
                        if (checkTrue == true)
                        {
                            functionReturnValue = "가정형완화의료";
                        }
                        else if (Microsoft.VisualBasic.Strings.Trim(Yuhyung) == "04")
                        {
                            functionReturnValue = "가정형완화(보험)";
                        }
                        else
                        {
                            functionReturnValue = "가정형완화(의급)";
                        }

                        break;
                    }

                case "I":
                    {
                        functionReturnValue = "일반";
                        break;
                    }

                case "J":
                    {
                        functionReturnValue = "자동차보험";
                        break;
                    }

                case "K":
                    {
                        functionReturnValue = "자동차(장기요양)";
                        break;
                    }

                case "S":
                    {
                        functionReturnValue = "산재보험";
                        break;
                    }

                case "F":
                    {
                        functionReturnValue = "산재(후유증상)";
                        break;
                    }

                case "H":
                    {
                        functionReturnValue = "보험100%";
                        break;
                    }

                case "N":
                    {
                        functionReturnValue = "정신과정액";
                        break;
                    }

                case "P":
                    {
                        functionReturnValue = "정신과정액(낮병동)";
                        break;
                    }

                case "D":
                    {
                        functionReturnValue = "DRG";
                        break;
                    }

                case "O":
                    {
                        functionReturnValue = "DRG(보훈무자격)";
                        break;
                    }

                case "M":
                    {
                        functionReturnValue = "보훈(무자격자)";
                        break;
                    }

                case "C":
                    {
                        functionReturnValue = "의료급여(외국인및노숙자)";
                        break;
                    }

                case "T":
                    {
                        functionReturnValue = "의료급여(투석정액)";
                        break;
                    }

                default:
                    {
                        // An unknown code returns an empty string rather than null, so the result
                        // can be shown or compared without a null check.
                        functionReturnValue = "";
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Only trimmed "1", "2" and "3" have their own labels. "0", an empty string, null and any
        /// other value all get the default label.
        /// </summary>
        public static string getChungGubunName(string Chunggu)
        {
            string functionReturnValue;
            switch (Microsoft.VisualBasic.Strings.Trim(Chunggu))
            {
                case "1":
                    {
                        functionReturnValue = "보완청구";
                        break;
                    }

                case "2":
                    {
                        functionReturnValue = "추가청구";
                        break;
                    }

                case "3":
                    {
                        functionReturnValue = "분리청구";
                        break;
                    }

                default:
                    {
                        functionReturnValue = "원청구";
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns true when the table chosen by isHanbang has a row with this code and mce_index
        /// 'C'. The table name is interpolated into the SQL, but it can only be one of two fixed
        /// strings, while mcCode is sent as a bound parameter. The query selects a constant, so no
        /// column of the mapped Mce is read, and a null result from DpQueryFirst is taken as no
        /// matching row.
        /// </summary>
        public static bool getChildMcExist(string mcCode, bool isHanbang = false)
        {
            bool functionReturnValue;
            var sqlMce = isHanbang == true ? "hmce" : "mce";

            string sql = $@" 
      SELECT 1 FROM {sqlMce}
      WHERE mce_code = @mcCode
      AND mce_index = 'C' ";

            var dt = modCommon.DpQueryFirst<Mce>(modCommon.myCon, sql, new { mcCode }, "cs2002");
            if (dt is null)
            {
                functionReturnValue = false;
            }
            else
            {
                functionReturnValue = true;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Does the same check as getChildMcExist, but against the mc or hmc table and by mc_code
        /// alone, with no index filter. The row is still mapped to Mce, since only whether a row
        /// comes back matters.
        /// </summary>
        public static bool getMcExist(string mcCode, bool isHanbang = false)
        {
            bool functionReturnValue;
            var sqlMc = isHanbang == true ? "hmc" : "mc";

            string sql = $@" 
      SELECT 1 FROM {sqlMc}
      WHERE mc_code = @mcCode ";

            var dt = modCommon.DpQueryFirst<Mce>(modCommon.myCon, sql, new { mcCode }, "cs2002");
            if (dt is null)
            {
                functionReturnValue = false;
            }
            else
            {
                functionReturnValue = true;
            }

            return functionReturnValue;
        }
    }
}

/*
 * Rewrites a caller's hCode and mCode into a fixed code set and fills ehCode and emCode to match,
 * all through ref parameters, so the caller reads the results back from its own variables. The
 * trimmed hCode picks the branch. Every branch sets ehCode to "L". Most branches also replace
 * hCode with "14" and set mCode to a fixed value.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

using lanviNix;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// The result depends on the trimmed hCode and, when that is "14", on the first character
        /// of mCode. All four code arguments are ref, so the caller must pass assigned variables,
        /// and its originals are overwritten.
        /// </summary>
        public static void EDISanjaeHMCodeSeek20220401(string dbSde, string Yuhyung, string Gongsang,
                                                       ref string hCode, ref string mCode, ref string ehCode, ref string emCode,
                                                       [Optional][DefaultParameterValue(0d)] ref double Kumak1,
                                                       [Optional][DefaultParameterValue(0d)] ref double Kumak2,
                                                       [Optional][DefaultParameterValue(0d)] ref double Kumak3,
                                                       [Optional][DefaultParameterValue(0d)] ref double Kumak4,
                                                       [Optional][DefaultParameterValue("0")] ref string U100,
                                                       [Optional][DefaultParameterValue("")] string Yakgu,
                                                       [Optional][DefaultParameterValue("")] ref string Gu,
                                                       [Optional][DefaultParameterValue("")] ref string Gasan,
                                                       string sutakGu = "", string yCode = "",
                                                       string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            
            // Trimming means padded input such as " 03" still matches "03". Comparison is exact
            // otherwise, so "3" without the leading zero falls to the default branch.
            switch( Strings.Trim(hCode) )
            {
                // Each branch from "01" to "10" maps to mCode 80 plus the hCode number, for
                // example "04" gives "84". emCode copies the new mCode, and the Trim call leaves
                // these literals unchanged.
                case "01":
                    hCode = "14";
                    mCode = "81";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "02":
                    hCode = "14";
                    mCode = "82";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "03":
                    hCode = "14";
                    mCode = "83";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "04":
                    hCode = "14";
                    mCode = "84";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "05":
                    hCode = "14";
                    mCode = "85";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "06":
                    hCode = "14";
                    mCode = "86";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "07":
                    hCode = "14";
                    mCode = "87";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "08":
                    hCode = "14";
                    mCode = "88";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "09":
                    hCode = "14";
                    mCode = "89";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "10":
                    hCode = "14";
                    mCode = "90";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                case "11":
                    hCode = "14";
                    mCode = "91";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                // "12" yields the same "91" as "11" and does not continue the plus-80 pattern, so
                // "11" and "12" cannot be told apart after the call.
                case "12":
                    hCode = "14";
                    mCode = "91";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;

                // hCode and mCode are left exactly as passed, including any padding. Only the two
                // e-codes are filled.
                case "14":
                    ehCode = "L";
                    // Only the first character of mCode is used. Its value from myVal is formatted
                    // with the pattern "00", so a value of 8 gives "08".
                    emCode = (Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00"));
                    break;

                // Any hCode not listed above, including an empty or blank one, becomes "14" with
                // mCode "94".
                default:
                    hCode = "14";
                    mCode = "94";
                    ehCode = "L";
                    emCode = mCode.Trim();
                    break;
            }

        }
    }
}

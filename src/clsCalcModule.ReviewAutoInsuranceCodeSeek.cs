/*
 * Rewrites a pair of two-character codes, hCode and mCode, and fills the paired outputs ehCode and
 * emCode through ref parameters, using fixed string tables picked by switch statements.
 * EDIJaboHMCodeSeekH is the public entry point. When Gu is "7" it hands the code pair to
 * jaboHangMokH. Otherwise it remaps by hCode directly. EDIDRGHMCodeSeek and BigupHangMokH apply
 * their own tables in the same style, and every match is made on trimmed strings with exact,
 * case-sensitive comparison.
 */
namespace lanviNix
{
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.VisualBasic;

    public partial class clsCalcModule
    {
        /// <summary>
        /// Overwrites all four ref arguments. hCode always becomes "14" and ehCode always "L",
        /// while mCode is picked from the trimmed incoming hCode and emCode is set to the new mCode
        /// trimmed. For example, an hCode of " 03" becomes mCode "83".
        /// </summary>
        private static void EDIDRGHMCodeSeek(ref string hCode, ref string mCode, ref string ehCode, ref string emCode)
        {
            // The switch reads the trimmed original value, so padded input such as "01 " still
            // matches even though hCode itself is overwritten in every branch.
            string STR = Strings.Trim(hCode);

            switch (STR)
            {
                case "01":
                    hCode = "14";
                    mCode = "81";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "02":
                    hCode = "14";
                    mCode = "82";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "03":
                    hCode = "14";
                    mCode = "83";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "04":
                    hCode = "14";
                    mCode = "84";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "05":
                    hCode = "14";
                    mCode = "85";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "06":
                    hCode = "14";
                    mCode = "86";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "07":
                    hCode = "14";
                    mCode = "87";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "08":
                    hCode = "14";
                    mCode = "88";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "09":
                    hCode = "14";
                    mCode = "89";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "10":
                    hCode = "14";
                    mCode = "90";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                case "11":
                    hCode = "14";
                    mCode = "91";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                // Both "11" and "12" produce mCode "91"; the codes "01" through "11" map in order
                // onto "81" through "91".
                case "12":
                    hCode = "14";
                    mCode = "91";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;

                // Any other hCode, including an empty or unpadded single digit such as "1", lands
                // here and gets mCode "94".
                default:
                    hCode = "14";
                    mCode = "94";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    break;
            }
        }

        /// <summary>
        /// Returns a two-character key chosen by the trimmed hCode. For "03" through "06" the key
        /// also depends on whether the trimmed Gasan is exactly "2": with "2" it is "30", otherwise
        /// "10" for "03" and "20" for "04" to "06".
        /// </summary>
        private static string BigupHangMokH(string hCode, string mCode, string Gasan)
        {
            string key;
            string STR = Strings.Trim(hCode);

            switch (STR)
            {
                case "01":
                    key = "20";
                    break;

                case "02":
                    key = "20";
                    break;

                case "03":
                    // CompareString is called with text comparison off, so the match is binary and
                    // exact. Only the single character "2" after trimming counts, and "02" does
                    // not.
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "30";
                    }
                    else
                    {
                        key = "10";
                    }
                    break;

                case "04":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "30";
                    }
                    else
                    {
                        key = "20";
                    }
                    break;

                case "05":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "30";
                    }
                    else
                    {
                        key = "20";
                    }
                    break;

                case "06":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "30";
                    }
                    else
                    {
                        key = "20";
                    }
                    break;

                // Unlisted hCode values, "01" and "02" aside, fall back to "10".
                default:
                    key = "10";
                    break;
            }
            
            return key;
        }

        /// <summary>
        /// Returns the new item code for the Gu "7" path. "01" and "02" give "30", while "03"
        /// through "06" give "10" when the trimmed Gasan is "2". Without "2" they give "20" for
        /// "03" and "30" for "04" to "06".
        /// </summary>
        private static string jaboHangMokH(string hCode, string mCode, string Gasan)
        {
            string key;
            string STR = Strings.Trim(hCode);

            switch (STR)
            {
                case "01":
                    key = "30";
                    break;

                case "02":
                    key = "30";
                    break;

                case "03":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "10";
                    }
                    else
                    {
                        key = "20";
                    }
                    break;

                case "04":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "10";
                    }
                    else
                    {
                        key = "30";
                    }
                    break;

                case "05":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "10";
                    }
                    else
                    {
                        key = "30";
                    }
                    break;

                case "06":
                    if (Operators.CompareString(Strings.Trim(Gasan), "2", false) == 0)
                    {
                        key = "10";
                    }
                    else
                    {
                        key = "30";
                    }
                    break;

                default:
                    // An unmatched hCode returns mCode exactly as passed, not trimmed, so the
                    // caller keeps its existing item code.
                    key = mCode;
                    break;
            }

            return key;
        }

        /// <summary>
        /// Rewrites hCode, mCode, ehCode and emCode in place. The outcome is driven by Gu, hCode,
        /// mCode and, on the Gu "7" path, Gasan. emCode is usually derived from the first character
        /// of the final mCode, but some branches set it to the whole two-character code instead,
        /// such as "99", "14" or "11".
        /// </summary>
        public static void EDIJaboHMCodeSeekH(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, [Optional, DefaultParameterValue(0d)] ref double Kumak1, [Optional, DefaultParameterValue(0d)] ref double Kumak2, [Optional, DefaultParameterValue(0d)] ref double Kumak3, [Optional, DefaultParameterValue(0d)] ref double Kumak4, [Optional, DefaultParameterValue("")] ref string U100, [Optional, DefaultParameterValue("")] string Yakgu, [Optional, DefaultParameterValue("")] ref string Gu, [Optional, DefaultParameterValue("")] ref string Gasan, string sutakGu = "", string yCode = "", string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // The Gu "7" check runs before the hCode switch and returns early, so none of the
            // per-hCode rules below apply to it.
            if (Operators.CompareString(Strings.Trim(Gu), "7", false) == 0)
            {
                // jaboHangMokH must be called while hCode still holds the incoming value, because
                // the next line replaces it with "12".
                mCode = jaboHangMokH(hCode, mCode, Gasan);
                hCode = "12";
                ehCode = "11";
                // Takes the first character of the new mCode, passes it through modCommon.myVal
                // and formats the result with the "00" pattern, so a numeric result of 3 from
                // mCode "30" becomes "03".
                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                return;
            }

            string STR = Strings.Trim(hCode);

            // This switch has no default, so an hCode outside the listed values leaves mCode,
            // ehCode and emCode exactly as the caller passed them.
            switch (STR)
            {
                case "01":
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    // The comparison is an ordinal string comparison, not a numeric one. Thus "35"
                    // and "4" both count as at least "30" and become "99", while "25" keeps emCode
                    // "02".
                    if (Operators.CompareString(Strings.Trim(mCode), "30", false) >= 0)
                    {
                        mCode = "99";
                        emCode = Strings.Trim(mCode);
                    }
                    // ehCode takes the trimmed incoming hCode, which this branch never changes.
                    ehCode = Strings.Trim(hCode);
                    break;

                case "02":
                    {
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        string STR1 = Strings.Trim(mCode);
                        // An mCode not listed here is kept, and emCode keeps the first-character
                        // value computed just above. For example, "20" gives emCode "02".
                        switch (STR1)
                        {
                            case "13":
                                mCode = "14";
                                emCode = Strings.Trim(mCode);
                                break;

                            case "50":
                            case "60":
                            case "70":
                            case "80":
                                mCode = "99";
                                emCode = Strings.Trim(mCode);
                                break;

                            case "90":
                            case "91":
                            case "92":
                            case "93":
                                // After remapping to "40", emCode is recomputed from the new first
                                // character rather than set to the whole code.
                                mCode = "40";
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                break;

                            case "95":
                                mCode = "11";
                                emCode = Strings.Trim(mCode);
                                break;
                        }
                        ehCode = Strings.Trim(hCode);
                        break;
                    }

                case "03":
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");

                    string l1 = Strings.Trim(mCode);
                    // Every case here, default included, replaces both mCode and emCode, so only
                    // "10", "15", "22", "40" and "41" avoid becoming "99".
                    switch (l1)
                    {
                        case "10":
                            mCode = "10";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;

                        case "15":
                        case "22":
                            mCode = "20";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;

                        case "40":
                        case "41":
                            // Codes "40" and "41" move the item under hCode "04" with mCode "50",
                            // the same target used for hCode "06" and "07".
                            hCode = "04";
                            mCode = "50";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;

                        default:
                            mCode = "99";
                            emCode = Strings.Trim(mCode);
                            break;
                    }
                    // ehCode is read after the inner switch, so the "40"/"41" case reports "04"
                    // rather than the incoming "03".
                    ehCode = Strings.Trim(hCode);
                    break;

                case "04":
                    // hCode "04" keeps its mCode unchanged and only derives the two output codes.
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "05":
                    // mCode becomes the string "10", so emCode is derived from its first character
                    // "1".
                    mCode = Conversions.ToString(10);
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "06":
                case "07":
                    // Both "06" and "07" are folded into hCode "04" with mCode "50" before the
                    // outputs are derived.
                    hCode = "04";
                    mCode = "50";
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "15":
                    {
                        string STR4 = Strings.Trim(mCode);
                        // The first branch and the final else assign the same pair, so every mCode
                        // except "40" ends as hCode "04" with mCode "50". A "40" becomes hCode
                        // "01" with mCode "30".
                        if (Operators.CompareString(STR4, "70", false) == 0 || Operators.CompareString(STR4, "80", false) == 0 || Operators.CompareString(STR4, "81", false) == 0 || Operators.CompareString(STR4, "83", false) == 0 || Operators.CompareString(STR4, "84", false) == 0)
                        {
                            hCode = "04";
                            mCode = "50";
                        }
                        else if (Operators.CompareString(STR4, "40", false) == 0)
                        {
                            hCode = "01";
                            mCode = "30";
                        }
                        else
                        {
                            hCode = "04";
                            mCode = "50";
                        }
                        // Both outputs are derived after the reassignment, so they reflect the new
                        // codes. For example, "40" yields ehCode "01" and emCode from the first
                        // character "3".
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    }
            }
        }

    }
}

/*
 * Normalizes a pair of item codes (hCode, mCode) and derives a second pair (ehCode, emCode) from
 * them, writing every result back through ref parameters. EDIJaboHMCodeSeek takes one of two
 * paths. When Gu is "7", the private helper jaboHangMok collapses mCode to "10", "20" or "30"
 * using the original hCode, and the outputs are then fixed around hCode "12". Otherwise a switch
 * on the trimmed hCode rewrites mCode, and sometimes hCode, before setting ehCode and emCode. In
 * most branches emCode comes from the first character of the final mCode, converted by
 * modCommon.myVal and formatted with the "00" pattern.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Maps an hCode/mCode pair to "10", "20" or "30" for hCode "01" through "12". For example,
        /// ("03","22") gives "10", ("03","23") gives "20" and ("09","40") gives "30". Any other
        /// hCode returns mCode unchanged and untrimmed. Both codes are compared after trimming,
        /// except the "02" prefix test.
        /// </summary>
        private static string jaboHangMok(string hCode, string mCode)
        {
            string returnValue;
            switch ((Strings.Trim(hCode) ?? ""))
            {
                // hCode "01" ignores mCode entirely.
                case "01":

                    returnValue = "30";
                    break; 
                case "02":
                    // Strings.Left looks at the raw first character without trimming, so "95"
                    // gives "10", while " 95" with a leading space falls through to "30".
                    if (Strings.Left(mCode, 1) == "9")
                    {
                        returnValue = "10";
                    }
                    else
                    {
                        returnValue = "30";

                    }

                    break; 
                // Unlisted mCodes for hCode "03" and "04" default to "20"; all later groups
                // default to "30".
                case "03":
                    switch ((Strings.Trim(mCode) ?? ""))
                    {
                        case "15":
                            returnValue = "10";
                            break; 
                        case "22":
                            returnValue = "10";
                            break; 
                        case "25":
                            returnValue = "10";
                            break; 
                        case "35":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "20";
                            break;
                    }

                    break; 
                case "04":
                    switch ((Strings.Trim(mCode) ?? ""))
                    {
                        case "15":
                            returnValue = "10";
                            break; 
                        case "25":
                            returnValue = "10";
                            break; 
                        case "35":
                            returnValue = "10";
                            break; 
                        case "41":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "20";
                            break;
                    }

                    break; 
                // The three hCodes share one table, in which only mCode "11" maps to "10".
                case "05":
                case "06":
                case "07":
                    switch ((Strings.Trim(mCode) ?? ""))
                    {
                        case "11":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "30";
                            break;
                    }

                    break; 
                case "08":
                    switch ((Strings.Trim(mCode) ?? ""))
                    {
                        case "11":
                            returnValue = "10";
                            break; 
                        case "21":
                            returnValue = "10";
                            break; 
                        case "31":
                            returnValue = "10";
                            break; 
                        case "32":
                            returnValue = "10";
                            break; 
                        case "41":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "30";
                            break;
                    }

                    break;
                case "09":
                    switch (Strings.Trim(mCode) ?? "")
                    {
                        case "11":
                        case "12":
                        case "13":
                        case "21":
                        case "23":
                        case "24":
                        case "25":
                        case "26":
                        case "27":
                        case "28":
                        case "29":
                        case "31":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "30";
                            break;
                    }

                    break; 
                case "10":
                    switch (Strings.Trim(mCode) ?? "")
                    {
                        case "11":
                        case "12":
                        case "13":
                        case "14":
                        case "22":
                        case "21":
                        case "30":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "30";
                            break;
                    }

                    break; 
                case "11":
                    switch (Strings.Trim(mCode) ?? "")
                    {
                        case "11":
                        case "12":
                        case "13":
                        case "14":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "30";
                            break;
                    }

                    break; 
                case "12":
                    switch (Strings.Trim(mCode) ?? "")
                    {
                        case "11":
                        case "12":
                        case "13":
                            returnValue = "10";
                            break;
                        default:
                            returnValue = "30";
                            break;
                    }

                    break;
                // Unknown hCodes, including "13" and empty, pass mCode through so the caller's
                // code survives.
                default:
                    returnValue = mCode;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Rewrites hCode and mCode in place and fills ehCode and emCode. Inside the body only Gu,
        /// sutakGu, hCode and mCode are consulted. If the trimmed hCode matches no case and Gu is
        /// not "7", all four ref codes are left exactly as the caller passed them.
        /// </summary>
        public static void EDIJaboHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, [Optional, DefaultParameterValue(0d)] ref double Kumak1, [Optional, DefaultParameterValue(0d)] ref double Kumak2, [Optional, DefaultParameterValue(0d)] ref double Kumak3, [Optional, DefaultParameterValue(0d)] ref double Kumak4, [Optional, DefaultParameterValue("0")] ref string U100, [Optional, DefaultParameterValue("")] string Yakgu, [Optional, DefaultParameterValue("")] ref string Gu, [Optional, DefaultParameterValue("")] ref string Gasan, string sutakGu = "", string yCode = "", string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            if (Strings.Trim(Gu) == "7")
            {

                // jaboHangMok must run before hCode is overwritten below, because it selects its
                // table by the caller's hCode. For example, ("08","32") yields mCode "10", and
                // emCode then becomes the "00"-formatted myVal of "1".
                mCode = jaboHangMok(hCode, mCode);

                hCode = "12";
                ehCode = "11";
                // emCode is derived from the already-remapped mCode, not the incoming one.
                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
            }
            else
            {
                switch ((Strings.Trim(hCode) ?? ""))
                {
                    case "01":
                        // This is an ordinal string comparison, not a numeric one. "45" and "9"
                        // both count as at least "40" ('9' sorts after '4') and become "30", while
                        // "100" and "39" are left as they are.
                        if (string.CompareOrdinal(Strings.Trim(mCode), "40") >= 0)
                        {
                            mCode = "30";
                        }

                        // ehCode keeps the trimmed incoming hCode; only mCode may have been
                        // capped.
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "02":
                        // emCode is computed from the original mCode first, so the default branch
                        // keeps that first-digit value. The cases below overwrite it together with
                        // mCode.
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        switch (Strings.Trim(mCode) ?? "")
                        {
                            case "13":
                                mCode = "14";
                                emCode = "14";
                                break;
                            case "50":
                            case "60":
                            case "70":
                            case "80":
                                mCode = "99";
                                // Trim of the literal just assigned, so emCode becomes "99" rather
                                // than a first-digit value.
                                emCode = Strings.Trim(mCode);
                                break;
                            case "90":
                            case "91":
                            case "92":
                            case "93":
                                mCode = "10";
                                emCode = "10";
                                break;
                            case "95":
                                mCode = "11";
                                emCode = "11";
                                break;
                            default:
                                break;
                        }

                        // Assigned after the inner switch, although for "02" hCode is never
                        // changed here.
                        ehCode = Strings.Trim(hCode);
                        break;
                    case "03":
                        // Same ordinal cap as hCode "01", so for example "50" becomes "30" before
                        // emCode takes its first digit.
                        if (string.CompareOrdinal(Strings.Trim(mCode), "40") >= 0)
                        {
                            mCode = "30";
                        }

                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "04":
                        // Every mCode for hCode "04" becomes "10" regardless of input.
                        mCode = "10";
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "05":
                    case "06":
                    case "07":
                        // Conversions.ToString(10) produces the text "10", matching the literal
                        // used by the neighbouring cases.
                        mCode = Conversions.ToString(10);
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "08":
                        // As with "02", this pre-computed emCode survives only for mCodes not
                        // listed below.
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        switch (Strings.Trim(mCode) ?? "")
                        {
                            case "10":
                            case "11":
                            case "12":
                            case "13":
                            case "20":
                            case "21":
                            case "22":
                            case "23":
                            case "24":
                            case "26":
                            case "27":
                            case "28":
                            case "29":
                            case "51":
                                mCode = "10";
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                break;
                            case "30":
                            case "31":
                            case "32":
                                // These mCodes move the item to hCode "04". Because ehCode is
                                // assigned after the switch, ehCode becomes "04" as well, and
                                // emCode is "99".
                                hCode = "04";
                                mCode = "99";
                                emCode = Strings.Trim(mCode);
                                break;
                            case "40":
                            case "41":
                                // "40" and "41" are capped to "30", mirroring the ordinal cap used
                                // for hCode "01" and "03".
                                mCode = "30";
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                break;
                            default:
                                break;
                        }

                        ehCode = Strings.Trim(hCode);
                        break;
                    case "09":
                        // The `|` operator evaluates both comparisons; mCode "30" or "31" moves
                        // the item to hCode "10" with mCode "11", so ehCode becomes "10".
                        if (Strings.Trim(mCode) == "30" | Strings.Trim(mCode) == "31")
                        {
                            hCode = "10";
                            mCode = "11";
                        }
                        else if (Strings.Trim(sutakGu) == "L")
                        {
                            mCode = "20";
                        }
                        else
                        {
                            mCode = "10";
                        }

                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "10":
                        // Ordinal comparison splits at "20", so "15" and "" become "10" while "25"
                        // and "3" become "20".
                        if (string.CompareOrdinal(Strings.Trim(mCode), "20") < 0)
                        {
                            mCode = "10";
                        }
                        else
                        {
                            mCode = "20";
                        }

                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "11":
                        mCode = "10";
                        // ehCode is the fixed letter "S" here instead of a copy of hCode; hCode
                        // "12" below shares it.
                        ehCode = "S";
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "12":
                        // hCode "12" is folded into "11" but keeps distinct mCodes "20" or "30",
                        // whereas hCode "11" always gets "10".
                        hCode = "11";
                        // Same ordinal split at "20" as hCode "10", but shifted up one step: "15"
                        // becomes "20", and "20" or higher becomes "30".
                        if (string.CompareOrdinal(Strings.Trim(mCode), "20") < 0)
                        {
                            mCode = "20";
                        }
                        else
                        {
                            mCode = "30";
                        }

                        ehCode = "S";
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "14":
                        mCode = "10";
                        // hCode stays "14" while ehCode is the fixed letter "L".
                        ehCode = "L";
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    case "15":
                        // Every path reassigns hCode. Only mCode "30" and "40" go to ("01","30");
                        // the listed group and the default both produce ("06","11").
                        switch (Strings.Trim(mCode) ?? "")
                        {
                            case "20":
                            case "21":
                            case "22":
                            case "70":
                            case "80":
                            case "81":
                            case "82":
                            case "83":
                                hCode = "06";
                                mCode = "11";
                                break;
                            case "30":
                            case "40":
                                hCode = "01";
                                mCode = "30";
                                break;
                            default:
                                hCode = "06";
                                mCode = "11";
                                break;
                        }

                        // Read after the switch, so ehCode reflects the rewritten hCode, "06" or
                        // "01", not "15".
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    // Unlisted hCodes leave hCode, mCode, ehCode and emCode exactly as the caller
                    // passed them.
                    default:
                        break;
                }
            }
        }
    }
}

/*
 * Maps an item's internal head and middle codes (hCode, mCode) to EDI head and middle codes
 * (ehCode, emCode), rewriting hCode and mCode in place and, for Gu "2" and "3", moving an amount
 * between the Kumak fields. The Gu value is tested first: "2" and "3" have their own paths, and
 * "A", "B", "D" and "E" apply only when the upper-cased modCommon.WSREC.EdiDir string is at least
 * a threshold. Every other case falls through to a switch on the trimmed hCode. Most paths derive
 * emCode the same way: the value myVal returns for the first character of mCode, formatted with
 * "00". The second method forwards its arguments to a longer overload.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix {
    public partial class clsCalcModule {

        public static void EDIHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            string thisMCode;
            // Gu "2" path. mCode is replaced through bigupHangMok before hCode is overwritten with
            // "18", so bigupHangMok still receives the caller's original hCode; swapping these two
            // lines would change its input.
            if (Strings.Trim(Gu) == "2")
            {
                mCode = bigupHangMok(hCode, mCode);
                hCode = "18";

                // dbSde is upper-cased, so both "c" and "C" skip the amount move. Both branches of
                // the "30" test assign alike: Gasan "1" copies Kumak4 into Kumak1, and any other
                // Gasan, including empty, copies it into Kumak2.
                if (Strings.UCase(dbSde) != "C")
                {
                    thisMCode = Strings.Trim(mCode);
                    if (thisMCode == "30")
                    {
                        if (Gasan == "1")
                        {
                            Kumak1 = Kumak4;
                        }
                        else
                        {
                            Kumak2 = Kumak4;
                        }
                    }
                    else if (Gasan == "1")
                    {
                        Kumak1 = Kumak4;
                    }
                    else
                    {
                        Kumak2 = Kumak4;
                    }
                }

                ehCode = "W";
                // emCode comes from the first character of the new mCode. For example, if mCode is
                // "31" and myVal yields 3, formatting with "00" gives "03".
                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                // Kumak4 is cleared even when dbSde is "C" and nothing was copied, so on this path
                // the caller always gets Kumak4 back as zero.
                Kumak4 = 0;
                return;
            }

            // Gu "3" path. It mirrors Gu "2" but uses Kumak3 as the amount that is moved and
            // cleared.
            if (Strings.Trim(Gu) == "3")
            {
                // CompareString with false is an ordinal string comparison, and | and & evaluate
                // every operand. EdiDir "081" sorts below "082" and takes this branch. With EdiDir
                // "090", Gongsang "4" and U100 "0" also take it, while Gongsang "4" with U100 "1"
                // goes to the else branch.
                if (Operators.CompareString(Strings.UCase(modCommon.WSREC.EdiDir), "082", false) < 0 |
                        ((Strings.Trim(Gongsang) == "4" | Strings.Trim(Gongsang) == "7") &
                            Strings.Trim(U100) != "1"))
                {
                    mCode = bigupHangMok(hCode, mCode);
                    hCode = "17";

                    if (Strings.UCase(dbSde) != "C")
                    {
                        thisMCode = Strings.Trim(mCode);
                        if (thisMCode == "30")
                        {
                            if (Gasan == "1")
                            {
                                Kumak1 = Kumak3;
                            }
                            else
                            {
                                Kumak2 = Kumak3;
                            }
                        }
                        else if (Gasan == "1")
                        {
                            Kumak1 = Kumak3;
                        }
                        else
                        {
                            Kumak2 = Kumak3;
                        }
                    }

                    ehCode = "V";
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    Kumak3 = 0;
                }
                else
                {
                    // Else branch: hCode becomes "16" and mCode is chosen from Yakgu alone,
                    // without calling bigupHangMok. Yakgu "1"/"2" gives "30", "3"/"4" gives "10",
                    // and anything else, including empty, gives "20".
                    hCode = "16";

                    switch (Strings.Trim(Yakgu))
                    {
                        case "1":
                        case "2":
                            mCode = "30";
                            break;

                        case "3":
                        case "4":
                            mCode = "10";
                            break;

                        default:
                            mCode = "20";
                            break;
                    }

                    if (Strings.UCase(dbSde) != "C")
                    {
                        thisMCode = Strings.Trim(mCode);
                        if (thisMCode == "30")
                        {
                            if (Gasan == "1")
                            {
                                Kumak1 = Kumak3;
                            }
                            else
                            {
                                Kumak2 = Kumak3;
                            }
                        }
                        else if (Gasan == "1")
                        {
                            Kumak1 = Kumak3;
                        }
                        else
                        {
                            Kumak2 = Kumak3;
                        }
                    }

                    // With the mCode chosen above, emCode becomes "03", "01" or "02" respectively,
                    // provided myVal turns the leading digit into its number.
                    ehCode = "U";
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    Kumak3 = 0;
                }

                return;
            }

            // Gu is upper-cased but not trimmed here, unlike the Gu "2" and "3" tests. So "a"
            // matches but " A" does not. An EdiDir below "087" skips this block and continues to
            // the hCode switch.
            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.EdiDir), "087", false) >= 0 & Strings.UCase(Gu) == "A")
            {
                // In the A, B, D and E blocks, hCode is always "13" and ehCode is the letter
                // itself. The tens digit of mCode is 1, 2, 3 or 4 by letter, and the units digit
                // comes from Yakgu: 3 for "1"/"2", 1 for "3"/"4", 2 otherwise. emCode is "0"
                // followed by that same units digit.
                hCode = "13";
                ehCode = "A";

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        mCode = "13";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "11";
                        emCode = "01";
                        break;

                    default:
                        mCode = "12";
                        emCode = "02";
                        break;
                }

                return;
            }

            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.EdiDir), "087", false) >= 0 & Strings.UCase(Gu) == "B")
            {
                hCode = "13";
                ehCode = "B";

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        mCode = "23";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "21";
                        emCode = "01";
                        break;

                    default:
                        mCode = "22";
                        emCode = "02";
                        break;
                }

                return;
            }

            // D and E require EdiDir of at least "089", a higher threshold than A and B. With
            // EdiDir "088", Gu "D" falls through to the hCode switch.
            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.EdiDir), "089", false) >= 0 & Strings.UCase(Gu) == "D")
            {
                hCode = "13";
                ehCode = "D";

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        mCode = "33";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "31";
                        emCode = "01";
                        break;

                    default:
                        mCode = "32";
                        emCode = "02";
                        break;
                }

                return;
            }

            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.EdiDir), "089", false) >= 0 & Strings.UCase(Gu) == "E")
            {
                hCode = "13";
                ehCode = "E";

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        mCode = "43";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "41";
                        emCode = "01";
                        break;

                    default:
                        mCode = "42";
                        emCode = "02";
                        break;
                }

                return;
            }

            // Reached for any Gu other than "2" or "3", and for A/B/D/E when EdiDir is below the
            // threshold. ehCode is usually the trimmed hCode, but the hCode variable itself stays
            // untrimmed unless a case assigns it.
            string currentHCode = Strings.Trim(hCode);
            switch (currentHCode)
            {
                case "01":
                    // The comparison is ordinal, so "45" and even "5" count as at least "40" and
                    // become "30", giving emCode "03". "100" sorts below "40" and is kept as is.
                    if (Operators.CompareString(Strings.Trim(mCode), "40", false) >= 0)
                    {
                        mCode = "30";
                    }
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "02":
                    ehCode = Strings.Trim(hCode);
                    string thisMCodeForHCode = Strings.Trim(mCode);
                    // The specific values must be tested before the ">= 50" rule, because "90" to
                    // "95" also sort above "50". "94" is not listed, so it reaches that rule and
                    // gets emCode "99" instead of "10" or "11".
                    if (thisMCodeForHCode == "90" || thisMCodeForHCode == "91" ||
                        thisMCodeForHCode == "92" || thisMCodeForHCode == "93")
                    {
                        mCode = "99";
                        emCode = "10";
                    }
                    else if (thisMCodeForHCode == "95")
                    {
                        mCode = "99";
                        emCode = "11";
                    }
                    else if (thisMCodeForHCode == "16")
                    {
                        mCode = "99";
                        emCode = "99";
                    }
                    else if (Operators.CompareString(thisMCodeForHCode, "50", false) >= 0)
                    {
                        mCode = "99";
                        emCode = "99";
                    }
                    else
                    {
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    }
                    break;

                case "03":
                    ehCode = Strings.Trim(hCode);
                    if (Operators.CompareString(Strings.Trim(mCode), "40", false) >= 0)
                    {
                        mCode = "99";
                        emCode = "99";
                    }
                    else
                    {
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    }
                    break;

                case "04":
                    ehCode = Strings.Trim(hCode);
                    // Only values strictly above "60" become "99". "60" itself and every lower
                    // value are forced to mCode "10", so emCode becomes "01".
                    if (Operators.CompareString(Strings.Trim(mCode), "60", false) > 0)
                    {
                        mCode = "99";
                        emCode = "99";
                    }
                    else
                    {
                        mCode = "10";
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    }
                    break;

                case "05":
                case "06":
                case "07":
                    // Conversions.ToString(10) yields "10", so hCode "05" to "07" always end with
                    // mCode "10" and emCode "01".
                    mCode = Conversions.ToString(10);
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "08":
                    ehCode = Strings.Trim(hCode);
                    string mCodeVal = Strings.Trim(mCode);

                    // For hCode "08", mCode selects the outcome. The listed values all normalise
                    // to "10", and unlisted ones such as "25", "50" or an empty string fall to the
                    // default, which gives "99"/"99".
                    switch (mCodeVal)
                    {
                        case "10":
                        case "11":
                        case "12":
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
                        case "52":
                            mCode = "10";
                            ehCode = "08";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;

                        case "13":
                            // Sw23 is compared after upper-casing, so "y" also reroutes the item
                            // to hCode "15" with ehCode "T". Otherwise the item stays "08" with
                            // the same mCode "10".
                            if (Strings.UCase(Sw23) == "Y")
                            {
                                hCode = "15";
                                mCode = "10";
                                ehCode = "T";
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            }
                            else
                            {
                                mCode = "10";
                                ehCode = Strings.Trim(hCode);
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            }
                            break;

                        case "30":
                        case "31":
                        case "32":
                            // Middle codes "30" to "32" move the item to head code "04". ehCode is
                            // read after this assignment, so it becomes "04" rather than "08".
                            hCode = "04";
                            mCode = "99";
                            ehCode = Strings.Trim(hCode);
                            emCode = "99";
                            break;

                        case "40":
                            // Both "40" and "41" keep the head code and lower mCode by ten. Both
                            // leading digits are 3, so either one ends with emCode "03".
                            mCode = "30";
                            ehCode = Strings.Trim(hCode);
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;

                        case "41":
                            mCode = "31";
                            ehCode = Strings.Trim(hCode);
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;

                        default:
                            mCode = "99";
                            ehCode = Strings.Trim(hCode);
                            emCode = "99";
                            break;
                    }
                    break;

                case "09":
                    // sutakGu is upper-cased, so "l" also gives mCode "20" and emCode "02". Any
                    // other value, including empty, gives "11" and "01".
                    if (Strings.UCase(sutakGu) == "L")
                    {
                        mCode = "20";
                    }
                    else
                    {
                        mCode = "11";
                    }
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "10":
                    // hCode "10" leaves mCode untouched; only the EDI codes are derived.
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;

                case "11":
                    // hCode "11" and "12" share ehCode "S" and both force mCode to "10". They
                    // differ only in emCode: "01" for "11", and for "12" either "03" when mCode
                    // was "20" to "23" or "02" otherwise.
                    mCode = "10";
                    ehCode = "S";
                    emCode = "01";
                    break;

                case "12":
                    string mCode12 = Strings.Trim(mCode);
                    if (mCode12 == "20" || mCode12 == "21" || mCode12 == "22" || mCode12 == "23")
                    {
                        mCode = "10";
                        ehCode = "S";
                        emCode = "03";
                    }
                    else
                    {
                        mCode = "10";
                        ehCode = "S";
                        emCode = "02";
                    }
                    break;

                case "14":
                    // hCode "14" keeps both hCode and mCode. For mCode "20" to "22", emCode comes
                    // from the leading digit, giving "02"; any other mCode gets "01".
                    ehCode = "L";
                    string mCode14 = Strings.Trim(mCode);
                    if (mCode14 == "20" || mCode14 == "21" || mCode14 == "22")
                    {
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    }
                    else
                    {
                        emCode = "01";
                    }
                    break;

                default:
                    // Any trimmed hCode not listed, such as "13" or "16", simply copies into
                    // ehCode, and mCode is left unchanged.
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;
            }
        }

        /// <summary>
        /// The np variant without the date and npNot options: the NP rules with Ymd "" and npNot "0".
        /// </summary>
        public static void EDINpHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "", string npAddSuga = "0", string infectSupervision = "0", string safeSupervision = "0")
        {
            // hCode, mCode, the EDI codes, the four amounts, U100, Gu and Gasan are all passed on
            // by ref. So whatever the longer overload writes to them reaches this method's caller
            // unchanged.
            EDINpHMCodeSeek(dbSde, Yuhyung, Gongsang, ref hCode, ref mCode, ref ehCode, ref emCode, ref Kumak1, ref Kumak2, ref Kumak3, ref Kumak4, ref U100, Yakgu, ref Gu, ref Gasan, sutakGu, yCode, LTCDRG, notWDRG, tewonYak, Sw23, npAddSuga, infectSupervision, safeSupervision, "", "0");
        }
    }
}

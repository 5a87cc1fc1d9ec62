/*
 * Turns an item's incoming code pair (hCode, mCode) into a second pair (ehCode, emCode), and
 * rewrites hCode, mCode and some amounts in place through ref parameters. Gu is tested first, and
 * only when it picks no branch does the incoming hCode choose the mapping. The shared
 * modCommon.WSREC.EdiDir value decides whether some of the Gu branches apply. In most branches
 * notWDRG equal to "1" selects a detailed mapping. Any other notWDRG value gives hCode "14",
 * ehCode "L" and a fixed mCode that emCode copies. Where an amount moves, Kumak3 or Kumak4 is
 * copied into Kumak1 or Kumak2 according to Gasan and then zeroed, so callers must read the Kumak
 * fields after the call.
 */
using ConvenientLib;
using cspModels;
using Dapper;
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// All results come back through the ref parameters. The optional strings default to empty,
        /// so a caller that omits notWDRG always gets the "14"/"L" result, and one that omits Sw23
        /// gets the non-"Y" handling of hCode "08" with mCode "13".
        /// </summary>
        public static void EDIWDRGHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode,
                                       ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4,
                                       ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode,
                                       string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // The order of tests matters: trimmed Gu "2", then trimmed Gu "3", then Gu "A"/"B"
            // gated on EdiDir "087" and Gu "D"/"E" gated on "089", and only then the hCode switch.
            // A Gu of "A" with EdiDir below "087" therefore falls through to the hCode mapping.
            if (Microsoft.VisualBasic.Strings.Trim(Gu) == "2")
            {
                //약제 병원간 이송료 세부산정
                if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                {
                    //큰항목 세팅
                    mCode = bigupHangMok(hCode, mCode);

                    // hCode is overwritten only after bigupHangMok has received the incoming hCode
                    // and mCode. Moving this line above that call would change the mCode it
                    // returns.
                    hCode = "18";

                    // UCase makes "c" match too. When dbSde is "C", no amount is copied, but
                    // Kumak4 is still zeroed below, so its value is lost to the caller.
                    if (Microsoft.VisualBasic.Strings.UCase(dbSde) != "C")
                    {
                        // Both arms of this switch do the same thing, so the target field depends
                        // only on Gasan and not on mCode.
                        switch (Microsoft.VisualBasic.Strings.Trim(mCode))
                        {
                            case "30":
                                // Gasan is compared without Trim, so only exactly "1" picks
                                // Kumak1, and " 1" or "" goes to Kumak2. For example, Kumak4 =
                                // 1500 and Gasan "1" give Kumak1 = 1500, and Kumak4 then becomes
                                // 0.
                                if (Gasan == "1")
                                    Kumak1 = Kumak4;
                                else
                                    Kumak2 = Kumak4;
                                break;
                            default:
                                if (Gasan == "1")
                                    Kumak1 = Kumak4;
                                else
                                    Kumak2 = Kumak4;
                                break;
                        }
                    }

                    ehCode = "W";

                    // emCode uses only the first character of the mCode returned by bigupHangMok,
                    // formatted to two digits. If myVal gives 3 for mCode "30", emCode is "03".
                    emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                    // Zeroing leaves the amount only in Kumak1 or Kumak2 once the call returns.
                    Kumak4 = 0;
                }
                else
                {
                    // Gu "2" items outside the notWDRG path use mCode "93", and emCode mirrors it.
                    hCode = "14";

                    mCode = "93";

                    ehCode = "L";

                    emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                }
            }
            else if (Microsoft.VisualBasic.Strings.Trim(Gu) == "3")
            {
                //산정특례(난치성질환자)
                if (string.CompareOrdinal(Microsoft.VisualBasic.Strings.UCase(modCommon.WSREC.EdiDir), "082") < 0 ||
                    (Microsoft.VisualBasic.Strings.Trim(Gongsang) == "4" ||
                    Microsoft.VisualBasic.Strings.Trim(Gongsang) == "7") && Microsoft.VisualBasic.Strings.Trim(U100) != "1")
                {
                    // Rare-disease special calculation under an EdiDir level below "082", or with
                    // Gongsang "4"/"7" without U100 "1". The amount comes from Kumak3, and as in
                    // the other branches, Kumak3 is cleared afterwards.
                    if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                    {
                        //큰항목 세팅
                        mCode = bigupHangMok(hCode, mCode);

                        // As in the Gu "2" branch, bigupHangMok sees the original hCode before it
                        // is replaced with "17". Here the amount comes from Kumak3 instead of
                        // Kumak4.
                        hCode = "17";

                        // When dbSde is "C", the copy is skipped, yet Kumak3 is still cleared
                        // afterwards.
                        if (Microsoft.VisualBasic.Strings.UCase(dbSde) != "C")
                        {
                            switch (Microsoft.VisualBasic.Strings.Trim(mCode))
                            {
                                case "30":
                                    if (Gasan == "1")
                                        Kumak1 = Kumak3;
                                    else
                                        Kumak2 = Kumak3;
                                    break;
                                default:
                                    if (Gasan == "1")
                                        Kumak1 = Kumak3;
                                    else
                                        Kumak2 = Kumak3;
                                    break;
                            }
                        }

                        ehCode = "V";

                        emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        Kumak3 = 0;
                    }
                    else
                    {
                        // Both Gu "3" sub-branches give the same result when notWDRG is not "1":
                        // mCode "92" with ehCode "L".
                        hCode = "14";

                        mCode = "92";

                        ehCode = "L";

                        emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                    }
                }
                else
                {
                    // This branch is reached when EdiDir compares ordinally at or above "082" and
                    // either Gongsang is neither "4" nor "7" or trimmed U100 is "1".
                    if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                    {
                        hCode = "16";
                        // mCode is replaced entirely from trimmed Yakgu, with no call to
                        // bigupHangMok. For example, Yakgu "3" gives hCode "16", mCode "10",
                        // ehCode "U" and emCode "10". Empty or unknown Yakgu gives "20".
                        switch (Microsoft.VisualBasic.Strings.Trim(Yakgu))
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

                        if (Microsoft.VisualBasic.Strings.UCase(dbSde) != "C")
                        {
                            switch (Microsoft.VisualBasic.Strings.Trim(mCode))
                            {
                                case "30":
                                    if (Gasan == "1")
                                        Kumak1 = Kumak3;
                                    else
                                        Kumak2 = Kumak3;
                                    break;
                                default:
                                    if (Gasan == "1")
                                        Kumak1 = Kumak3;
                                    else
                                        Kumak2 = Kumak3;
                                    break;
                            }
                        }

                        // Kumak3 is cleared whether or not dbSde skipped the copy.
                        Kumak3 = 0;

                        ehCode = "U";

                        // Unlike the "17" and "18" branches, emCode keeps the full two-character
                        // mCode ("30", "10" or "20") instead of a value derived from its first
                        // digit.
                        emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                    }
                    else
                    {
                        hCode = "14";

                        mCode = "92";

                        ehCode = "L";

                        emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                    }
                }
            }
            else if (string.CompareOrdinal(Microsoft.VisualBasic.Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 && Microsoft.VisualBasic.Strings.UCase(Gu) == "A")
            {
                // EdiDir is compared as an ordinal string, character by character, so "087" and
                // "090" qualify but "0865" does not. Gu is upper-cased but not trimmed, so "a"
                // matches and " A" does not. Gu "A", "B", "D" and "E" all end with the same
                // 14/L/94 codes.
                hCode = "14";

                ehCode = "L";

                mCode = "94";

                emCode = "94";
            }
            else if (string.CompareOrdinal(Microsoft.VisualBasic.Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 && Microsoft.VisualBasic.Strings.UCase(Gu) == "B")
            {
                hCode = "14";

                ehCode = "L";

                mCode = "94";

                emCode = "94";
            }
            else if (string.CompareOrdinal(Microsoft.VisualBasic.Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 && Microsoft.VisualBasic.Strings.UCase(Gu) == "D")
            {
                // Gu "D" and "E" need the later EdiDir threshold "089". With EdiDir "087" or
                // "088", they fall to the hCode switch.
                hCode = "14";

                ehCode = "L";

                mCode = "94";

                emCode = "94";
            }
            else if (string.CompareOrdinal(Microsoft.VisualBasic.Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 && Microsoft.VisualBasic.Strings.UCase(Gu) == "E")
            {
                hCode = "14";

                ehCode = "L";

                mCode = "94";

                emCode = "94";
            }
            else
            {
                // The incoming hCode is trimmed before matching. Any value not listed, including
                // empty, reaches the default and becomes 14/94.
                switch (Microsoft.VisualBasic.Strings.Trim(hCode))
                {
                    case "01":
                        // hCode "01" always takes the "14"/"L" result with mCode "81", whatever
                        // notWDRG says.
                        hCode = "14";

                        mCode = "81";

                        ehCode = "L";

                        emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        break;
                    case "02":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            // ehCode copies the trimmed hCode, which this path never changes, so
                            // it is "02".
                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            switch (Microsoft.VisualBasic.Strings.Trim(mCode))
                            {
                                // mCode "90" to "93" all collapse to mCode "99" with emCode "10".
                                // "95" gets emCode "11" instead.
                                case "90":
                                case "91":
                                case "92":
                                case "93":
                                    mCode = "99";

                                    emCode = "10";
                                    break;
                                case "95":
                                    mCode = "99";

                                    emCode = "11";
                                    break;
                                // This culture-sensitive string comparison catches any other mCode
                                // at or above "50". For example, "94" gives 99/99, while "45"
                                // falls to the default and keeps mCode "45" with emCode from "4".
                                case var @case when string.Compare(@case, "50") >= 0:
                                    mCode = "99";

                                    emCode = "99";
                                    break;
                                default:
                                    // mCode is left as given, and only emCode is derived from its
                                    // first character.
                                    emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                                    break;
                            }
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "82";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "03":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            // At or above "40" counts here, so "40" itself becomes 99/99. Lower
                            // codes keep mCode and derive emCode from its first digit.
                            if (string.Compare(Microsoft.VisualBasic.Strings.Trim(mCode), "40") >= 0)
                            {
                                mCode = "99";

                                emCode = "99";
                            }
                            else
                            {
                                emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                            }
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "83";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "04":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            // This test is strict, so "60" itself goes to the else branch and
                            // becomes mCode "10", and only "61" and above give 99/99.
                            if (string.Compare(Microsoft.VisualBasic.Strings.Trim(mCode), "60") > 0)
                            {
                                mCode = "99";

                                emCode = "99";
                            }
                            else
                            {
                                // mCode is replaced before emCode is computed, so emCode always
                                // derives from "10" in this branch, not from the incoming mCode.
                                mCode = "10";

                                emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                            }
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "84";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "05":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            // hCode "05", "06" and "07" share the same handling: mCode becomes
                            // "10", ehCode keeps hCode, and emCode derives from "1".
                            mCode = Convert.ToString(10);

                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "85";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "06":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            mCode = Convert.ToString(10);

                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "86";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "07":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            mCode = Convert.ToString(10);

                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "87";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "08":
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            // The listed codes keep mCode and derive emCode from its first digit.
                            // Unlisted codes such as "50" or an empty mCode reach the default and
                            // become 99/99.
                            switch (Microsoft.VisualBasic.Strings.Trim(mCode))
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
                                    ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                    emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                                    break;
                                // mCode "13" is rewritten to "10" either way. Only Sw23 "Y" (any
                                // case) also moves the item to hCode "15".
                                case "13":
                                    if (Microsoft.VisualBasic.Strings.UCase(Sw23) == "Y")
                                    {
                                        hCode = "15";

                                        mCode = "10";

                                        // ehCode is read after hCode changes, so it becomes "15"
                                        // rather than "08".
                                        ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                        emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                                    }
                                    else
                                    {
                                        mCode = "10";
                                        ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                        emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                                    } 

                                    break;
                                case "30":
                                case "31":
                                case "32":
                                    // hCode is changed to "04" and ehCode follows it. The hCode
                                    // "04" rules above do not run, because the switch has already
                                    // chosen this case.
                                    hCode = "04";

                                    mCode = "99";

                                    ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                    emCode = "99";
                                    break;
                                case "40":
                                    // "40" and "41" are shifted to "30" and "31", so emCode is
                                    // derived from "3" in both cases.
                                    mCode = "30";

                                    ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                    emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                                    break;
                                case "41":
                                    mCode = "31";

                                    ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                    emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                                    break;
                                default:
                                    mCode = "99";

                                    ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                                    emCode = "99";
                                    break;
                            }
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "88";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "09": //인지활동
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            // sutakGu is upper-cased but not trimmed, so "l" matches and " L" does
                            // not. The chosen mCode "20" or "11" then gives emCode from "2" or
                            // "1".
                            if (Microsoft.VisualBasic.Strings.UCase(sutakGu) == "L")
                            {
                                mCode = "20";
                            }
                            else
                            {
                                mCode = "11";
                            }

                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "89";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "10": //장애인인지
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            // For hCode "10", mCode passes through unchanged, and emCode takes its
                            // first digit.
                            ehCode = Microsoft.VisualBasic.Strings.Trim(hCode);

                            emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "90";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "11": //산소치료
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            // hCode stays "11", while the second pair switches to ehCode "S" with
                            // a fixed emCode "01".
                            mCode = "10";

                            ehCode = "S";

                            emCode = "01";
                        }
                        else
                        {
                            hCode = "14";

                            mCode = "91";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "12": //감염관리실시산정
                        if (Microsoft.VisualBasic.Strings.Trim(notWDRG) == "1")
                        {
                            // hCode stays "12". mCode "20" to "23" give emCode "03", and any other
                            // value, including empty, gives "02". mCode is "10" in every case.
                            switch (Microsoft.VisualBasic.Strings.Trim(mCode))
                            {
                                case "20":
                                case "21":
                                case "22":
                                case "23":
                                    mCode = "10";

                                    ehCode = "S";

                                    emCode = "03";
                                    break;
                                default:
                                    mCode = "10";

                                    ehCode = "S";

                                    emCode = "02";
                                    break;
                            }
                        }
                        else
                        {
                            // hCode "11" and "12" collapse to the same mCode "91" when notWDRG is
                            // not "1".
                            hCode = "14";

                            mCode = "91";

                            ehCode = "L";

                            emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        }

                        break;
                    case "14":
                        // Items already under hCode "14" keep hCode and mCode. Only the second
                        // pair is set, so mCode "94" gives emCode derived from "9" rather than
                        // "94".
                        ehCode = "L";

                        emCode = Microsoft.VisualBasic.Strings.Format(modCommon.myVal(Microsoft.VisualBasic.Strings.Left(mCode, 1)), "00");
                        break;
                    default:
                        // Every other hCode falls here, including values such as "13", "15" or
                        // empty, and takes the same codes as the Gu "A"/"B"/"D"/"E" branches.
                        hCode = "14";

                        mCode = "94";

                        ehCode = "L";

                        emCode = Microsoft.VisualBasic.Strings.Trim(mCode);
                        break;
                }
            }
        }
    }
}

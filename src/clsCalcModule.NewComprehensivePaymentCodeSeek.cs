/*
 * Turns an item's codes (hCode, mCode) and its classification Gu into output codes, overwriting
 * hCode, mCode, ehCode and emCode in place through ref parameters. Gu "2" and "3" are handled
 * first: mCode is remapped, and an amount in Kumak4 or Kumak3 is moved into Kumak1 or Kumak2,
 * after which the source is zeroed. Gu A, B, D and E are enabled by the EdiDir setting in
 * modCommon.WSREC and receive fixed codes derived from Yakgu. Every other call falls through to a
 * switch on hCode, where flags such as npAddSuga, tewonYak, safeSupervision and npNot send some
 * items to hCode "19" with ehCode "X". Every path sets ehCode and emCode, and each early return
 * means only one rule set applies per call.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using FarPoint.Win.Spread;
using lanviNix;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Callers must put the current item's codes in hCode and mCode, because every path
        /// overwrites ehCode and emCode and most paths also rewrite mCode. Flag parameters are
        /// strings compared with "1" or "Y", so any other value, including the defaults, counts as
        /// off. A dbSde of "C", in either case, skips the amount moves, but the source amount is
        /// still zeroed.
        /// </summary>
        public static void EDINpHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref Double Kumak1, ref Double Kumak2, ref Double Kumak3, ref Double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "", string npAddSuga = "0", string infectSupervision = "0", string safeSupervision = "0", string Ymd = "", string npNot = "0") //신포괄 경우 코드도출방법 변경
        {
            // 응급종합  2
            if (Strings.Trim(Gu) == "2")  // 중증(경증)구분
            {
                // bigupHangMok receives the incoming hCode before the next line replaces it with
                // "18"; swapping these two lines would pass "18" instead.
                mCode = bigupHangMok(hCode, mCode); //중증일 경우에 경증항목으로 바꿈
                hCode = "18";
                // When dbSde is "C", Kumak1 and Kumak2 stay as they were, yet Kumak4 is still
                // cleared at the end of this block, so that amount is dropped.
                if (Strings.UCase(dbSde) != "C")
                {
                    // Both arms of this switch do the same thing, so the target depends only on
                    // Gasan. Gasan is compared untrimmed: exactly "1" sends the amount to Kumak1,
                    // and anything else, including " 1", sends it to Kumak2.
                    switch (Strings.Trim(mCode))
                    {
                        case "30":
                            if (Gasan == "1")
                            {
                                Kumak1 = Kumak4;
                            }
                            else
                            {
                                Kumak2 = Kumak4;
                            }
                            break;
                        default:
                            if (Gasan == "1")
                            {
                                Kumak1 = Kumak4;
                            }
                            else
                            {
                                Kumak2 = Kumak4;
                            }
                            break;
                    }
                }
                ehCode = "W";
                // emCode uses only the first character of mCode, passed through myVal and
                // formatted with the "00" pattern, so mCode "30" and "31" yield the same emCode.
                // The same expression recurs throughout the method.
                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                // Clearing Kumak4 after the copy means the caller reads the amount back in only
                // one of Kumak1 or Kumak2.
                Kumak4 = 0;
                // Returning here skips the Gu A to E blocks and the hCode switch, so none of the
                // switch's rules ever apply to Gu "2".
                return;
            }

            // 응급중증  3
            if (Strings.Trim(Gu) == "3")
            {
                // 달력에 맞춰서..
                if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "082") < 0
                    || ((Strings.Trim(Gongsang) == "4" || Strings.Trim(Gongsang) == "7") && Strings.Trim(U100) != "1")
                    || string.CompareOrdinal(Strings.UCase(Ymd), "20231001") < 0)
                {
                    // This first mapping is chosen in three cases: EdiDir sorts before "082",
                    // Gongsang is "4" or "7" with U100 not "1", or Ymd sorts before "20231001".
                    // The comparisons are ordinal string comparisons, so the default empty Ymd
                    // also sorts first and lands here. For example, EdiDir "085", Gongsang "1" and
                    // Ymd "20231115" reach the else branch instead. bigupHangMok is called before
                    // hCode becomes "17" for the same reason as above.
                    mCode = bigupHangMok(hCode, mCode); //중증일 경우에 경증항목으로 바꿈
                    hCode = "17";
                    if (Strings.UCase(dbSde) != "C")
                    {
                        // In this block the amount comes from Kumak3 rather than Kumak4, with the
                        // same Gasan rule deciding between Kumak1 and Kumak2.
                        switch (Strings.Trim(mCode))
                        {
                            case "30":
                                if (Gasan == "1")
                                {
                                    Kumak1 = Kumak3;
                                }
                                else
                                {
                                    Kumak2 = Kumak3;
                                }
                                break;
                            default:
                                if (Gasan == "1")
                                {
                                    Kumak1 = Kumak3;
                                }
                                else
                                {
                                    Kumak2 = Kumak3;
                                }
                                break;
                        }
                    }
                    ehCode = "V";
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                }
                else
                {
                    // This mapping ignores bigupHangMok and derives mCode from Yakgu. Yakgu "1" or
                    // "2" gives "30", "3" or "4" gives "10", and anything else, including blank,
                    // gives "20". So Yakgu "4" yields mCode "10", and emCode is then built from
                    // "1".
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
                        switch (Strings.Trim(mCode))
                        {
                            case "30":
                                if (Gasan == "1")
                                {
                                    Kumak1 = Kumak3;
                                }
                                else
                                {
                                    Kumak2 = Kumak3;
                                }
                                break;
                            default:
                                if (Gasan == "1")
                                {
                                    Kumak1 = Kumak3;
                                }
                                else
                                {
                                    Kumak2 = Kumak3;
                                }
                                break;
                        }
                    }
                    ehCode = "U";
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                }
                // Kumak3 is cleared on both branches, so the Gu "3" amount ends up only in Kumak1
                // or Kumak2, or nowhere when dbSde is "C".
                Kumak3 = 0;
                return;
            }

            // Gu A applies only when EdiDir sorts at or after "087". Gu is upper-cased but not
            // trimmed, so "a" matches and " A" does not. With an earlier EdiDir, Gu "A" falls
            // through to the hCode switch below. The single & evaluates both sides, which only
            // costs an extra comparison here.
            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 & Strings.UCase(Gu) == "A")
            {
                // 응급코드
                hCode = "13";
                //응급A
                ehCode = "A";
                // The tens digit of mCode identifies the Gu letter (A 1, B 2, D 3, E 4). The ones
                // digit follows Yakgu: "1" or "2" gives 3, "3" or "4" gives 1, and other values
                // give 2. emCode is "0" followed by that ones digit, so Gu "A" with Yakgu "2"
                // gives mCode "13" and emCode "03". No amount is moved for these letters.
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

            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 & Strings.UCase(Gu) == "B")
            {
                // 응급코드
                hCode = "13";
                //응급B
                ehCode = "B";
                // Same scheme with tens digit 2: Yakgu "3" gives mCode "21" and emCode "01".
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

            // Gu D and E need EdiDir at or after "089", a higher threshold than A and B. With
            // EdiDir "088", Gu "A" and "B" are handled above, while Gu "D" and "E" fall through to
            // the hCode switch.
            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 & Strings.UCase(Gu) == "D")
            {
                // 응급코드
                hCode = "13";
                //응급D
                ehCode = "D";
                // Tens digit 3: Yakgu blank gives mCode "32" and emCode "02".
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

            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 & Strings.UCase(Gu) == "E")
            {
                // 응급코드
                hCode = "13";
                //응급E
                ehCode = "E";
                // Tens digit 4: Yakgu "1" gives mCode "43" and emCode "03".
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

            // Reached only when no Gu block returned, and hCode is compared trimmed. Some branches
            // move the item to hCode "19" with ehCode "X" and a fixed or recomputed emCode; the
            // others keep the item's own hCode as ehCode.
            switch (Strings.Trim(hCode))
            {
                case "01":
                    //진단검사
                    ehCode = Strings.Trim(hCode);
                    switch (Strings.Trim(mCode))
                    {
                        case "22":
                        case "34":
                        case "35":
                            hCode = "19";
                            mCode = "10";
                            ehCode = "X";
                            // mCode is replaced before emCode is computed, so emCode is built from
                            // "10", not from the incoming 22, 34 or 35.
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        case "23":
                            hCode = "19";
                            mCode = "20";
                            ehCode = "X";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        case "76":
                        case "77":
                            hCode = "19";
                            mCode = "30";
                            ehCode = "X";
                            emCode = "81";
                            break;
                        // mCode "81" moves to group "19" with emCode "81" only when npNot is "1".
                        // Otherwise it stays under hCode "01" as mCode "30".
                        case "81":
                            if (Strings.Trim(npNot) == "1")
                            {
                                hCode = "19";
                                mCode = "30";
                                ehCode = "X";
                                emCode = "81";
                            }
                            else
                            {
                                mCode = "30";
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            }
                            break;
                        default:
                            // This is an ordinal string comparison: "40" to "99" qualify, and so
                            // would "5" or "4A", while "100" sorts before "40" and does not. Both
                            // infectSupervision and npAddSuga must be "1" for the "X"/"81" result;
                            // otherwise mCode is forced to "30" under hCode "01".
                            if (string.CompareOrdinal(Strings.Trim(mCode), "40") >= 0)
                            {
                                if (Strings.Trim(infectSupervision) == "1" && Strings.Trim(npAddSuga) == "1")
                                {
                                    hCode = "19";
                                    mCode = "30";
                                    ehCode = "X";
                                    emCode = "81";
                                }
                                else
                                {
                                    mCode = "30";
                                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                }
                            }
                            else
                            {
                                // For mCode "30" or "31", safeSupervision is checked before
                                // tewonYak, so with both set to "1" emCode is "81", not "03".
                                if (Strings.Trim(mCode) == "30" | Strings.Trim(mCode) == "31")
                                {
                                    if (Strings.Trim(safeSupervision) == "1")
                                    {
                                        hCode = "19";
                                        mCode = "30";
                                        ehCode = "X";
                                        emCode = "81";
                                    }
                                    else
                                    {
                                        //특원대상 약제 있음 -> 투약및조제(신포괄 제외)
                                        if (Strings.Trim(tewonYak) == "1")
                                        {
                                            hCode = "19";
                                            mCode = "30";
                                            ehCode = "X";
                                            emCode = "03";
                                        }
                                        else
                                        {
                                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                        }
                                    }
                                }
                                else
                                {
                                    // Codes below "40" that are not listed above keep their mCode
                                    // and take emCode from its first digit, so "12" and "10" share
                                    // an emCode.
                                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                }
                            }
                            break;
                    }
                    break;
                case "02":
                    ehCode = Strings.Trim(hCode);
                    switch (Strings.Trim(mCode))
                    {
                        //영상진단검사
                        case "11":
                            // Only mCode "11" is moved to group "19"; it goes there with mCode
                            // "10".
                            hCode = "19";
                            mCode = "10";
                            ehCode = "X";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        //처치및 수술
                        case "90":
                        case "91":
                        case "92":
                        case "93":
                            // For mCode 90 to 93, npAddSuga "1" gives "X" with emCode "82".
                            // Otherwise mCode becomes "99" with emCode "10", which is distinct
                            // from the "99"/"99" pair used for other high codes.
                            if (Strings.Trim(npAddSuga) == "1")
                            {
                                hCode = "19";
                                mCode = "30";
                                ehCode = "X";
                                emCode = "82";
                            }
                            else
                            {
                                mCode = "99";
                                emCode = "10";
                            }
                            break;
                        case "95":  // 수술항목
                            mCode = "99";
                            emCode = "11";
                            break;
                        default:    // 기타
                            // Unlisted codes at or above "50" (for example "60") become "99"/"99",
                            // while "45" keeps its mCode and takes emCode from its first digit.
                            if (string.CompareOrdinal(Strings.Trim(mCode), "50") >= 0)
                            {
                                mCode = "99";
                                emCode = "99";
                            }
                            else
                            {
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            }
                            break;
                    }
                    break;
                case "03":
                    ehCode = Strings.Trim(hCode);
                    //입원료
                    if (Strings.Trim(tewonYak) == "1" | Strings.Trim(npAddSuga) == "1")
                    {
                        // Either tewonYak or npAddSuga set to "1" sends every hCode "03" item,
                        // whatever its mCode, to "19"/"30"/"X"/"03".
                        hCode = "19";
                        mCode = "30";
                        ehCode = "X";
                        emCode = "03";
                    }
                    else
                    {
                        // The cut-off here is "40" inclusive: "40" becomes "99"/"99", and "39"
                        // keeps its mCode.
                        if (string.CompareOrdinal(Strings.Trim(mCode), "40") >= 0)
                        {
                            mCode = "99";
                            emCode = "99";
                        }
                        else
                        {
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        }
                    }
                    break;
                case "04":
                    ehCode = Strings.Trim(hCode);
                    // npAddSuga redirects to mCode "40", unlike the "30" used by the other "X"
                    // redirects.
                    if (Strings.Trim(npAddSuga) == "1")
                    {
                        hCode = "19";
                        mCode = "40";
                        ehCode = "X";
                        emCode = "03";
                    }
                    else
                    {
                        // The comparison is strictly greater than "60", so "60" itself maps to
                        // mCode "10" and "61" maps to "99".
                        if (string.CompareOrdinal(Strings.Trim(mCode), "60") > 0)
                        {
                            mCode = "99";
                            emCode = "99";
                        }
                        else
                        {
                            mCode = "10";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        }
                    }
                    break;
                case "05":
                case "06":
                case "07":
                    // Only hCode "07" checks npAddSuga; "05" and "06" always take the else path.
                    if (Strings.Trim(hCode) == "07" & Strings.Trim(npAddSuga) == "1")
                    {
                        hCode = "19";
                        mCode = "30";
                        ehCode = "X";
                        emCode = "87";
                    }
                    else
                    {
                        // All three groups collapse mCode to "10" and keep their own trimmed hCode
                        // as ehCode.
                        mCode = Convert.ToString(10);
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    }
                    break;
                case "08":
                    ehCode = Strings.Trim(hCode);
                    switch (Strings.Trim(mCode))
                    {
                        case "13":
                            // Sw23 is upper-cased but not trimmed, so "y" counts as set. When set,
                            // hCode becomes "15", and ehCode is read after that change so that it
                            // is "15" rather than "08".
                            if (Strings.UCase(Sw23) == "Y")
                            {
                                hCode = "15";
                                mCode = "10";
                                ehCode = Strings.Trim(hCode);
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            }
                            else
                            {
                                mCode = "10";
                                ehCode = Strings.Trim(hCode);
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            }
                            break;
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
                            // These listed codes keep both hCode "08" and their mCode; only emCode
                            // is derived.
                            ehCode = Strings.Trim(hCode);
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        case "30":
                        case "31":
                        case "32":
                            // mCode 30 to 32 are moved to hCode "04", and ehCode is taken from the
                            // new hCode, so it reads "04".
                            hCode = "04";
                            mCode = "99";
                            ehCode = Strings.Trim(hCode);
                            emCode = "99";
                            break;
                        case "40":
                            // "40" and "41" are renumbered to "30" and "31", which share an emCode
                            // because only the first digit is used.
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
                            // Any other mCode under hCode "08", blank included, ends as "99"/"99".
                            mCode = "99";
                            ehCode = Strings.Trim(hCode);
                            emCode = "99";
                            break;
                    }
                    break;
                case "09":
                    //식대
                    ehCode = Strings.Trim(hCode);
                    switch (Strings.Trim(mCode))
                    {
                        case "16":
                        case "17":
                            // Meal codes "16" and "17" go to group "19" with the fixed emCode
                            // "89".
                            hCode = "19";
                            mCode = "30";
                            ehCode = "X";
                            emCode = "89";
                            break;
                        default:
                            // sutakGu "L" (upper-cased comparison) gives mCode "20", and anything
                            // else gives "11", so the two cases also differ in emCode.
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
                    }
                    break;
                case "10":
                    // hCode "10" keeps its mCode unchanged.
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;
                case "11":
                    // hCode "11" always yields mCode "10", ehCode "S" and emCode "01".
                    mCode = "10";
                    ehCode = "S";
                    emCode = "01";
                    break;
                case "12":
                    // hCode "12" also maps to "S" with mCode "10": emCode is "03" for incoming
                    // mCode 20 to 23 and "02" for anything else.
                    switch (Strings.Trim(mCode))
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
                    break;
                case "14":
                    // hCode "14" leaves hCode and mCode as they came and only sets ehCode "L" and
                    // emCode "01".
                    ehCode = "L";
                    emCode = "01";
                    break;
                default:
                    // Any other hCode, such as "13" or "19" passed in directly, keeps its trimmed
                    // value as ehCode, with emCode taken from the first digit of mCode.
                    ehCode = Strings.Trim(hCode);
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                    break;
            }
        }

        /// <summary>
        /// This overload takes the same inputs without the date and hemoNot options, which it passes as "" and "0".
        /// </summary>
        public static void EDITusukHMCodeSeek(
             string dbSde, string Yuhyung, string Gongsang
            , ref string hCode, ref string mCode, ref string ehCode
            , ref string emCode, ref Double Kumak1, ref Double Kumak2
            , ref Double Kumak3, ref Double Kumak4, ref string U100, string Yakgu
            , ref string Gu, ref string Gasan, string sutakGu, string yCode
            , string LTCDRG = "", string notWDRG = ""
            , string tewonYak = "", string Sw23 = "")
        {
            // Every ref argument is passed through by reference, so values the called overload
            // writes to the codes, amounts, U100, Gu and Gasan reach this method's caller
            // directly.
            EDITusukHMCodeSeek(dbSde, Yuhyung, Gongsang
                , ref hCode, ref mCode, ref ehCode
                , ref emCode, ref Kumak1, ref Kumak2
                , ref Kumak3, ref Kumak4, ref U100, Yakgu
                , ref Gu, ref Gasan, sutakGu, yCode
                , LTCDRG, notWDRG
                , tewonYak, Sw23, "", "0");
        }

    }
}

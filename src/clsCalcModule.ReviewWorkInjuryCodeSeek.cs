/*
 * Maps a claim's hCode/mCode pair to the codes used for a review submission, returning everything
 * through ref parameters. EDISanjaeHMCodeSeekH derives the paired ehCode and emCode from hCode and
 * mCode. It sometimes rewrites hCode and mCode too, and it sends every unlisted hCode to a
 * catch-all 15/70 set with ehCode 99. DISKHMCodeSeekH first branches on Gu, and for some branches
 * on the EdiDir string in modCommon.WSREC. Its Gu 2 and 3 branches move an amount from Kumak4 or
 * Kumak3 into Kumak1 or Kumak2 and may record the choice in Gasan. Only when no Gu branch applies
 * does it adjust mCode according to hCode.
 */
using System;
using Microsoft.VisualBasic;
using static lanviNix.modCommon;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        #region 심사참여로직
        // 심사참여로직
        public static void EDISanjaeHMCodeSeekH(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // The outer switch picks on the trimmed hCode. For families 01 to 05, ehCode becomes
            // the trimmed hCode and emCode comes from the leading character of the final mCode, so
            // mCode must be remapped before emCode is computed. For example, hCode "01" with mCode
            // "30" sets mCode to "40", then formats its leading "4" with "00".
            switch (Strings.Trim(hCode))
            {
                case "01":
                    {
                        ehCode = Strings.Trim(hCode);
                        switch (Strings.Trim(mCode))
                        {
                            // These mCode values are kept as they are, and only emCode is derived
                            // from their leading character, so "14" and "15" give the same emCode
                            // as "10".
                            case "10":
                            case "14":
                            case "15":
                            case "20":
                            case "21":
                            case "24":
                            case "25":
                                {
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                            // Codes 30 and 31 swap leading digits here: 30 becomes 40 and 31
                            // becomes 30, and emCode follows the new value.
                            case "30":
                                {
                                    mCode = "40";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                            case "31":
                                {
                                    mCode = "30";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                            // mCode 32 leaves the 01 family entirely. hCode is rewritten to 15 and
                            // the pair is fixed to 58/01 rather than derived, so all four codes
                            // change for the caller.
                            case "32":
                                {
                                    hCode = "15";
                                    mCode = "80";
                                    ehCode = "58";
                                    emCode = "01";
                                    break;
                                }
                            case "50":
                            case "51":
                                {
                                    mCode = "40";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                            // Any other mCode, including an empty one, falls to 30 and gets the
                            // same emCode as case 31.
                            default:
                                {
                                    mCode = "30";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                        }

                        break;
                    }
                case "02":
                    {
                        ehCode = Strings.Trim(hCode);
                        // Unlike family 01, this switch only rewrites mCode; emCode is set once
                        // after it for every branch.
                        switch (Strings.Trim(mCode))
                        {
                            case "13":
                                {
                                    mCode = "40";
                                    break;
                                }
                            case "90":
                            case "91":
                            case "92":
                            case "93":
                                {
                                    mCode = "60";
                                    break;
                                }
                            case "95":
                                {
                                    mCode = "70";
                                    break;
                                }
                            default:
                                {
                                    // The remaining values at or above "50" in string order
                                    // collapse to "50", while lower values such as "40" pass
                                    // through unchanged.
                                    if (string.Compare(Strings.Trim(mCode), "50") >= 0)
                                    {
                                        mCode = "50";
                                    }

                                    break;
                                }
                        }

                        // This runs after the switch so it reflects the rewritten mCode; for
                        // example, "95" first becomes "70" and emCode then comes from its leading
                        // "7".
                        emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    }
                case "03":
                    {
                        ehCode = Strings.Trim(hCode);
                        // Only "15" yields mCode 20; every other value except 40 and 41, including
                        // an empty one, ends as 10.
                        switch (Strings.Trim(mCode))
                        {
                            case "15":
                                {
                                    mCode = "20";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                            case "10":
                            case "22":
                            case "30":
                                {
                                    mCode = "10";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                            // These values move the record into the 15 family with the fixed 60/01
                            // pair, the same pair that mCode 84 receives under hCode 15 below, but
                            // with mCode 40 instead of 50.
                            case "40":
                            case "41":
                                {
                                    hCode = "15";
                                    mCode = "40";
                                    ehCode = "60";
                                    emCode = "01";
                                    break;
                                }
                            default:
                                {
                                    mCode = "10";
                                    emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                                    break;
                                }
                        }

                        break;
                    }
                case "04":
                    {
                        ehCode = Strings.Trim(hCode);
                        switch (Strings.Trim(mCode))
                        {
                            // The listed values are kept as they are; anything else, including
                            // values below 10, becomes 50 before emCode is derived.
                            case "10":
                            case "11":
                            case "12":
                            case "20":
                            case "21":
                            case "30":
                            case "31":
                            case "40":
                            case "41":
                                {
                                    break;
                                }
                            default:
                                {
                                    mCode = "50";
                                    break;
                                }
                        }

                        emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    }
                case "05":
                    {
                        ehCode = Strings.Trim(hCode);
                        switch (Strings.Trim(mCode))
                        {
                            // The listed values are kept; anything else becomes 40, so emCode is
                            // then formed from "4".
                            case "10":
                            case "11":
                            case "20":
                            case "21":
                            case "30":
                            case "31":
                                {
                                    break;
                                }
                            default:
                                {
                                    mCode = "40";
                                    break;
                                }
                        }

                        emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    }
                case "06":
                    {
                        // Family 06 ignores the incoming mCode and always gives mCode 10 with
                        // ehCode 06.
                        mCode = "10";
                        ehCode = "06";
                        emCode = Strings.Format(myVal(Strings.Left(mCode, 1)), "00");
                        break;
                    }
                case "07":
                    {
                        // Family 07 is folded into family 04, and its codes match what case 04
                        // produces for an unlisted mCode, since 50 there gives emCode from the
                        // leading 5.
                        hCode = "04";
                        mCode = "50";
                        ehCode = "04";
                        emCode = "05";
                        break;
                    }
                case "15":
                    {
                        // hCode stays 15 here and ehCode is not copied from it; each mCode selects
                        // a fixed ehCode/emCode pair. ehCode 60 is shared by 84 and 85, which are
                        // told apart by emCode 01 and 02.
                        switch (Strings.Trim(mCode))
                        {
                            case "81":
                                {
                                    mCode = "10";
                                    ehCode = "51";
                                    emCode = "01";
                                    break;
                                }
                            case "83":
                                {
                                    mCode = "20";
                                    ehCode = "52";
                                    emCode = "01";
                                    break;
                                }
                            case "40":
                                {
                                    mCode = "30";
                                    ehCode = "57";
                                    emCode = "01";
                                    break;
                                }
                            case "84":
                                {
                                    mCode = "50";
                                    ehCode = "60";
                                    emCode = "01";
                                    break;
                                }
                            case "85":
                                {
                                    mCode = "60";
                                    ehCode = "60";
                                    emCode = "02";
                                    break;
                                }
                            default:
                                {
                                    mCode = "70";
                                    ehCode = "99";
                                    emCode = "01";
                                    break;
                                }
                        }

                        break;
                    }

                // Any other hCode, including an empty string, gets the same 15/70/99/01 set that
                // hCode 15 uses for an unlisted mCode.
                default:
                    {
                        hCode = "15";
                        mCode = "70";
                        ehCode = "99";
                        emCode = "01";
                        break;
                    }
            }

            return;
        }

        /// <summary>
        /// Gu is checked in the order 2, 3, A, B, D, E, and the first match wins; the hCode
        /// adjustments at the end run only when none matches. Gu 2 and 3 are compared after
        /// trimming, while A, B, D and E are compared after upper-casing only, so "a" matches but "
        /// A" does not.
        /// </summary>
        public static void DISKHMCodeSeekH(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            if (string.Compare(Strings.Trim(Gu), "2") == 0)
            {
                // BigupHangMokH receives the incoming hCode, mCode and Gasan before any of them is
                // overwritten; moving the following assignments above this call would pass it
                // hCode 18 or the new Gasan.
                mCode = BigupHangMokH(hCode, mCode, Gasan);
                hCode = "18";
                // With dbSde C (upper-cased but not trimmed), the amounts and Gasan are left
                // alone. Otherwise Kumak4 is copied into Kumak2 with Gasan 2 when the new mCode is
                // 30, or into Kumak1 with Gasan 1 for any other mCode.
                if (string.Compare(Strings.UCase(dbSde), "C") != 0)
                {
                    switch (Strings.Trim(mCode))
                    {
                        case "30":
                            {
                                Kumak2 = Kumak4;
                                Gasan = Convert.ToString(2);
                                break;
                            }

                        default:
                            {
                                Kumak1 = Kumak4;
                                Gasan = Convert.ToString(1);
                                break;
                            }
                    }
                }

                // Kumak4 is zeroed on every Gu 2 path, including dbSde C, so in that case its
                // amount is dropped rather than moved.
                Kumak4 = 0d;
            }
            // 189  : 지사에서는 정리 지사에 맞는 
            else if (string.Compare(Strings.Trim(Gu), "3") == 0)
            {
                // Because & binds tighter than |, this reads as EdiDir below "082", or else
                // Gongsang 4 or 7 together with a U100 other than 1; both operators evaluate every
                // operand. For example, EdiDir "085" with Gongsang "4" and U100 "1" fails and goes
                // to the hCode 16 branch.
                if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "082") < 0 | (string.Compare(Strings.Trim(Gongsang), "4") == 0 | string.Compare(Strings.Trim(Gongsang), "7") == 0) & string.Compare(Strings.Trim(U100), "1") != 0)
                {
                    // This has the same shape as the Gu 2 path, but with hCode 17 and Kumak3 as
                    // the source amount.
                    mCode = BigupHangMokH(hCode, mCode, Gasan);
                    hCode = "17";
                    if (string.Compare(Strings.UCase(dbSde), "C") != 0)
                    {
                        switch (Strings.Trim(mCode))
                        {
                            case "30":
                                {
                                    Kumak2 = Kumak3;
                                    Gasan = Convert.ToString(2);
                                    break;
                                }

                            default:
                                {
                                    Kumak1 = Kumak3;
                                    Gasan = Convert.ToString(1);
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // Here mCode comes from Yakgu rather than from BigupHangMokH: 1 or 2 give 30,
                    // 3 or 4 give 10, and anything else gives 20.
                    hCode = "16";
                    switch (Strings.Trim(Yakgu))
                    {
                        case "1":
                        case "2":
                            {
                                mCode = "30";
                                break;
                            }
                        case "3":
                        case "4":
                            {
                                mCode = "10";
                                break;
                            }

                        default:
                            {
                                mCode = "20";
                                break;
                            }
                    }

                    if (string.Compare(Strings.UCase(dbSde), "C") != 0)
                    {
                        // Both cases do the same thing. The destination is chosen by the Gasan
                        // passed in, compared untrimmed: Kumak1 when it is exactly "1", Kumak2
                        // otherwise. Gasan itself is not changed on this path.
                        switch (Strings.Trim(mCode))
                        {
                            case "30":
                                {
                                    if (string.Compare(Gasan, "1") == 0)
                                    {
                                        Kumak1 = Kumak3;
                                    }
                                    else
                                    {
                                        Kumak2 = Kumak3;
                                    }

                                    break;
                                }

                            default:
                                {
                                    if (string.Compare(Gasan, "1") == 0)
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
                    }
                }

                // Kumak3 is zeroed on every Gu 3 path, after any copy above, including when dbSde
                // is C.
                Kumak3 = 0d;
            }
            // 189  : 지사에서는 정리 지사에 맞는 
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 & string.Compare(Strings.UCase(Gu), "A") == 0)
            {
                // Gu A, B, D and E share one pattern under hCode 13. ehCode is the Gu letter, and
                // the tens digit of mCode is 1, 2, 3 or 4 for A, B, D or E. The units digit
                // follows Yakgu (1 or 2 give 3, 3 or 4 give 1, anything else 2), and emCode is "0"
                // plus that digit. Gu A with Yakgu 4, for example, gives mCode 11 and emCode 01.
                // These branches leave the amounts and Gasan unchanged.
                hCode = "13";
                ehCode = "A";
                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        {
                            mCode = "13";
                            emCode = "03";
                            break;
                        }
                    case "3":
                    case "4":
                        {
                            mCode = "11";
                            emCode = "01";
                            break;
                        }

                    default:
                        {
                            mCode = "12";
                            emCode = "02";
                            break;
                        }
                }
            }
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 & string.Compare(Strings.UCase(Gu), "B") == 0)
            {
                hCode = "13";
                ehCode = "B";
                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        {
                            mCode = "23";
                            emCode = "03";
                            break;
                        }
                    case "3":
                    case "4":
                        {
                            mCode = "21";
                            emCode = "01";
                            break;
                        }

                    default:
                        {
                            mCode = "22";
                            emCode = "02";
                            break;
                        }
                }
            }
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 & string.Compare(Strings.UCase(Gu), "D") == 0)
            {
                // Gu D and E need EdiDir at or above "089", while A and B need only "087"; below
                // those thresholds these Gu values fall through to the hCode adjustments.
                hCode = "13";
                ehCode = "D";
                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        {
                            mCode = "33";
                            emCode = "03";
                            break;
                        }
                    case "3":
                    case "4":
                        {
                            mCode = "31";
                            emCode = "01";
                            break;
                        }

                    default:
                        {
                            mCode = "32";
                            emCode = "02";
                            break;
                        }
                }
            }
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 & string.Compare(Strings.UCase(Gu), "E") == 0)
            {
                hCode = "13";
                ehCode = "E";
                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2":
                        {
                            mCode = "43";
                            emCode = "03";
                            break;
                        }
                    case "3":
                    case "4":
                        {
                            mCode = "41";
                            emCode = "01";
                            break;
                        }

                    default:
                        {
                            mCode = "42";
                            emCode = "02";
                            break;
                        }
                }
            }
            else
            {
                // This is reached only when no Gu branch matched. ehCode, emCode, the amounts and
                // Gasan are not touched here, and an hCode outside the listed cases leaves both
                // codes unchanged.
                switch (Strings.Trim(hCode))
                {
                    // 6세이하의 미숙아(취학아동) [입원]
                    case "01":
                        {
                            // mCode 60 becomes 40 for dbSde S and 30 for any other dbSde; other
                            // mCode values stay as they are.
                            if (string.Compare(Strings.Trim(mCode), "60") == 0)
                            {
                                if (string.Compare(Strings.UCase(Strings.Trim(dbSde)), "S") == 0)
                                {
                                    mCode = "40";
                                }
                                else
                                {
                                    mCode = "30";
                                }
                            }

                            break;
                        }
                    case "02":
                        {
                            // 7세~15세 미만 [외래]
                            if (string.Compare(Strings.Trim(mCode), "10") == 0 & string.Compare(Strings.UCase(Strings.Trim(dbSde)), "S") == 0 & string.Compare(Strings.Mid(yCode, 8, 1), "4") == 0)
                            {
                                // Strings.Mid is 1-based, so this tests the eighth character of
                                // yCode; a yCode shorter than eight characters yields an empty
                                // string and never matches. This step runs before the block below,
                                // which does not touch the resulting 20.
                                mCode = "20";
                            }

                            // Since & binds tighter than |, the block runs for dbSde S with any
                            // Yuhyung, or for dbSde D only when Yuhyung is 07 or 08. Inside it, 50
                            // becomes 60. A mCode starting with 9 becomes 90 for Yuhyung 08, 60
                            // for 04 and 70 otherwise; for example, dbSde S with Yuhyung 04 and
                            // mCode 93 gives 60.
                            if (string.Compare(Strings.UCase(Strings.Trim(dbSde)), "S") == 0 | string.Compare(Strings.UCase(Strings.Trim(dbSde)), "D") == 0 & (string.Compare(Strings.Trim(Yuhyung), "07") == 0 | string.Compare(Strings.Trim(Yuhyung), "08") == 0))
                            {
                                // 65세 이상 노인 [입원]
                                // 질병군 분류에 따른 암(OR~OZ) 주상병 또는 부상병으로 입원진료한 65세 이상
                                if (string.Compare(Strings.Trim(mCode), "50") == 0)
                                {
                                    mCode = "60";
                                }
                                else if (string.Compare(Strings.Left(mCode, 1), "9") == 0 & string.Compare(Strings.Trim(Yuhyung), "08") != 0)
                                {
                                    if (string.Compare(Strings.Trim(Yuhyung), "04") == 0)
                                    {
                                        mCode = "60";
                                    }
                                    else
                                    {
                                        mCode = "70";
                                    }
                                }
                                else if (string.Compare(Strings.Left(mCode, 1), "9") == 0 & string.Compare(Strings.Trim(Yuhyung), "08") == 0)
                                {
                                    mCode = "90";
                                }
                            }

                            break;
                        }
                    case "03":
                        {
                            // Only 10 and 15 map to 10; every other value, including an empty one,
                            // becomes 20.
                            switch (Strings.Trim(mCode))
                            {
                                case "10":
                                case "15":
                                    {
                                        // 법상 미성년자,
                                        mCode = "10";
                                        break;
                                    }

                                default:
                                    {
                                        // 기타
                                        mCode = "20";
                                        break;
                                    }
                            }

                            break;
                        }

                    case "04":
                        {
                            // 50세이상,
                            if (string.Compare(Strings.Trim(mCode), "50") >= 0)
                            {
                                // Values at or above 50 in string order collapse to 50, so 55 or
                                // 60 becomes 50 while 40 is kept.
                                mCode = "50";
                            }

                            break;
                        }
                    case "05":
                        {
                            // Family 05 passes through with hCode and mCode unchanged.
                            break;
                        }
                    case "06":
                        {
                            // Both 06 and 07 are folded into hCode 04 with mCode 50, matching how
                            // EDISanjaeHMCodeSeekH rewrites hCode 07.
                            hCode = "04";
                            mCode = "50";
                            break;
                        }
                    case "07":
                        {
                            hCode = "04";
                            mCode = "50";
                            break;
                        }
                    case "15":
                        {
                            // Only Yuhyung 07 together with dbSde S moves the record to hCode 11
                            // with mCode 20; otherwise hCode 15 keeps its incoming mCode.
                            if (string.Compare(Strings.Trim(Yuhyung), "07") == 0 & string.Compare(Strings.UCase(Strings.Trim(dbSde)), "S") == 0)
                            {
                                // 65세 이상 노인 [외래]
                                hCode = "11";
                                mCode = "20";
                            }

                            break;
                        }
                }
            }

            return;
        }
        #endregion
    }
}

/*
 * Chooses the claim codes hCode and mCode and the matching ehCode and emCode for a case, returning
 * them through ref parameters. Gu is tested first: "2" and "3" give fixed 14/93 and 14/92. The
 * letters A, B, D and E give hCode 13 with a Yakgu-dependent mCode, but only when the shared
 * modCommon.WSREC.EdiDir setting is at or past a threshold. When none of these match, the incoming
 * hCode selects the result, so callers must load hCode before the call.
 */
using Microsoft.VisualBasic;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// The result depends on Gu, Yakgu, the incoming hCode and mCode, and the shared EdiDir; Gu
        /// is only read here, never assigned. For example, Gu "B", Yakgu "3" and EdiDir "088" give
        /// hCode 13, mCode 21, ehCode B and emCode 01.
        /// </summary>
        public static void EDILDRGHMCodeSeek090(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // Gu is trimmed here, so " 2" also matches, and these early returns take priority over
            // anything the caller put in hCode.
            if (Strings.Trim(Gu) == "2")          // 건강보험 적용
            {
                hCode = "14";
                mCode = "93";

                ehCode = "L";
                emCode = Strings.Trim(mCode);
                return;
            }

            // Whichever way the test below goes, this block returns hCode 14, mCode 92, ehCode L
            // and emCode 92.
            if (Strings.Trim(Gu) == "3")          // 의료급여 적용
            {
                if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "082") < 0 |
                    (Strings.Trim(Gongsang) == "4" | Strings.Trim(Gongsang) == "7") &
                        Strings.Trim(U100) != "1")
                {
                    hCode = "14";
                    mCode = "92";

                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    return;
                }
                else
                {
                    hCode = "14";
                    mCode = "92";

                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                    return;
                }
            }

            //백내장 본인부담최소화는 기관부담금 면제
            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 & Strings.UCase(Gu) == "A")
            {
                // EdiDir is compared ordinally as text, not as a number: "088" and "100" pass
                // against "087", while "086" does not, and then a Gu of "A" falls through to the
                // hCode switch. Gu is upper-cased but not trimmed, so "a" matches and " A" does
                // not.
                hCode = "13";

                ehCode = "A";

                // Each lettered block follows the same Yakgu rule: "1" or "2" gives an mCode
                // ending in 3, "3" or "4" one ending in 1, and any other value one ending in 2.
                // The tens digit is 1 for A, 2 for B, 3 for D and 4 for E, and emCode is 0
                // followed by that last digit.
                switch (Strings.Trim(Yakgu))           // 건강보험 70%적용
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
                    // Yakgu "5", or any value other than 1 to 4, lands here and gives mCode 12 and
                    // emCode 02.
                    default:
                        mCode = "12";
                        emCode = "02";

                        break;
                }

                return;
            }

            //백내장 본인부담최소화는 기관부담금 면제
            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 & Strings.UCase(Gu) == "B")

            {
                // B has the same shape as the A block with tens digit 2; an EdiDir below "087"
                // sends Gu "B" on to the hCode switch instead.
                hCode = "13";

                ehCode = "B";

                switch (Strings.Trim(Yakgu))           // 건강보험 60%적용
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

            //비급여항목 병원 80%부담 증례기호200으로
            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 & Strings.UCase(Gu) == "D")

            {
                // D and E need EdiDir at or past "089", so EdiDir "088" with Gu "D" skips this
                // block and is coded by the incoming hCode instead.
                hCode = "13";

                ehCode = "D";

                switch (Strings.Trim(Yakgu))             // 건강보험 80%적용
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

            //비급여항목 병원 90%부담 증례기호300으로
            if (string.CompareOrdinal(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 & Strings.UCase(Gu) == "E")

            {
                // E repeats the D rule with tens digit 4; for example, Yakgu "1" gives mCode 43
                // and emCode 03.
                hCode = "13";

                ehCode = "E";

                switch (Strings.Trim(Yakgu))            // 건강보험 90%적용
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

            // This switch is reached only when no Gu rule returned. The incoming hCode is read
            // here and then overwritten, so "07" becomes hCode 14 with mCode 87, ehCode L and
            // emCode 87.
            switch (Strings.Trim(hCode))
            {
                case "01":                           // 국민건강보험공단
                    hCode = "14";

                    mCode = "81";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "02":                          // 건강보험심사평가원
                    hCode = "14";

                    mCode = "82";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "03":                          // 의료보호(일반)

                    hCode = "14";

                    mCode = "83";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "04":                          // 의료보호심사평가원
                    hCode = "14";

                    mCode = "84";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "05":                           // 회사보험
                    hCode = "14";

                    mCode = "85";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);
                    break;

                case "06":                           // 공무원화공련
                    hCode = "14";

                    mCode = "86";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "07":                           // 산재보험
                    hCode = "14";

                    mCode = "87";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "08":                           // 자동차보험
                    hCode = "14";

                    mCode = "88";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "09":                           // 기타보험
                    hCode = "14";

                    mCode = "89";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "10":                           // 재해
                    hCode = "14";

                    mCode = "90";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "11":                           // 직장
                    hCode = "14";

                    mCode = "91";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                case "12":                           // 식대
                    hCode = "14";

                    mCode = "91";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;

                // Here hCode and mCode keep the caller's values. emCode is built from the first
                // character of mCode, passed through modCommon.myVal and formatted to two digits,
                // so if myVal returns 9 the result is "09".
                case "14":                      //특정기호가 발급된 경우

                    ehCode = "L";

                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");

                    break;

                // Any hCode not listed above, such as "15", maps to hCode 14 with mCode and emCode
                // 94.
                default:                                // 기타
                    hCode = "14";

                    mCode = "94";

                    ehCode = "L";

                    emCode = Strings.Trim(mCode);

                    break;
            }
        }
    }
}

/*
 * Rewrites a major classification code (hCode) and a middle code (mCode) in place, and derives
 * from them a claim major code (ehCode) and a claim middle code (emCode), all through ref
 * parameters. Each of the two static methods is one decision tree over the trimmed incoming hCode,
 * with mCode and one extra selector (Gu in the first, sutakGu in the second). Each branch sets the
 * outputs and returns at once, so callers pass the raw codes in and read all four back afterwards.
 * A recurring step passes the first character of the final mCode through modCommon.myVal and
 * formats the result with "00" to form emCode. In the first method every path ends with a major
 * code that trims to 14 and claim code "L", while the second keeps most major codes and remaps
 * their middle codes.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using static Microsoft.VisualBasic.Strings;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        //함수명   : EDIJaboHMCodeSeek20191101()
        //함수타입 : Sub
        //리턴값   : 없음
        //설명     : 대분류, 중분류 코드 설정모듈
        //작성일   : 2019-11-01

        //계산결과 리턴값
        //(대분류코드 - hCode)/(중분류코드 - mCode)
        //(청구대분류코드 - ehCode)/(청구중분류코드 - emCode)

        public static void EDIJaboHMCodeSeek20191101(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, [Optional] [DefaultParameterValue(0d)] ref double Kumak1, [Optional] [DefaultParameterValue(0d)] ref double Kumak2, [Optional] [DefaultParameterValue(0d)] ref double Kumak3, [Optional] [DefaultParameterValue(0d)] ref double Kumak4, [Optional] [DefaultParameterValue("0")] ref string U100, [Optional] [DefaultParameterValue("")] string Yakgu, [Optional] [DefaultParameterValue("")] ref string Gu, [Optional] [DefaultParameterValue("")] ref string Gasan, string sutakGu = "", string yCode = "", string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // Gu trimming to "7" takes priority over everything else: the codes become 14/94 with
            // claim codes L/94 whatever hCode held, and the switch below is never reached.
            if (Trim(Gu) == "7")
            {
                hCode = "14";
                mCode = "94";
                ehCode = "L";
                emCode = Trim(mCode);
                return;
            }
            // Major codes 01 to 12 move under major code 14, each to a middle code from 81 upward,
            // so hCode "05" gives mCode "85". Here emCode is the whole two-digit mCode, not its
            // first digit.
            switch (Trim(hCode))
            {
                case "01":
                    hCode = "14";
                    mCode = "81";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "02":
                    hCode = "14";
                    mCode = "82";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "03":
                    hCode = "14";
                    mCode = "83";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "04":
                    hCode = "14";
                    mCode = "84";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "05":
                    hCode = "14";
                    mCode = "85";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "06":
                    hCode = "14";
                    mCode = "86";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "07":
                    hCode = "14";
                    mCode = "87";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "08":
                    hCode = "14";
                    mCode = "88";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "09":
                    hCode = "14";
                    mCode = "89";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "10":
                    hCode = "14";
                    mCode = "90";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                case "11":
                    hCode = "14";
                    mCode = "91";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                // Major code 12 gets the same middle code 91 as major code 11, so the outputs
                // alone can't tell the two inputs apart.
                case "12":
                    hCode = "14";
                    mCode = "91";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
                // An incoming 14 keeps hCode and mCode exactly as given, untrimmed. Only the claim
                // codes are set, and emCode comes from the first character of mCode, so mCode "94"
                // yields "09" when myVal turns "9" into 9.
                case "14":
                    ehCode = "L";
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                // Any other major code, including an empty or unrecognised one, falls back to the
                // same 14/94 result as the Gu check above.
                default:
                    hCode = "14";
                    mCode = "94";
                    ehCode = "L";
                    emCode = Trim(mCode);
                    return;
            }
        }

        //함수명   : EDISanjaeHMCodeSeek()
        //함수타입 : Sub
        //리턴값   : 없음
        //설명     : 대분류, 중분류 코드 설정모듈
        //작성일   : 2019-08-30

        //계산결과 리턴값
        //(대분류코드 - hCode)/(중분류코드 - mCode)
        //(청구대분류코드 - ehCode)/(청구중분류코드 - emCode)

        public static void EDISanjaeHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // Unlike the method above, a major code with no case here, such as "13" or an empty
            // string, leaves all four ref outputs exactly as the caller passed them, because the
            // switch has no default and assigns nothing.
            switch (Trim(hCode))
            {
                // The checks for major code 01 run in order. Exact 30 becomes 40, and exact 31
                // becomes 30. Then 32 leaves the group entirely, and only after that does the
                // range test see the remaining codes.
                case "01":
                    if (Trim(mCode) == "30")
                    {
                        mCode = "40";
                        ehCode = Trim(hCode);
                        emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                        return;
                    }
                    else
                    {
                        if (Trim(mCode) == "31")
                        {
                            mCode = "30";
                            ehCode = Trim(hCode);
                            emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                            return;
                        }
                        else
                        {
                            if (Trim(mCode) == "32")
                            {
                                // Middle code 32 is reclassified to major code 15 and gets the
                                // same four outputs that an incoming 15/30 gets in the last case
                                // of this method.
                                hCode = "15";
                                mCode = "80";
                                ehCode = "58";
                                emCode = "01";
                                return;
                            }
                            else
                            {
                                // The ordinal comparison works character by character, so "45" and
                                // "5" both count as at least "40" and are capped to 40. "39" and
                                // "" fall through unchanged.
                                if (string.CompareOrdinal(Trim(mCode), "40") >= 0)
                                {
                                    mCode = "40";
                                    ehCode = Trim(hCode);
                                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                                    return;
                                }
                                else
                                {
                                    ehCode = Trim(hCode);
                                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                                    return;
                                }
                            }
                        }
                    }
                case "02":
                    // Middle codes are merged into coarser groups. For example, "13" becomes "50",
                    // which gives emCode "05". Codes not listed pass through unchanged.
                    switch (Trim(mCode))
                    {
                        case "13":
                            mCode = "50";
                            break;
                        case "50":
                        case "60":
                        case "70":
                        case "80":
                            mCode = "60";
                            break;
                        case "90":
                            mCode = "70";
                            break;
                        case "91":
                        case "92":
                        case "93":
                            mCode = "70";
                            break;
                        case "95":
                            mCode = "80";
                            break;
                    }
                    // ehCode is the trimmed hCode, so spaces around the input code do not reach
                    // the claim code.
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                case "03":
                    // Any middle code ordinally at or above "40" is pulled down to 30. Lower ones,
                    // and an empty one, are kept.
                    if (string.CompareOrdinal(Trim(mCode), "40") >= 0)
                    {
                        mCode = "30";
                    }
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                case "04":
                    // Only 50 and 60 shift down one step. A switch matches once, so 60 becomes 50
                    // and is not shifted again to 40.
                    switch (Trim(mCode))
                    {
                        case "50":
                            mCode = "40";
                            break;
                        case "60":
                            mCode = "50";
                            break;
                    }
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                // Major codes 05, 06 and 07 end with middle code 10 whatever mCode held, and
                // emCode is taken from its first digit.
                case "05":
                case "06":
                case "07":
                    mCode = "10";
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                case "08":
                    // Listed middle codes collapse to 10 or 20. Codes that are not listed, such as
                    // 25 or 50, stay as given.
                    switch (Trim(mCode))
                    {
                        case "10":
                        case "11":
                        case "12":
                        case "13":
                            mCode = "10";
                            break;
                        case "20":
                        case "21":
                        case "22":
                        case "23":
                        case "24":
                        case "26":
                        case "27":
                        case "28":
                        case "29":
                            mCode = "10";
                            break;
                        case "30":
                        case "31":
                        case "32":
                            // Middle codes 30 to 32 move to major code 04 with middle code 60.
                            // ehCode is read after this change, so it comes out as "04" rather
                            // than "08", and emCode follows from "6".
                            hCode = "04";
                            mCode = "60";
                            break;
                        case "40":
                        case "41":
                            mCode = "20";
                            break;
                        case "51":
                            mCode = "10";
                            break;
                    }
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                case "09":
                    // Middle codes 30 and 31 leave for major code 15 with fixed claim codes. Every
                    // other middle code is set from sutakGu: 30 when it trims to "L", and 10
                    // otherwise, so an empty sutakGu gives 10.
                    if (Trim(mCode) == "30" || Trim(mCode) == "31")
                    {
                        hCode = "15";
                        mCode = "60";
                        ehCode = "56";
                        emCode = "01";
                        return;
                    }
                    else
                    {
                        if (Trim(sutakGu) == "L")
                        {
                            mCode = "30";
                        }
                        else
                        {
                            mCode = "10";
                        }
                    }
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                case "10":
                    // Middle codes ordinally below "20", including an empty one, become 10.
                    // Everything else becomes 20, such as "20" itself or "9", which sorts above
                    // "20".
                    if (string.CompareOrdinal(Trim(mCode), "20") < 0)
                    {
                        mCode = "10";
                    }
                    else
                    {
                        mCode = "20";
                    }
                    ehCode = Trim(hCode);
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                // Major code 11 gets fixed outputs without looking at mCode: middle 10 and claim
                // codes S/01.
                case "11":
                    mCode = "10";
                    ehCode = "S";
                    emCode = "01";
                    return;
                // Major code 12 is folded into 11 but onto middle code 20 or 30, so it stays apart
                // from an original 11, which gets 10. For example, mCode "15" becomes "20", and
                // emCode becomes "02" when myVal turns "2" into 2.
                case "12":
                    hCode = "11";
                    if (string.CompareOrdinal(Trim(mCode), "20") < 0)
                    {
                        mCode = "20";
                    }
                    else
                    {
                        mCode = "30";
                    }
                    ehCode = "S";
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                // Major code 14 always ends as middle code 10 with claim code L and an emCode
                // taken from the first digit of "10".
                case "14":
                    mCode = "10";
                    ehCode = "L";
                    emCode = Format(modCommon.myVal(Left(mCode, 1)), "00");
                    return;
                case "15":
                    // Major code 15 keeps hCode and maps each listed middle code to a fixed new
                    // middle code and explicit claim codes. For example, "20" gives mCode "40",
                    // ehCode "54" and emCode "01". Here emCode is set directly rather than from
                    // mCode's first digit.
                    switch (Trim(mCode))
                    {
                        case "20":
                            mCode = "40";
                            ehCode = "54";
                            emCode = "01";
                            return;
                        case "21":
                            mCode = "90";
                            ehCode = "59";
                            emCode = "01";
                            return;
                        case "22":
                            mCode = "41";
                            ehCode = "54";
                            emCode = "02";
                            return;
                        case "30":
                            mCode = "80";
                            ehCode = "58";
                            emCode = "01";
                            return;
                        case "40":
                            mCode = "70";
                            ehCode = "57";
                            emCode = "01";
                            return;
                        case "60":
                            mCode = "30";
                            ehCode = "53";
                            emCode = "01";
                            return;
                        case "81":
                            mCode = "10";
                            ehCode = "51";
                            emCode = "01";
                            return;
                        case "82":
                            mCode = "50";
                            ehCode = "55";
                            emCode = "01";
                            return;
                        case "83":
                            mCode = "20";
                            ehCode = "52";
                            emCode = "01";
                            return;
                        // Unlisted middle codes under 15 become 99 with claim codes 99/01. This
                        // branch breaks instead of returning, then leaves the outer switch, and
                        // the method ends with those values in place.
                        default:
                            mCode = "99";
                            ehCode = "99";
                            emCode = "01";
                            break;
                    }
                    break;
            }
        }
    }
}

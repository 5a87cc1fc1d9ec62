/*
 * Maps a charge line's internal item codes (hCode, mCode) to EDI claim codes (ehCode, emCode). All
 * of these are passed by reference and rewritten in place. EDITusukHMCodeSeek checks Gu first: "2"
 * and "3" take a lump-sum path that also moves an amount from Kumak4 or Kumak3 into Kumak1 or
 * Kumak2. "A", "B", "D" and "E" take a fixed-code path, but only when the EDI version in the
 * shared modCommon.WSREC.EdiDir is high enough; any other case falls through to a switch on hCode,
 * where Yakgu, sutakGu, Sw23, Ymd and hemoNot refine the result. A private helper sets hCode "14"
 * codes, with emCode equal to the mCode it picks.
 */
using System;
using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.SqlClient;
using System.Data.OleDb;

/////////////////////////////////////////////////////////////////////////////////////////////////////////
///
/// 계산식 공통모듈 (*** MIGRATED from clsCalcModule.vb ***)
/// 
/// 
/////////////////////////////////////////////////////////////////////////////////////////////////////////
namespace lanviNix
{
    public partial class clsCalcModule
    {

        /// <summary>
        /// Results come back only through the ref parameters; nothing is returned. Gu is checked
        /// before hCode, so a Gu of "2", "3" or a version-gated letter overrides whatever hCode
        /// held on entry. When dbSde is "C" in any case, code values are still rewritten, but no
        /// amount moves between the Kumak fields. Ymd is compared as plain text, so it must be
        /// eight digits in yyyymmdd form; with the default empty Ymd, the date-gated overrides
        /// never apply.
        /// </summary>
        public static void EDITusukHMCodeSeek(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode , 
                                                string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23="", string Ymd = "", string hemoNot = "0")
        {
           
            // Gu is trimmed here and for "3", but the later letter checks only upper-case it, so a
            // Gu such as " A" with a leading space misses them and reaches the hCode switch.
            if (Strings.Trim(Gu) == "2")
            {
                // mCode is recomputed from the incoming hCode and mCode before hCode is
                // overwritten, so these two lines cannot be swapped.
                mCode = bigupHangMok(hCode, mCode);
                hCode = "18";

                if (Strings.UCase(dbSde) != "C") // 조회전용은 변경하지 않는다.
                {
                    // Whatever mCode is, Kumak4 goes to Kumak1 when Gasan is "1" and to Kumak2
                    // otherwise.
                    switch (Strings.Trim(mCode))
                    {
                        case "30":
                    // 투석실(일당정액)은 건보공단에서 MALL30(혈액투석(16x))과 MALL40(복막투석(17x))로만 보내기 때문에
                    // 한방통합시스템에서 전송받더라도 MALL30으로만 올라가게 한다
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

                ehCode = "W"; // 입원투석
                // emCode is the first character of mCode, passed through modCommon.myVal and
                // padded to two digits by the "00" format; for mCode "30" the character is "3" and
                // the result is "03". The same derivation recurs throughout the method.
                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                // Kumak4 is zeroed even when dbSde is "C" and nothing was copied, so after a Gu
                // "2" call it always reads 0.
                Kumak4 = 0;
            }
            // 외래 정액수가 
            else if (Strings.Trim(Gu) == "3")
            {
                // 건보공단 전송시(MAL04)나 (공상구분이 4,7인 경우)는 급여제외킹으로 
                if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "082") < 0
                    || ((Strings.Trim(Gongsang) == "4" || Strings.Trim(Gongsang) == "7") && Strings.Trim(U100) != "1"))
                {
                    // Reached when the EDI version text sorts below "082", or when Gongsang is "4"
                    // or "7" and U100 is anything but "1". string.Compare works on the text, so
                    // "081" is below "082" while "090" is not; Gongsang "4" with U100 "1" goes to
                    // the else branch.
                    mCode = bigupHangMok(hCode, mCode);
                    hCode = "17";

                    if (Strings.UCase(dbSde) != "C") // 조회전용은 변경하지 않는다.
                    {
                        // As on the Gu "2" path, the amount, here Kumak3, goes to Kumak1 when
                        // Gasan is "1" and to Kumak2 otherwise.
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
                    // Without bigupHangMok, mCode here comes only from Yakgu: "1" or "2" give
                    // "30", "3" or "4" give "10", and any other value, including empty, gives
                    // "20". emCode then becomes "03", "01" or "02".
                    hCode = "16";
                    switch (Strings.Trim(Yakgu))
                    {
                        case "1":
                        case "2": // 부분공단일경우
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

                    // dbSde "C" blocks only this amount copy; hCode, mCode and both EDI codes are
                    // still set.
                    if (Strings.UCase(dbSde) != "C") // 조회전용은 변경하지 않는다.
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

                    ehCode = "U"; // 외래
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                }

                // Kumak3 is cleared on both Gu "3" paths after any copy, including when dbSde is
                // "C".
                Kumak3 = 0;
            }

            // v087부터 입원 행위세분류 추가
            else if(string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 && Strings.UCase(Gu) == "A")
            {                
                // Needs EdiDir at or above "087" and Gu "A" in any case; with an older version the
                // same Gu skips to the hCode switch. The Yakgu split follows the "1"/"2", "3"/"4",
                // other pattern of the lump-sum path, giving mCode 13/11/12 and emCode 03/01/02.
                hCode = "13";
                ehCode = "A"; // 입원행위

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2": // 부분공단일경우
                        mCode = "13"; 
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "11"; // 전액공단일경우
                        emCode = "01";
                        break;

                    default:
                        mCode = "12"; // 전액본인일경우
                        emCode = "02";
                        break;
                }
            }

            // v087부터 외래 행위세분류 추가
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "087") >= 0 && Strings.UCase(Gu) == "B")
            {
                // Same split as Gu "A", shifted to mCode 21 to 23. emCode keeps the 01 to 03
                // pattern, so only mCode and ehCode tell the two apart.
                hCode = "13";
                ehCode = "B"; // 외래행위

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2": // 부분공단일경우
                        mCode = "23";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "21"; // 전액공단일경우
                        emCode = "01";
                        break;

                    default:
                        mCode = "22"; // 전액본인일경우
                        emCode = "02";
                        break;
                }
            }

            // v089부터 입원 약제 처방구분 세분류 추가
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 && Strings.UCase(Gu) == "D")
            {
                // Gated at "089" rather than "087": with EdiDir "088", a Gu "D" line falls through
                // to the hCode switch. mCode runs 31 to 33.
                hCode = "13";
                ehCode = "D"; // 입원 약제비

                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2": // 부분공단일경우
                        mCode = "33";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "31"; // 전액공단일경우
                        emCode = "01";
                        break;

                    default:
                        mCode = "32"; // 전액본인일경우
                        emCode = "02";
                        break;
                }
            }

            // v089부터 외래 항암제 처방구분 세분류 추가
            else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir), "089") >= 0 && Strings.UCase(Gu) == "E")
            {
                // Same gate as Gu "D"; mCode runs 41 to 43 and emCode 01 to 03.
                hCode = "13";
                ehCode = "E"; // 외래 약제비
                switch (Strings.Trim(Yakgu))
                {
                    case "1":
                    case "2": // 부분공단일경우
                        mCode = "43";
                        emCode = "03";
                        break;

                    case "3":
                    case "4":
                        mCode = "41"; // 전액공단일경우
                        emCode = "01";
                        break;

                    default:
                        mCode = "42"; // 전액본인일경우
                        emCode = "02";
                        break;
                }
            }

            // 입원, 외래, 정액수가 외 처리
            else
            {
                // ehCode is built from the trimmed hCode, so padding on input does not reach the
                // EDI code. hCode values not listed go to the default at the end.
                switch (Strings.Trim(hCode))
                {
                    case "01": //  기본입원료
                        switch (Strings.Trim(mCode))
                        {
                            // These mCodes leave hCode "01" entirely and move to hCode "19" with a
                            // fixed Z/81 pair.
                            case "76":
                            case "77":// 정신질환
                                hCode = "19";
                                mCode = "30";
                                ehCode = "Z";
                                emCode = "81";
                                break;

                            default:
                                // CompareTo compares text, which orders two-digit codes correctly.
                                // "45" and "80" are at or above "40" and become "30" with emCode
                                // "03", while "25" keeps its mCode and gets emCode "02".
                                if (Strings.Trim(mCode).CompareTo("40") >= 0)
                                {
                                    mCode = "30"; // 4_, 5_, 6_, 70, 80 : 요양병원
                                    ehCode = Strings.Trim(hCode);
                                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                }
                                else
                                {
                                    ehCode = Strings.Trim(hCode);
                                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                }

                                break;
                        }

                        break;

                    // ehCode is set before the inner switch, so every mCode in this case keeps
                    // "02" as ehCode.
                    case "02": // 식대
                        ehCode = Strings.Trim(hCode);
                        switch (Strings.Trim(mCode))
                        {
                            case "90":
                            case "91":
                            case "92":
                            case "93": // 당뇨식이(고혈압) 
                                mCode = "99";
                                emCode = "10";
                                break;

                            case "95": // 선택진료특식
                                mCode = "99";
                                emCode = "11";
                                break;

                            default:
                                // Any other mCode from "50" upward collapses to the 99/99 pair;
                                // "45" instead yields emCode "04".
                                if (Strings.Trim(mCode).CompareTo("50") >= 0) // 50 이상은 금액에 포함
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

                    case "03": // 병실차액
                        // When Ymd is on or after "20210401" and hemoNot is "1", the line moves to
                        // hCode "19" with a Z/88 pair. The break leaves the case early, so the
                        // normal handling below is skipped.
                        if (Strings.Trim(Ymd).CompareTo("20210401") >= 0
                            && Strings.Trim(hemoNot) == "1") // 혈액투석의 항원결합체 병실차액 판단
                        {
                            hCode = "19";
                            mCode = "10";
                            ehCode = "Z";
                            emCode = "88";
                            break;
                        }

                        ehCode = Strings.Trim(hCode);
                        // Here the threshold is inclusive at "40": "40" itself becomes 99/99,
                        // while "35" keeps its mCode with emCode "03".
                        if (Strings.Trim(mCode).CompareTo("40") >= 0) // " 4_, 5_, 6_, 70, 80 : 개별공급료 병실차액
                        {
                            mCode = "99";
                            emCode = "99";
                        }
                        else
                        {
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        }

                        break;

                    case "04": // 보호자식대
                        // Same date and hemoNot override as hCode "03", applied before any other
                        // handling of this case.
                        if (Strings.Trim(Ymd).CompareTo("20210401") >= 0
                            && Strings.Trim(hemoNot) == "1") // 혈액투석의 항원결합체 병실차액 판단
                        {
                            hCode = "19";
                            mCode = "10";
                            ehCode = "Z";
                            emCode = "88";
                            break;
                        }

                        ehCode = Strings.Trim(hCode);
                        // Unlike "03", this test is strictly greater than "60". "60" and below all
                        // become mCode "10" with emCode "01", while "61" and up become 99/99.
                        if (Strings.Trim(mCode).CompareTo("60") > 0) // "00: 4_, 5_, 6_   10: 1_  50: 7_, 8_"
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

                    case "05": // 행위료
                    case "06": // 약제비
                    case "07": // 치료재료
                        // mCode is forced to "10" whatever it was, so emCode is always "01" for
                        // these three hCodes.
                        mCode = Conversions.ToString(10); // 공단부담금은 10
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;

                    case "08": // 재활치료료     
                        // ehCode is set here, but the override and "29" cases replace it with "Z",
                        // and "13" with Sw23 "Y" changes it to "15".
                        ehCode = Strings.Trim(hCode);
                        switch (Strings.Trim(mCode)) // M_, B_, V_, R_, H_, S_, F_, D_
                        {
                            // 의료보험 재활 및 외부공급 : 연령별 본인 부담 달라짐 21-01-25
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
                            case "51": //  자동승급은 52~64 인데 51은 C형간염지속

                                // This break leaves only the inner switch; the outer break after
                                // it then ends case "08".
                                if (Strings.Trim(Ymd).CompareTo("20210401") >= 0
                                        && Strings.Trim(hemoNot) == "1") // 혈액투석의 항원결합체 병실차액 판단
                                {
                                    hCode = "19";
                                    mCode = "10";
                                    ehCode = "Z";
                                    emCode = "88";
                                    break;
                                }

                                ehCode = Strings.Trim(hCode);
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");

                                break;

                            // Fixed move to hCode "19" with emCode "01", with no date or hemoNot
                            // check.
                            case "29": // 29: 고위관리 유해물질 대기질 작업환경 중환자실(산업보건법에 의한 업무상 질병의 치료 및 보호 요양)									
                                hCode = "19";
                                mCode = "10";
                                ehCode = "Z";
                                emCode = "01"; //01: 업무상질병의 치료 및 보호요양
                                break;

                            case "13": // 2021년부터 본인부담금경감법
                                // Sw23 is upper-cased, so "y" also counts. Both branches end with
                                // mCode "10" and emCode "01"; only hCode, and therefore ehCode,
                                // differ: "15" versus "08".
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

                            case "30":
                            case "31":
                            case "32":
                                // ehCode follows the new hCode "04" because it is assigned after
                                // the change.
                                hCode = "04"; // 다른항목들과 맞추다보니 not급여는 여기로 옮김
                                mCode = "99";
                                ehCode = Strings.Trim(hCode);
                                emCode = "99";
                                break;

                            // "40" and "41" map to "30" and "31", both giving emCode "03".
                            case "40":
                                mCode = "30";
                                ehCode = Strings.Trim(hCode);
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                break;

                            case "41":
                                mCode = "31";
                                ehCode = Strings.Trim(hCode);
                                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                break;

                            // Every mCode not listed above, including an empty one, ends as 99/99
                            // under ehCode "08".
                            default:
                                mCode = "99";
                                ehCode = Strings.Trim(hCode);
                                emCode = "99";
                                break;
                        }

                        break;

                    case "09": // 정신요법료
                        switch (Strings.Trim(mCode))
                        {
                            case "16":
                            case "17":
                                hCode = "19";
                                mCode = "10";
                                ehCode = "Z";
                                emCode = "89";
                                break;

                            default:
                                // sutakGu "L" in any case gives mCode "20" and emCode "02"; any
                                // other value gives "11" and "01".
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

                    case "10": // 정액수가 약제비
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");

                        break;

                    case "11": // 정액수가 치료재료대
                        mCode = "10";
                        ehCode = "S";
                        emCode = "01";
                        break;

                    case "12": // 정액수가 사병기
                        // mCode always ends as "10" under ehCode "S". Only emCode depends on the
                        // old mCode: "03" for 20 to 23 and "02" otherwise.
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

                    // mCode is left as passed in and emCode is fixed at "01". The private helper
                    // below instead copies its chosen mCode into emCode for hCode "14".
                    case "14":
                        ehCode = "L";
                        emCode = "01";
                        break;

                    // Covers hCodes not listed above, such as "13" or "15", when no Gu branch
                    // applied. The codes pass through, with emCode taken from mCode's first digit.
                    default:
                        ehCode = Strings.Trim(hCode);
                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                        break;

                }
            }
        }

        #region 암환자등록관리료(뿌리산정특례)
        /// <summary>
        /// 암환자등록관리료(뿌리산정특례)
        /// </summary>
        private static void EDIDRGCategoryHMCodeSeek(ref string hCode, ref string mCode, ref string ehCode, ref string emCode)
        {
            // The switch only picks mCode from the incoming hCode; afterwards hCode, ehCode and
            // emCode are set the same way for every input. Example: hCode "05" gives mCode "52",
            // then hCode "14", ehCode "L" and emCode "52".
            switch (Strings.Trim(hCode))
            {
                case "04":
                    mCode = "51";
                    break;

                case "05":
                case "06":
                    mCode = "52";
                    break;

                case "08":
                    mCode = "53";
                    break;

                case "09":
                    mCode = "54";
                    break;

                case "10":
                case "11":
                    mCode = "55";
                    break;

                // Other hCodes keep their incoming mCode, which then becomes emCode unchanged;
                // hCode "01" with mCode "20" ends with emCode "20".
                default:
                    break;
            }

            // The switch must read hCode before this line overwrites it.
            hCode = "14";
            ehCode = "L";
            emCode = mCode;       
        }
        #endregion
    }
}

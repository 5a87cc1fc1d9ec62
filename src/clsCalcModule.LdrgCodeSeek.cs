/*
 * Rewrites a pair of classification codes passed by reference, hCode and mCode, and fills the
 * derived pair ehCode and emCode from them. The single static method switches on the trimmed
 * hCode, and most branches then test whether the trimmed LTCDRG flag equals "1". When it does,
 * hCode is kept and mCode is normalized by a per-case rule. Otherwise the pair is replaced with
 * "14" and a case-specific sub code, and ehCode is set to "L". Only hCode, mCode, ehCode and
 * emCode are assigned anywhere in the method.
 */
using ConvenientLib;
using Dapper;
using MySql.Data.MySqlClient;
using System;

using cspRepositories;

using cspModels;
using cspCalculateStructure;
using cspVarSetup;
using Newtonsoft.Json;
using System.ComponentModel.Design;
using System.Windows.Forms;


namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Results come back only through the ref code arguments. An hCode outside the listed cases
        /// ("01" to "12" and "15") leaves all four untouched, so ehCode and emCode keep whatever
        /// the caller passed in. LTCDRG defaults to an empty string, which takes every non-"1"
        /// branch.
        /// </summary>
        public static void EDILDRGHMCodeSeek(string dbSde, string Yuhyung, string Gongsang
            , ref string hCode, ref string mCode, ref string ehCode, ref string emCode
            , ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4
            , ref string U100, string Yakgu, ref string Gu, ref string Gasan
            , string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "")
        {
            // Matching uses the result of clsVbfunc.Trim(hCode). Branches that keep hCode never
            // reassign it, so the Trim result is written only into ehCode.
            switch (clsVbfunc.Trim(hCode))
            {
                     // 주상병이 자궁경부이형성증( D06 ) 일 경우=========================================================
                case "01":
                    // Case "01" remaps without looking at LTCDRG: hCode "14", mCode "81", ehCode
                    // "L" and emCode "81".
                    hCode = "14";
                    mCode = "81";
                    ehCode = "L";
                    // emCode must be assigned after mCode. Reversing the two lines would copy the
                    // incoming sub code instead of "81".
                    emCode = clsVbfunc.Trim(mCode);
                    break;
                // 주상병이 파종성 혈관내 응고증후군( D65 ) 일 경우=========================================================
                case "02":
                    // The copies are taken first so that, with LTCDRG "1", the caller's codes pass
                    // through unchanged into ehCode and emCode. For any other LTCDRG value, the if
                    // block below overwrites all four.
                    ehCode = clsVbfunc.Trim(hCode);
                    emCode = clsVbfunc.Trim(mCode);
                    // An empty or default LTCDRG fails this test, so the remap to "14"/"82" runs.
                    if (clsVbfunc.Trim(LTCDRG) != "1")
                    {
                        hCode = "14";
                        mCode = "82";
                        ehCode = "L";
                        emCode = clsVbfunc.Trim(mCode);
                    }
                    break;
                // 주상병이 성장호르몬 치료를 요하는 소아에서의 성장부전( E23 ) 일 경우===========================
                case "03":
                    // Cases "03" through "12" share a two-way pattern. With LTCDRG "1", hCode is
                    // kept and only mCode is adjusted. Any other value maps to hCode "14" with sub
                    // code 80 plus the case number, for example "03" becomes "83" and "12" becomes
                    // "92".
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            // This is an ordinal string comparison, not a numeric one. With this
                            // rule "40" and "45" become "99", while "39" is kept as given.
                            if (string.CompareOrdinal(clsVbfunc.Trim(mCode), "40") >= 0)
                            {
                                mCode = "99";
                            }
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "83";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                    
                // 주상병이 아동기 및 청소년기의 정서장애( F9 ) 일 경우=========================================================
                case "04":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            // The sub code maps three ways. Exactly "60" becomes "50". A code
                            // ordinally above "60", such as "75", becomes "99". Anything else,
                            // such as "20" or "55", becomes "10".
                            if (clsVbfunc.Trim(mCode) == "60")
                            {
                                mCode = "50";
                            }
                            else if (string.CompareOrdinal(clsVbfunc.Trim(mCode), "60") > 0)
                            {
                                mCode = "99";
                            }
                            else
                            {
                                mCode = "10";
                            }
                            // Both copies are taken after the remap, so emCode reflects the new
                            // sub code, for example "50" rather than "60".
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "84";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 유굴성 강직증( G24 ) 일 경우=========================================================
                case "05":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            // Cases "05" to "07" and "10" to "12" collapse every incoming sub code
                            // to "10" under LTCDRG "1", whatever its value.
                            mCode = "10";
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "85";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 자율신경계의 다발성위축( G90 ) 일 경우=========================================================
                case "06":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            mCode = "10";
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "86";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 파킨슨씨병( G20 ) 일 경우=========================================================
                case "07":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            mCode = "10";
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "87";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 뇌혈관 질환( I63, I64 ) 일 경우=========================================================
                case "08":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            // With LTCDRG "1", this table applies. "10" and "20" become "10".
                            // "11", "21", "51" and "29" become "11". "23" becomes "12". "40"
                            // becomes "30" and "41" becomes "31". Any other code becomes "99".
                            // Because each branch writes a literal, even the identity cases
                            // replace the caller's untrimmed mCode.
                            switch (clsVbfunc.Trim(mCode))
                            {
                                case "11":
                                    {
                                        mCode = "11";
                                        break;
                                    }
                                case "10":
                                    {
                                        mCode = "10";
                                        break;
                                    }

                                case "21":
                                case "51":
                                    {
                                        mCode = "11";
                                        break;
                                    }

                                case "20":
                                    {
                                        mCode = "10";
                                        break;
                                    }

                                case "29":
                                    {
                                        mCode = "11";
                                        break;
                                    }

                                case "23":
                                    {
                                        mCode = "12";
                                        break;
                                    }

                                case "30":
                                case "31":
                                case "32":
                                    {
                                        // This is the only branch under LTCDRG "1" that changes
                                        // hCode. Sub codes "30", "31" and "32" move the pair to
                                        // "04"/"99", so ehCode below reports "04" rather than
                                        // "08".
                                        hCode = "04";
                                        mCode = "99";
                                        break;
                                    }

                                case "40":
                                    {
                                        mCode = "30";
                                        break;
                                    }

                                case "41":
                                    {
                                        mCode = "31";
                                        break;
                                    }

                                // The default catches empty and unlisted sub codes, for example
                                // "33" or "50", and sends them to "99".
                                default:
                                    {
                                        mCode = "99";
                                        break;
                                    }
                            }

                            // These copies run after the table, so they capture both the remapped
                            // sub code and the "04" override from the "30" to "32" branch.
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "88";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 다발성 경화증( G35 ) 일 경우=========================================================
                case "09":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            // sutakGu is compared without trimming. Only an exact "L" yields "20";
                            // null, an empty string or " L" all yield "11".
                            if (sutakGu == "L") { mCode = "20"; } else { mCode = "11"; }
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "89";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 류마티스성 관절염( M06 ) 일 경우=========================================================
                case "10":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            mCode = "10";
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "90";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 전신성 결합조직질환( M32,M312 ) 일 경우=========================================================
                case "11":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            mCode = "10";
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "91";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // 주상병이 기타의 척추병증( M46 ) 일 경우=========================================================
                case "12":
                    switch (clsVbfunc.Trim(LTCDRG))
                    {
                        case "1":
                            mCode = "10";
                            ehCode = clsVbfunc.Trim(hCode);
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                        default:
                            hCode = "14";
                            mCode = "92";
                            ehCode = "L";
                            emCode = clsVbfunc.Trim(mCode);
                            break;
                    }
                    break;
                // Case "15" ignores LTCDRG and maps to "14"/"93". There is no case for "13" or
                // "14", so an incoming "14" (the value the other branches produce) passes through
                // with all four arguments unchanged.
                case "15":
                    hCode = "14";
                    mCode = "93";
                    ehCode = "L";
                    emCode = clsVbfunc.Trim(mCode);
                    break;
            }
        }
    }
}

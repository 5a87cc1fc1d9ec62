/*
 * Converts an incoming pair of codes (hCode, mCode) into a second pair (ehCode, emCode), rewriting
 * hCode and mCode as it goes, with Gu, Yakgu, Gongsang, U100 and the shared modCommon.WSREC.EdiDir
 * value choosing the branch. EDIHMCodeSeekH can also move an amount from Kumak3 or Kumak4 into
 * Kumak1 or Kumak2, while EDILDRGHMCodeSeekH only sets codes, and most of its results use hCode
 * "14" and ehCode "L". Both methods test Gu before hCode, so a matching Gu value decides the
 * result whatever hCode holds. EdiDir is compared as text against thresholds such as "082", "087"
 * and "089", so the order is lexical, not numeric. The file also builds a REPLACE INTO statement
 * for the programlicense table from escaped values and runs it through modCommon.My_EXECUTE.
 */
using System;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using cspModels;

namespace lanviNix {
    public partial class clsCalcModule {
        // 급여청구용 제일 하항
        public static void EDIHMCodeSeekH(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, 
        string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "") {
            // Every output comes back through ref parameters; nothing is returned. Checks run in a
            // fixed order: Gu "2", Gu "3", then Gu A/B/D/E gated by EdiDir, and only then a switch
            // on hCode. A is scratch space that holds the trimmed mCode for the "30" test.
            string A;
            // Gu is trimmed for the "2" and "3" tests but only upper-cased for the A/B/D/E tests.
            // A Gu of " a" with a space therefore fails every test and falls through to the hCode
            // switch.
            if (Strings.Trim(Gu ?? "") == "2") {
                // BigupHangMokH gets the caller's hCode, so this call must stay ahead of the next
                // line, which overwrites hCode with "18".
                mCode = BigupHangMokH(hCode, mCode, Gasan);
                hCode = "18";
                // Because dbSde is upper-cased, "c" and "C" both skip the amount move. Kumak4 is
                // still zeroed below, so its value is lost rather than copied into Kumak1 or
                // Kumak2.
                if (string.Compare(Strings.UCase(dbSde), "C") != 0) {
                    A = Strings.Trim(mCode);
                    // The amount goes to Kumak1 when Gasan is exactly "1" and to Kumak2 otherwise.
                    // Example: Kumak4 = 5000, Gasan "1", dbSde "A" gives Kumak1 = 5000, then
                    // Kumak4 = 0.
                    if (string.Compare(A, "30") == 0) {
                        if (string.Compare(Gasan, "1") == 0)
                            Kumak1 = Kumak4;
                        else
                            Kumak2 = Kumak4;
                    } else if (string.Compare(Gasan, "1") == 0) {
                        Kumak1 = Kumak4;
                    } else {
                        Kumak2 = Kumak4;
                    }
                }
                // Kumak4 is cleared whichever way dbSde went, so the same amount is never in both
                // Kumak4 and Kumak1/Kumak2 after this branch.
                Kumak4 = 0;
                ehCode = "W";
                // emCode is built from the first character of the new mCode, turned into a number
                // by modCommon.myVal and padded by the "00" pattern. For mCode "30", "3" becomes
                // "03".
                emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                // 허가초과처리의 경우(공상포함) 건보공단 초과, 본인 추가금액: 0원
            } else if (string.Compare(Strings.Trim(Gu ?? ""), "3") == 0) {
                // Plain | and & are used, so every comparison runs and nothing short-circuits. The
                // test passes when EdiDir sorts below "082", or when Gongsang is "4" or "7" and
                // U100 is not "1". Example: EdiDir "090", Gongsang "4", U100 "" takes the "17"/"V"
                // path.
                if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "082") < 0 | ((string.Compare(Strings.Trim(Gongsang ?? ""), "4") == 0 | string.Compare(Strings.Trim(Gongsang ?? ""), "7") == 0) & string.Compare(Strings.Trim(U100 ?? ""), "1") != 0)) {  // 기준일자 : 04년부터
                    // As in the Gu "2" branch, BigupHangMokH must see the original hCode before it
                    // is replaced with "17".
                    mCode = BigupHangMokH(hCode, mCode, Gasan);
                    hCode = "17";
                    if (string.Compare(Strings.UCase(dbSde), "C") != 0) {
                        A = Strings.Trim(mCode);
                        if (string.Compare(A, "30") == 0) {
                            if (string.Compare(Gasan, "1") == 0)
                                Kumak1 = Kumak3;
                            else
                                Kumak2 = Kumak3;
                        } else if (string.Compare(Gasan, "1") == 0) {
                            Kumak1 = Kumak3;
                        } else {
                            Kumak2 = Kumak3;
                        }
                    }

                    ehCode = "V";
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                } else // 기준일 전이거나 5년초과 공단
                {
                    // Here mCode comes from Yakgu instead of BigupHangMokH: "1"/"2" give "30",
                    // "3"/"4"/"5" give "10", and anything else, including empty or null, gives
                    // "20".
                    hCode = "16";
                    switch (Strings.Trim(Yakgu ?? "")) {
                        case "1":
                        case "2":
                            {
                                mCode = "30";
                                break;
                            }

                        case "3":
                        case "4":
                        case "5":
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

                    // The same Gasan-driven move as above, taken from Kumak3 instead of Kumak4.
                    // With Yakgu "1" and Gasan "2", mCode is "30" and Kumak2 receives Kumak3.
                    if (string.Compare(Strings.UCase(dbSde), "C") != 0) {
                        A = Strings.Trim(mCode);
                        if (string.Compare(A, "30") == 0) {
                            if (string.Compare(Gasan, "1") == 0)
                                Kumak1 = Kumak3;
                            else
                                Kumak2 = Kumak3;
                        } else if (string.Compare(Gasan, "1") == 0) {
                            Kumak1 = Kumak3;
                        } else {
                            Kumak2 = Kumak3;
                        }
                    }

                    // For mCode "30", "10" or "20", emCode comes out as "03", "01" or "02".
                    ehCode = "U";
                    emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                }

                // Kumak3 is cleared after both sub-branches, and also when dbSde is "C" and
                // nothing was copied.
                Kumak3 = 0;
                // 직권감면 A(일반)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "087") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "A") == 0) {
                hCode = "13";
                ehCode = "A";
                // Each of the four Gu letters uses the same Yakgu layout: "1"/"2" give a first
                // digit with 3 and emCode "03", "3"/"4" give 1 and "01", and anything else gives 2
                // and "02". Unlike the Gu "3" path, "5" lands in the default here.
                switch (Strings.Trim(Yakgu ?? "")) {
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

                // 직권감면 B(일반)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "087") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "B") == 0) {
                // Same layout as A, with mCode in the twenties: Yakgu "3" gives mCode "21" and
                // emCode "01".
                hCode = "13";
                ehCode = "B";
                switch (Strings.Trim(Yakgu ?? "")) {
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
                // 직권감면 D(정신보건)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "089") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "D") == 0) {
                // The threshold here is "089", not "087". EdiDir "088" with Gu "D" therefore
                // reaches the hCode switch.
                hCode = "13";
                ehCode = "D";
                switch (Strings.Trim(Yakgu ?? "")) {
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
                // 직권감면 E(정신보건)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "089") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "E") == 0) {
                // Same layout as D, with mCode in the forties: Yakgu "9" gives mCode "42" and
                // emCode "02".
                hCode = "13";
                ehCode = "E";
                switch (Strings.Trim(Yakgu ?? "")) {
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

            } else {
                // An hCode that matches no case here leaves ehCode and emCode exactly as the
                // caller passed them in.
                switch (Strings.Trim(hCode)) {
                    case "01":
                        {
                            ehCode = Strings.Trim(hCode);
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            // The comparison is textual, so "4" also counts as at or above "30".
                            // Example: mCode "25" gives emCode "02", while "35" gives "99" for
                            // both codes.
                            if (string.Compare(Strings.Trim(mCode), "30") >= 0) {
                                mCode = "99";
                                emCode = "99";
                            }

                            break;
                        }

                    case "02":
                        {
                            ehCode = Strings.Trim(hCode);
                            // The listed values take priority over the ">= 50" rule in default.
                            // "90" to "93" give emCode "04", "95" gives "11", and "94", which has
                            // no case, ends as "99".
                            switch (Strings.Trim(mCode)) {
                                case "90":
                                case "91":
                                case "92":
                                case "93":
                                    {
                                        mCode = "99";
                                        emCode = "04";
                                        break;
                                    }

                                case "95":
                                    {
                                        mCode = "99";
                                        emCode = "11";
                                        break;
                                    }

                                case "16":
                                    {
                                        mCode = "99";
                                        emCode = "99";
                                        break;
                                    }

                                default:
                                    {
                                        // "16" has its own case above, because by this test alone
                                        // it would keep its own mCode and get emCode "01".
                                        if (string.Compare(Strings.Trim(mCode), "50") >= 0) {
                                            mCode = "99";
                                            emCode = "99";
                                        } else {
                                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                        }

                                        break;
                                    }
                            }

                            break;
                        }

                    case "03":
                        {
                            ehCode = Strings.Trim(hCode);
                            // mCode is folded to "20" or "10", or both codes become "99". An
                            // unknown or empty mCode becomes "10" with emCode "01".
                            switch (Strings.Trim(mCode)) {
                                case "15":
                                case "25":
                                    {
                                        mCode = "20";
                                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                        break;
                                    }

                                case "10":
                                case "22":
                                case "30":
                                    {
                                        mCode = "10";
                                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                        break;
                                    }

                                case "40":
                                case "41":
                                    {
                                        mCode = "99";
                                        emCode = "99";
                                        break;
                                    }

                                default:
                                    {
                                        mCode = "10";
                                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                        break;
                                    }
                            }

                            break;
                        }

                    case "04":
                        {
                            ehCode = Strings.Trim(hCode);
                            // Only the nine listed mCodes are kept, with emCode taken from their
                            // first digit, so "21" gives "02". Any other mCode makes both codes
                            // "99".
                            switch (Strings.Trim(mCode)) {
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
                                        emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                                        break;
                                    }

                                default:
                                    {
                                        mCode = "99";
                                        emCode = "99";
                                        break;
                                    }
                            }

                            break;
                        }

                    // The incoming mCode is ignored and the result is always mCode "10" with
                    // emCode "01".
                    case "05":
                        {
                            mCode = "10";
                            ehCode = Strings.Trim(hCode);
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        }

                    case "06":
                    case "07":
                        {
                            // "06" and "07" are rewritten to "04" before ehCode is copied from
                            // hCode, so ehCode comes out "04", not the original value.
                            hCode = "04";
                            mCode = "99";
                            ehCode = Strings.Trim(hCode);
                            emCode = "99";
                            break;
                        }

                    // hCode and mCode are left unchanged and only ehCode and emCode are set; mCode
                    // "52" gives emCode "05".
                    case "14":
                        {
                            ehCode = "L";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        }
                }
            }
        }
        // 급여청구용 제일 하항
        public static void EDILDRGHMCodeSeekH(string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, 
        string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "") {
            // Follows the same Gu and EdiDir order as EDIHMCodeSeekH but never touches the Kumak
            // amounts and never calls BigupHangMokH. In the Gu "2", Gu "3" and hCode paths, emCode
            // is set to the trimmed mCode, so Gu "2" ends as hCode "14", mCode "93", ehCode "L",
            // emCode "93".
            if (string.Compare(Strings.Trim(Gu ?? ""), "2") == 0) {
                hCode = "14";
                mCode = "93";
                ehCode = "L";
                emCode = Strings.Trim(mCode);
                // 허가초과처리의 경우(공상포함) 건보공단 초과, 본인 추가금액: 0원
            } else if (string.Compare(Strings.Trim(Gu ?? ""), "3") == 0) {
                // The same EdiDir/Gongsang/U100 test as in EDIHMCodeSeekH, evaluated without
                // short-circuit. Both outcomes here set mCode and emCode to "92".
                if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "082") < 0 | ((string.Compare(Strings.Trim(Gongsang ?? ""), "4") == 0 | string.Compare(Strings.Trim(Gongsang ?? ""), "7") == 0) & string.Compare(Strings.Trim(U100 ?? ""), "1") != 0)) { // 기준일자 : 04년부터
                    hCode = "14";
                    mCode = "92";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                } else {// 기준일 전이거나 5년초과 공단
                    hCode = "14";
                    mCode = "92";
                    ehCode = "L";
                    emCode = Strings.Trim(mCode);
                }

                // 직권감면 A(일반)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "087") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "A") == 0) {
                // The Gu A/B/D/E branches, with their "087"/"089" thresholds and Yakgu layout,
                // match EDIHMCodeSeekH, so any change to one should be made in both methods.
                hCode = "13";
                ehCode = "A";
                switch (Strings.Trim(Yakgu ?? "")) {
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

                // 직권감면 B(일반)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "087") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "B") == 0) {
                hCode = "13";
                ehCode = "B";
                switch (Strings.Trim(Yakgu ?? "")) {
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
                // 직권감면 D(정신보건)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "089") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "D") == 0) {
                hCode = "13";
                ehCode = "D";
                switch (Strings.Trim(Yakgu ?? "")) {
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
                // 직권감면 E(정신보건)
            } else if (string.Compare(Strings.UCase(modCommon.WSREC.EdiDir ?? ""), "089") >= 0 & string.Compare(Strings.UCase(Gu ?? ""), "E") == 0) {
                hCode = "13";
                ehCode = "E";
                switch (Strings.Trim(Yakgu ?? "")) {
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
            } else {
                // Unlike the other method, this switch has a default, so every hCode reaching it
                // gets outputs. "01" to "05" give mCode and emCode "81" to "85", and anything else
                // gives "94".
                switch (Strings.Trim(hCode)) {
                    case "01":
                        {
                            hCode = "14";
                            mCode = "81";
                            ehCode = "L";
                            emCode = Strings.Trim(mCode);
                            break;
                        }

                    case "02":
                        {
                            hCode = "14";
                            mCode = "82";
                            ehCode = "L";
                            emCode = Strings.Trim(mCode);
                            break;
                        }

                    case "03":
                        {
                            hCode = "14";
                            mCode = "83";
                            ehCode = "L";
                            emCode = Strings.Trim(mCode);
                            break;
                        }

                    case "04":
                        {
                            hCode = "14";
                            mCode = "84";
                            ehCode = "L";
                            emCode = Strings.Trim(mCode);
                            break;
                        }

                    case "05":
                        {
                            hCode = "14";
                            mCode = "85";
                            ehCode = "L";
                            emCode = Strings.Trim(mCode);
                            break;
                        }

                    // Only this case keeps the incoming mCode, and emCode comes from its first
                    // digit instead of the whole code: mCode "31" gives "03".
                    case "14":
                        {
                            ehCode = "L";
                            emCode = Strings.Format(modCommon.myVal(Strings.Left(mCode, 1)), "00");
                            break;
                        }

                    default:
                        {
                            // This also covers "06", "07" and an empty hCode, which all end as
                            // hCode "14" and mCode "94".
                            hCode = "14";
                            mCode = "94";
                            ehCode = "L";
                            emCode = Strings.Trim(mCode);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// A null value becomes an empty string instead of reaching MySqlHelper.EscapeString. The
        /// escaped text is meant to sit inside the single quotes built by plTableAdd.
        /// </summary>
        private static string EscapeSqlValue(string value) {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Writes one row of eight text columns into programlicense through the shared connection
        /// modCommon.myCon. Every argument is escaped and quoted, so each is stored as a string
        /// literal, and null arrives as ''.
        /// </summary>
        private static void plTableAdd(string pYH, string pLocal, string pGubun, string pVersion, string pLicense, string pEtc1, string pEtc2, string pEtc3) {
            // REPLACE INTO is a MySQL statement: when the new row collides with an existing one on
            // a primary or unique key, the old row is deleted and the new one inserted, so calling
            // again with the same key values overwrites the row instead of failing.
            string strQuery = " REPLACE INTO programlicense ";
            strQuery += "\n ( pl_yh, pl_local, pl_gubun, pl_version, pl_license, pl_etc1, pl_etc2, pl_etc3 ) ";
            strQuery += "\n VALUES ( ";
            // The value order has to follow the column list above: pYH to pl_yh, through pEtc3 to
            // pl_etc3.
            strQuery += "\n '" + EscapeSqlValue(pYH) + "', '" + EscapeSqlValue(pLocal) + "', '" + EscapeSqlValue(pGubun) + "', '" + EscapeSqlValue(pVersion) + "', '" + EscapeSqlValue(pLicense) + "', '" + EscapeSqlValue(pEtc1) + "', '" + EscapeSqlValue(pEtc2) + "', '" + EscapeSqlValue(pEtc3) + "' ) ";
            // The statement runs with modCommon.myCon and modCommon.WSREC.DBDir as passed to
            // My_EXECUTE; nothing is returned to report the result.
            modCommon.My_EXECUTE(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);
        }

        public static void licenseAdd() {
            // The parameterless overload only forwards to the one-argument licenseAdd with an
            // empty string.
            licenseAdd("");
        }

    }
}

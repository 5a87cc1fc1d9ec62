/*
 * Rewrites a pair of claim codes (hCode/mCode, and for some cases ehCode/emCode) in place, and for
 * some cases moves an amount between the Kumak slots. It reads the caller's codes, the Gu, Yakgu,
 * dbSde and Yuhyung flags, and the shared modCommon.WSREC.EdiDir value. The first Gu value that
 * matches picks one branch, and that branch sets the new codes directly. When no Gu branch
 * matches, a switch on the current hCode remaps mCode, and sometimes hCode, in a single pass.
 * Every string test uses VB CompareString with binary (ordinal) comparison, so "<" and ">="
 * compare character by character rather than as numbers.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using VBStrings = Microsoft.VisualBasic.Strings;

namespace lanviNix {
    public partial class clsCalcModule {
        /// <summary>
        /// All results come back through the ref parameters, and there is no return value. The
        /// chosen branch is the first one that matches: Gu "2", then Gu "3", then Gu A/B (only when
        /// EdiDir &gt;= "087"), then Gu D/E (only when EdiDir &gt;= "089"), and otherwise the hCode
        /// switch. A branch that sets hCode to 18, 17, 16 or 13 therefore never reaches the switch.
        /// </summary>
        public static void DISKHMCodeSeek (string dbSde, string Yuhyung, string Gongsang, ref string hCode, ref string mCode, ref string ehCode, ref string emCode, ref double Kumak1, ref double Kumak2, ref double Kumak3, ref double Kumak4, ref string U100, string Yakgu, ref string Gu, ref string Gasan, string sutakGu, string yCode, string LTCDRG = "", string notWDRG = "", string tewonYak = "", string Sw23 = "") {
            // Gu is trimmed here and in the "3" test, so " 2" matches. The letter tests further
            // down only upper-case Gu, so " A" does not match them, but "a" does.
            if (Operators.CompareString (VBStrings.Trim (Gu), "2", false) == 0) {
                // bigupHangMok must get the incoming hCode before the next line overwrites it with
                // "18". If the two lines were swapped, it would always see "18".
                mCode = bigupHangMok (hCode, mCode);
                hCode = "18";
                // When dbSde is "C", no amount is copied, yet Kumak4 is still cleared below, so
                // its value is dropped.
                if (Operators.CompareString (VBStrings.UCase (dbSde), "C", false) != 0) {
                    string trimmedMCode = VBStrings.Trim (mCode);
                    if (Operators.CompareString (trimmedMCode, "30", false) == 0) {
                        // The amount goes to Kumak1 when Gasan is exactly "1", with no trim; any
                        // other value, including " 1", sends it to Kumak2.
                        if (Operators.CompareString (Gasan, "1", false) == 0) {
                            Kumak1 = Kumak4;
                        } else {
                            Kumak2 = Kumak4;
                        }
                    } else if (Operators.CompareString (Gasan, "1", false) == 0) {
                        Kumak1 = Kumak4;
                    } else {
                        Kumak2 = Kumak4;
                    }
                }
                // Kumak4 is zeroed after the copy so the same amount is not held in two slots at
                // once, for example Kumak4 = 5000 and Gasan "1" gives Kumak1 = 5000 and Kumak4 =
                // 0.
                Kumak4 = 0.0;
            } else if (Operators.CompareString (VBStrings.Trim (Gu), "3", false) == 0) {
                // EdiDir is compared as a string, so "081" < "082" is true, but "1" is not less
                // than "082" because '1' sorts after '0'. The `|` operator evaluates all three
                // tests; any one being true takes the bigupHangMok path.
                if (Operators.CompareString (VBStrings.UCase (modCommon.WSREC.EdiDir), "082", false) < 0 | Operators.CompareString (VBStrings.Trim (Gongsang), "4", false) == 0 | Operators.CompareString (VBStrings.Trim (Gongsang), "7", false) == 0) {
                    // As in the Gu "2" branch, the incoming hCode is passed before it is replaced,
                    // here with "17".
                    mCode = bigupHangMok (hCode, mCode);
                    hCode = "17";
                    if (Operators.CompareString (VBStrings.UCase (dbSde), "C", false) != 0) {
                        string trimmedMCode = VBStrings.Trim (mCode);
                        if (Operators.CompareString (trimmedMCode, "30", false) == 0) {
                            if (Operators.CompareString (Gasan, "1", false) == 0) {
                                Kumak1 = Kumak3;
                            } else {
                                Kumak2 = Kumak3;
                            }
                        } else if (Operators.CompareString (Gasan, "1", false) == 0) {
                            Kumak1 = Kumak3;
                        } else {
                            Kumak2 = Kumak3;
                        }
                    }
                } else {
                    // On this path mCode comes from Yakgu alone and is not derived from the
                    // incoming codes.
                    hCode = "16";
                    string yakguCode = VBStrings.Trim (Yakgu);
                    // Trimmed Yakgu "1" or "2" gives "30", "3" or "4" gives "10", and anything
                    // else, blank included, gives "20".
                    if (Operators.CompareString (yakguCode, "1", false) != 0 && Operators.CompareString (yakguCode, "2", false) != 0) {
                        if (Operators.CompareString (yakguCode, "3", false) != 0 && Operators.CompareString (yakguCode, "4", false) != 0) {
                            mCode = "20";
                        } else {
                            mCode = "10";
                        }
                    } else {
                        mCode = "30";
                    }
                    // Both inner branches route Kumak3 by Gasan, as in the Gu "2" branch, and are
                    // skipped when dbSde is "C".
                    if (Operators.CompareString (VBStrings.UCase (dbSde), "C", false) != 0) {
                        string trimmedMCode = VBStrings.Trim (mCode);
                        if (Operators.CompareString (trimmedMCode, "30", false) == 0) {
                            if (Operators.CompareString (Gasan, "1", false) == 0) {
                                Kumak1 = Kumak3;
                            } else {
                                Kumak2 = Kumak3;
                            }
                        } else if (Operators.CompareString (Gasan, "1", false) == 0) {
                            Kumak1 = Kumak3;
                        } else {
                            Kumak2 = Kumak3;
                        }
                    }
                }
                // Kumak3 is cleared on both sub-paths of Gu "3", and even when dbSde is "C" and
                // nothing was copied.
                Kumak3 = 0.0;
            } else if (Operators.CompareString (VBStrings.UCase (modCommon.WSREC.EdiDir), "087", false) >= 0 & Operators.CompareString (VBStrings.UCase (Gu), "A", false) == 0) {
                // The Gu letter branches set hCode "13" and copy the letter into ehCode. None of
                // them touches the Kumak amounts.
                hCode = "13";
                ehCode = "A";
                // Same Yakgu split as above. "1"/"2" gives mCode "13" and emCode "30", "3"/"4"
                // gives "11"/"10", and other values give "12"/"20".
                string yakguCode = VBStrings.Trim (Yakgu);
                if (Operators.CompareString (yakguCode, "1", false) != 0 && Operators.CompareString (yakguCode, "2", false) != 0) {
                    if (Operators.CompareString (yakguCode, "3", false) != 0 && Operators.CompareString (yakguCode, "4", false) != 0) {
                        mCode = "12";
                        emCode = "20";
                    } else {
                        mCode = "11";
                        emCode = "10";
                    }
                } else {
                    mCode = "13";
                    emCode = "30";
                }
            } else if (Operators.CompareString (VBStrings.UCase (modCommon.WSREC.EdiDir), "087", false) >= 0 & Operators.CompareString (VBStrings.UCase (Gu), "B", false) == 0) {
                hCode = "13";
                ehCode = "B";
                // Gu "B" uses the same Yakgu split with mCode 23/21/22, and emCode repeats the
                // "30"/"10"/"20" pattern of Gu "A".
                string yakguCode = VBStrings.Trim (Yakgu);
                if (Operators.CompareString (yakguCode, "1", false) != 0 && Operators.CompareString (yakguCode, "2", false) != 0) {
                    if (Operators.CompareString (yakguCode, "3", false) != 0 && Operators.CompareString (yakguCode, "4", false) != 0) {
                        mCode = "22";
                        emCode = "20";
                    } else {
                        mCode = "21";
                        emCode = "10";
                    }
                } else {
                    mCode = "23";
                    emCode = "30";
                }
            } else if (Operators.CompareString (VBStrings.UCase (modCommon.WSREC.EdiDir), "089", false) >= 0 & Operators.CompareString (VBStrings.UCase (Gu), "D", false) == 0) {
                hCode = "13";
                ehCode = "D";
                string yakguCode = VBStrings.Trim (Yakgu);
                if (Operators.CompareString (yakguCode, "1", false) != 0 && Operators.CompareString (yakguCode, "2", false) != 0) {
                    if (Operators.CompareString (yakguCode, "3", false) != 0 && Operators.CompareString (yakguCode, "4", false) != 0) {
                        mCode = "32";
                        emCode = "02";
                    } else {
                        mCode = "31";
                        emCode = "01";
                    }
                } else {
                    mCode = "33";
                    emCode = "03";
                }
            } else if (Operators.CompareString (VBStrings.UCase (modCommon.WSREC.EdiDir), "089", false) >= 0 & Operators.CompareString (VBStrings.UCase (Gu), "E", false) == 0) {
                hCode = "13";
                ehCode = "E";
                // Gu "E" follows Gu "D" but with mCode 43/41/42.
                string yakguCode = VBStrings.Trim (Yakgu);
                if (Operators.CompareString (yakguCode, "1", false) != 0 && Operators.CompareString (yakguCode, "2", false) != 0) {
                    if (Operators.CompareString (yakguCode, "3", false) != 0 && Operators.CompareString (yakguCode, "4", false) != 0) {
                        mCode = "42";
                        emCode = "02";
                    } else {
                        mCode = "41";
                        emCode = "01";
                    }
                } else {
                    mCode = "43";
                    emCode = "03";
                }
            } else {
                // Only the trimmed hCode selects the case. A case that does not assign hCode
                // leaves the caller's original, untrimmed string in place.
                string trimmedHCode = VBStrings.Trim (hCode);
                // The switch runs once, so a case that rewrites hCode, such as "09" producing
                // "11", is not followed by the "11" case. hCode values not listed leave both codes
                // unchanged.
                switch (trimmedHCode) {
                case "01":
                    // Any mCode from 60 to 64 collapses to "40" for dbSde "S" and to "30" for
                    // every other dbSde. Other mCode values pass through unchanged.
                    if (Operators.CompareString (VBStrings.Trim (mCode), "60", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "61", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "62", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "63", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "64", false) == 0) {
                        if (Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0) {
                            mCode = "40";
                            return;
                        }
                        mCode = "30";
                    }
                    return;
                case "02":
                    // Mid takes the 8th character of yCode, counting from 1, and returns "" when
                    // yCode is shorter. For example, dbSde "s", mCode "10" and yCode "12345674"
                    // turn mCode into "20".
                    if (Operators.CompareString (VBStrings.Trim (mCode), "10", false) == 0 & Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0 & Operators.CompareString (VBStrings.Mid (yCode, 8, 1), "4", false) == 0) {
                        mCode = "20";
                    }
                    // `&` binds tighter than `|`, so this reads as dbSde "S", or dbSde "D"
                    // together with Yuhyung "07"/"08".
                    if (Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0 | Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "D", false) == 0 & (Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0 | Operators.CompareString (VBStrings.Trim (Yuhyung), "08", false) == 0)) {
                        if (Operators.CompareString (VBStrings.Trim (mCode), "50", false) == 0) {
                            mCode = "60";
                        } else if (Operators.CompareString (VBStrings.Left (mCode, 1), "9", false) == 0 & Operators.CompareString (VBStrings.Trim (Yuhyung), "08", false) != 0) {
                            if (Operators.CompareString (VBStrings.Trim (Yuhyung), "04", false) == 0) {
                                mCode = "60";
                            } else {
                                mCode = "70";
                            }
                        } else if (Operators.CompareString (VBStrings.Left (mCode, 1), "9", false) == 0 & Operators.CompareString (VBStrings.Trim (Yuhyung), "08", false) == 0) {
                            mCode = "90";
                        }
                    }
                    // The second pass applies only to dbSde "D" with Yuhyung sorting below "07",
                    // such as "04" or blank. This excludes the D cases already handled above,
                    // where Yuhyung had to be "07" or "08".
                    if (!(Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "D", false) == 0 & Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) < 0)) {
                        return;
                    }
                    // Under that condition, 50, 60, 70 and 80 all become "50", and any mCode
                    // starting with "9" becomes "88", so mCode "95" with Yuhyung "03" ends as
                    // "88".
                    if (Operators.CompareString (VBStrings.Trim (mCode), "50", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "60", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "70", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "80", false) == 0) {
                        mCode = "50";
                        return;
                    }
                    if (Operators.CompareString (VBStrings.Left (mCode, 1), "9", false) != 0) {
                        return;
                    }
                    mCode = "88";
                    return;
                case "04":
                    // else-if keeps the two steps apart: "50" becomes "40" and stops there. It is
                    // not then taken for "60", and "60" becomes "50".
                    if (Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0) {
                        if (Operators.CompareString (VBStrings.Trim (mCode), "50", false) == 0) {
                            mCode = "40";
                        } else if (Operators.CompareString (VBStrings.Trim (mCode), "60", false) == 0) {
                            mCode = "50";
                        }
                    }
                    // Returns unless dbSde is "D" and Yuhyung is neither "07" nor "08". A dbSde
                    // "S" call therefore never reaches the 88 mapping below.
                    if (!(Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "D", false) == 0 & !(Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0 | Operators.CompareString (VBStrings.Trim (Yuhyung), "08", false) == 0))) {
                        return;
                    }
                    // mCode values 40, 41, 45, 70 and 71 become "88", "60" becomes "50", and
                    // anything else stays.
                    if (Operators.CompareString (VBStrings.Trim (mCode), "40", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "45", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "41", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "70", false) == 0 | Operators.CompareString (VBStrings.Trim (mCode), "71", false) == 0) {
                        mCode = "88";
                        return;
                    }
                    if (Operators.CompareString (VBStrings.Trim (mCode), "60", false) != 0) {
                        return;
                    }
                    mCode = "50";
                    return;
                case "08":
                    // Yuhyung "07" leaves case "08" untouched, so hCode and mCode are returned
                    // exactly as given.
                    if (Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0) {
                        return;
                    }
                    // Normalisation happens first: 20 becomes 10, 21, 29 and 51 become 11, and 23
                    // becomes 12. Later tests see these new values, so an incoming "21" is checked
                    // as "11" and matches none of them.
                    string adjustedMCode = VBStrings.Trim (mCode);
                    if (Operators.CompareString (adjustedMCode, "20", false) != 0) {
                        if (Operators.CompareString (adjustedMCode, "21", false) == 0 | Operators.CompareString (adjustedMCode, "51", false) == 0) {
                            mCode = "11";
                        } else if (Operators.CompareString (adjustedMCode, "29", false) == 0) {
                            mCode = "11";
                        } else if (Operators.CompareString (adjustedMCode, "23", false) == 0) {
                            mCode = "12";
                        }
                    } else {
                        mCode = "10";
                    }
                    // Yuhyung other than "08" remaps by dbSde below, while "08" shifts the 30s and
                    // 40s down without changing hCode.
                    if (Operators.CompareString (VBStrings.Trim (Yuhyung), "08", false) != 0) {
                        if (Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "D", false) == 0) {
                            string finalMCode = VBStrings.Trim (mCode);
                            // For dbSde "D", mCode 30, 31 and 32 all move to hCode "04" and mCode
                            // "88". For example, hCode "08" with mCode "31" and Yuhyung "05" ends
                            // as "04"/"88".
                            if (Operators.CompareString (finalMCode, "13", false) != 0) {
                                if (Operators.CompareString (finalMCode, "30", false) == 0) {
                                    hCode = "04";
                                    mCode = "88";
                                    return;
                                }
                                if (Operators.CompareString (finalMCode, "31", false) == 0) {
                                    hCode = "04";
                                    mCode = "88";
                                    return;
                                }
                                if (Operators.CompareString (finalMCode, "32", false) != 0) {
                                    return;
                                }
                                hCode = "04";
                                mCode = "88";
                                return;
                            } else {
                                // mCode "13" is only rewritten when Sw23 is "Y" in either case.
                                // The default "" leaves it unchanged.
                                if (Operators.CompareString (VBStrings.UCase (Sw23), "Y", false) != 0) {
                                    return;
                                }
                                hCode = "15";
                                mCode = "10";
                                return;
                            }
                        } else {
                            // A dbSde other than "D" or "S" gets only the normalisation above.
                            if (Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) != 0) {
                                return;
                            }
                            string finalMCode = VBStrings.Trim (mCode);
                            // For dbSde "S", 30 becomes 04/60, 31 and 32 become 04/61, 40 stays on
                            // hCode 08 as mCode 20, and 41 as mCode 21.
                            if (Operators.CompareString (finalMCode, "13", false) != 0) {
                                if (Operators.CompareString (finalMCode, "30", false) == 0) {
                                    hCode = "04";
                                    mCode = "60";
                                    return;
                                }
                                if (Operators.CompareString (finalMCode, "31", false) == 0) {
                                    hCode = "04";
                                    mCode = "61";
                                    return;
                                }
                                if (Operators.CompareString (finalMCode, "32", false) == 0) {
                                    hCode = "04";
                                    mCode = "61";
                                    return;
                                }
                                if (Operators.CompareString (finalMCode, "40", false) == 0) {
                                    hCode = "08";
                                    mCode = "20";
                                    return;
                                }
                                if (Operators.CompareString (finalMCode, "41", false) != 0) {
                                    return;
                                }
                                hCode = "08";
                                mCode = "21";
                                return;
                            } else {
                                if (Operators.CompareString (VBStrings.UCase (Sw23), "Y", false) != 0) {
                                    return;
                                }
                                hCode = "15";
                                mCode = "10";
                                return;
                            }
                        }
                    } else {
                        // With Yuhyung "08", hCode remains "08". mCode 30 becomes 20, 31 and 32
                        // become 21, 40 becomes 30, and 41 becomes 31.
                        if (Operators.CompareString (VBStrings.Trim (mCode), "30", false) == 0) {
                            mCode = "20";
                            return;
                        }
                        if (Operators.CompareString (VBStrings.Trim (mCode), "31", false) == 0) {
                            mCode = "21";
                            return;
                        }
                        if (Operators.CompareString (VBStrings.Trim (mCode), "32", false) == 0) {
                            mCode = "21";
                            return;
                        }
                        if (Operators.CompareString (VBStrings.Trim (mCode), "40", false) == 0) {
                            mCode = "30";
                            return;
                        }
                        if (Operators.CompareString (VBStrings.Trim (mCode), "41", false) != 0) {
                            return;
                        }
                        mCode = "31";
                        return;
                    }
                case "09":
                    // When Yuhyung is neither "07" nor "08", mCode is replaced outright: "30" when
                    // trimmed sutakGu is "L", otherwise "11".
                    if (!(Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0 | Operators.CompareString (VBStrings.Trim (Yuhyung), "08", false) == 0)) {
                        if (Operators.CompareString (VBStrings.Trim (sutakGu), "L", false) != 0) {
                            mCode = "11";
                            return;
                        }
                        mCode = "30";
                        return;
                    }
                    // For Yuhyung "07"/"08", the first character of mCode decides: 1x gives "11"
                    // and 2x gives "21". 3x moves to hCode "11" with mCode "20", but only for
                    // Yuhyung "07".
                    if (Operators.CompareString (VBStrings.Left (mCode, 1), "1", false) == 0) {
                        mCode = "11";
                        return;
                    }
                    if (Operators.CompareString (VBStrings.Left (mCode, 1), "2", false) == 0) {
                        mCode = "21";
                        return;
                    }
                    // `|` evaluates both tests, so a 3x code with Yuhyung "08" returns unchanged,
                    // as does any other leading character.
                    if (Operators.CompareString (VBStrings.Left (mCode, 1), "3", false) != 0 | Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) != 0) {
                        return;
                    }
                    hCode = "11";
                    mCode = "20";
                    return;
                case "11":
                    // Only Yuhyung "07" with dbSde "S" changes case "11", moving it to hCode "10"
                    // and mCode "30".
                    if (Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0 & Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0) {
                        hCode = "10";
                        mCode = "30";
                        return;
                    }
                    return;
                case "12":
                    // Case "12" always leaves mCode "10". The hCode becomes "11" only for Yuhyung
                    // "07" with dbSde "S", and stays "12" otherwise.
                    if (Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0 & Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0) {
                        hCode = "11";
                        mCode = "10";
                        return;
                    }
                    mCode = "10";
                    return;
                case "15":
                    // Case "15" with Yuhyung "07" and dbSde "S" becomes hCode "11" and mCode "20".
                    // Every other combination is returned unchanged.
                    if (Operators.CompareString (VBStrings.Trim (Yuhyung), "07", false) == 0 & Operators.CompareString (VBStrings.UCase (VBStrings.Trim (dbSde)), "S", false) == 0) {
                        hCode = "11";
                        mCode = "20";
                    }
                    return;
                }
            }
        }
    }
}

/*
 * Static helpers that save and summarize per-slot administration state for orders kept in tables
 * named by a prefix plus the first six characters of a date string. JyPickupSave and JrPickupSave
 * mark jy and jr rows and copy the outcome into ch, ji and gd tables. jrPickupedSeek,
 * jrDCPickupedSeek and gdSave roll row values (jy_bs, jy_bilto, ch_etc3) up into '0'/'1'/'2'
 * summary codes. TimeStamp builds six slot times from Haesu and the kt, br and ys tables, or from
 * dictionaries preloaded by GetDicKt, GetDicBr and GetDicYs, and MdRead or mdRead2 then lay saved
 * md values over them. Queries share myCon and the WSREC settings, and TimeStampRecord arrays are
 * indexed 1 to 6, so they need at least seven elements.
 */
using cspCalculateStructure;
using cspRepositories;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class clsPA
    {
        /// <summary>
        /// Flat copy of one md row in the shape InsertMd and UpdateMd write it. Chk, User and Time
        /// are read at indexes 1 to 6, so each needs seven elements, which the bool constructor
        /// provides.
        /// </summary>
        public struct mdRecord
        {
            public int Auto;
            public string Saup;
            public string Chart;
            public string IbYmd;
            public string Ymd;
            /// <summary>
            /// A value of 0 makes InsertMd assign the next free number from MdMaxDupSeek before
            /// inserting.
            /// </summary>
            public int Dup;
            public string Teymd;
            public string Yuhyung;
            public string bsCode;
            public string Jinchal;
            public string Suname;
            public string Jumin;
            public string Nurse;
            public string Weymd;
            public string ilto;
            public int Haesu;
            public string hCode;
            public string mCode;
            public string Yongbup;
            public string Chamgo;
            public string ysCode;
            public string[] Chk;
            public string[] User;
            public string[] Time;
            /// <summary>
            /// Stored in md_username; the separate UserName argument of InsertMd goes to md_nurse
            /// instead.
            /// </summary>
            public string Username;
            public int jyAuto;
            public string Etc1;
            public string Etc2;
            public string Etc3;
            public string Etc4;
            public string Etc5;
            public string Etc6;
            public string Etc7;
            public string Etc8;
            public string Etc9;
            public string Etc10;
            public string DC;
            public string[] Sign;
            public string[] Cert;
            /// <summary>
            /// InsertMd and UpdateMd store this in md_yongbup, while Yongbup is stored in md_etc2.
            /// </summary>
            public string YongbupName;
            public int actingHaesu;
            public string actUser;
            public string actDate;
            public int tActing;

            /// <summary>
            /// The bool argument is not read; calling this constructor gives zeroed fields plus
            /// seven-element slot arrays, whereas default(mdRecord) leaves the arrays null and
            /// InsertMd would throw on mdR.Chk[1].
            /// </summary>
            public mdRecord(bool clear)
            {
                // Assigning default first gives every field a value, which a struct constructor
                // must do, before the five arrays are created.
                this = default(mdRecord);
                Chk = new string[7];
                User = new string[7];
                Time = new string[7];
                Sign = new string[7];
                Cert= new string[7];

            }
        }
        /// <summary>
        /// One administration slot: tTime holds HHmm digits from TimeStamp and becomes 'HH:mm' or '
        /// :  ' after MdRead; Chk and User come from md_chkN and md_userN, and mitoyakSayu from the
        /// tab-separated md_etc3.
        /// </summary>
        public struct TimeStampRecord
        {
            public string mitoyakSayu;
            public string Chk;
            public string User;
            public string uName;
            public string tTime;
            public string timeCheck;
        }
        /// <summary>
        /// Trimmed br row values keyed by upper-cased br_code in GetDicBr; TimeStamp reads toyak,
        /// username and etc2, and GetYongbupNameDicBr reads myung.
        /// </summary>
        public class BrData
        {
            internal string myung;
            internal string toyak;
            internal string username;
            internal string etc2;

            /// <summary>
            /// Throws if the row lacks any of the four br_ columns; a DBNull value becomes an empty
            /// string through ToString before Trim.
            /// </summary>
            public BrData(DataRow dR)
            {
                myung = dR["br_myung"].ToString().Trim();
                toyak = dR["br_toyak"].ToString().Trim();
                username = dR["br_username"].ToString().Trim();
                etc2 = dR["br_etc2"].ToString().Trim();
            }
        }
        /// <summary>
        /// Instances carry no state; every member of this class is static and is called through the
        /// type.
        /// </summary>
        public clsPA()
        {




        }
        #region 자동 투약

        #region 실시기준설정
        private static string jyDcChkFromAuto(string jyTbl, int jyAuto, string DBName)
        {
            // jy_dc is read as an int and turned back into text, so a stored '1' compares equal to
            // "1" in JyPickupSave.
            string sql = string.Format(" SELECT jy_dc FROM {0} WHERE jy_auto = @jyAuto ", jyTbl);

            return DpQueryFirst<int>(myCon, sql, new { jyAuto }, DBName).ToString();

        }
        public static bool jyExistExceptDCFROMjrauto(string jyTbl, int jrAuto, string DBName)
        {
            // Selects the constant 1 for any row of the jr auto number not flagged jy_dc '1';
            // DpQueryFirst maps that value to bool.
            string sql = string.Format(" SELECT 1 FROM {0} WHERE jy_jrauto = @jrAuto AND jy_dc <> '1' ", jyTbl);

            return DpQueryFirst<bool>(myCon, sql, new { jrAuto }, DBName);
        }


        #endregion

        #region SAVE
        /// <summary>
        /// 투약기록 체크저장
        /// </summary>
        /// <param name="Hanbang">
        /// 한방여부
        /// </param>
        /// <param name="DBName">
        /// 데이터베이스
        /// </param>
        /// <param name="Chart">
        /// 차트번호
        /// </param>
        /// <param name="ysCode">
        /// 예방접종코드
        /// </param>
        /// <param name="dicJy">
        /// jytablename, jyAutoString
        /// </param>
        /// <param name="Bs">
        /// 설정된실시횟수
        /// </param>
        public static void JyPickupSave(bool Hanbang, string DBName, string Chart, string ysCode, Dictionary<string, List<string>> dicJy, int Bs, string UserID, string nDate, bool dcPickup = false, string dcIndex = "")
        {
            // The caller's dcIndex is kept aside and restored at the top of each table pass, so a
            // dcIndex derived for one table does not carry into the next.
            string dcIndexParam = dcIndex;
            for (int i = 0; i <= dicJy.Count - 1; i++)
            {
                dcIndex = dcIndexParam;
                // Each key is a jy table name and its value is the list of jy_auto numbers to
                // update in that table.
                string jyTbl = dicJy.Keys.ElementAtOrDefault(i);

                // Tables missing from DBName are skipped with no error, so their auto numbers are
                // not updated.
                if (!TableManagement.Instance.Exists(DBName, jyTbl))
                    continue;

                List<string> jyAutoList = dicJy[jyTbl];
                string sql;

                // Tab-joined user and time that the update writes into jy_etc5 when that column is
                // blank.
                string qUserID_nDate = UserID + "\t" + nDate;

                // With no dcIndex passed, the DC state of the whole batch is judged from its first
                // auto number only. For DC rows dcIndex becomes '1' when Bs is 1 and '0' for any
                // other Bs; for non-DC rows it stays empty and is never written. Example: Bs 1 and
                // a first row with jy_dc '1' give dcPickup true and dcIndex "1".
                if (string.IsNullOrEmpty(dcIndex))
                {
                    // Conversion.Val reads the leading number of the entry, so "12" gives 12, and
                    // Math.Round then allows the cast to int; an empty list throws here.
                    dcPickup = jyDcChkFromAuto(jyTbl, (int)Math.Round(Conversion.Val(jyAutoList[0])), DBName) == "1";
                    if (Bs == 1)
                    {
                        if (dcPickup)
                        {
                            dcIndex = "1";
                        }
                    }
                    else
                    {
                        if (dcPickup)
                        {
                            dcIndex = "0";
                        }
                    }
                }

                sql = " UPDATE " + jyTbl + " SET ";
                //수정시 해제 연월일시  
                sql = $"{sql} jy_dilto = '1' ";

                // When ByEntryAlwaysShowDC is off, DC rows always get jy_bs '1' whatever Bs is;
                // otherwise the requested count is stored as it is.
                if (dcPickup && !WSREC.ByEntryAlwaysShowDC)
                {
                    sql = sql + ",jy_bs = '1' ";
                }
                else
                {
                    sql = sql + ",jy_bs = '" + Bs.ToString() + "' ";
                }


                // Conversion.Val of an int just widens it, so this is Bs > 0. The doubled
                // backslashes put \t, \n and \r escapes into the SQL text, so a jy_etc5 holding
                // only spaces, tabs or line breaks counts as blank and is replaced by the user and
                // time.
                if (Conversion.Val(Bs) > 0)
                {
                    //수정시 처방비고 공백 또는 널값일 경우 기록시간저장
                    sql = sql + ",jy_etc5 = CASE WHEN TRIM(REPLACE(REPLACE(REPLACE(REPLACE(IFNULL(jy_etc5, ''),' ',''),'\\t',''),'\\n',''),'\\r','')) = '' THEN '" + qUserID_nDate + "' ELSE jy_etc5 END ";

                    //수정시 오더순번 변경
                    sql = sql + ",jy_changeorder = '0' ";

                    //간호사 변경내역 해제
                    sql = $"{sql}, jy_etc15 = CASE\r\n                WHEN jy_etc15 = '1' THEN '2'\r\n                ELSE jy_etc15\r\n                END ";
                }
                else
                {
                    //수정시 처방비고 공백저장
                    sql = sql + ",jy_etc5 = '' ";
                }
                // Only DC batches write dcIndex into jy_etc11; jy_etc30 then gets 'user/time' when
                // dcIndex is '1' and is emptied for any other value.
                if (dcPickup)
                {
                    sql = sql + ",jy_etc11 = '" + dcIndex + "' ";

                    if (dcIndex == "1")
                    {
                        sql = $"{sql}, jy_etc30 = '{UserID}/{nDate}' ";
                    }
                    else
                    {
                        sql = $"{sql}, jy_etc30 = '' ";
                    }
                }

                // The auto numbers are spliced into the IN list as given, so each entry must
                // already be a numeric literal.
                sql = sql + " WHERE jy_auto IN (" + string.Join(", ", jyAutoList) + ")";
                // Only rows whose DC flag matches the batch are touched, so in a mixed list only
                // the DC rows or only the non-DC rows change.
                sql = sql + " AND jy_dc " + (dcPickup ? " = '1'" : " <> '1'");

                My_EXECUTE(myCon, sql, DBName);


                // Builds 'ch' or 'hch' and swaps it in for every 'jy' in the table name, so the
                // month suffix of the jy table carries over to the ch table.
                string ch = $"{(Hanbang ? "h" : "")}ch";

                string chTbl = Strings.Replace(jyTbl, "jy", ch, 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);

                // The ch table is looked up and updated in WSREC.DBDir, not in DBName.
                if (TableManagement.Instance.Exists(WSREC.DBDir, chTbl))
                {
                    sql = " UPDATE " + chTbl + " SET ";

                    if (dcPickup)
                    {
                        sql = sql + " ch_etc7 = '" + dcIndex + "', ";
                    }

                    // gdSave trims ch_etc3 before its '1'/'2' test, so the space written after Bs
                    // inside the quotes does not change that result.
                    sql = sql + " ch_etc3 = '" + Bs.ToString() + " '";

                    sql = sql + " WHERE ch_jyauto  IN (" + string.Join(", ", jyAutoList) + ")";
                    // Narrowed to this chart and ysCode, so ch rows of other codes that share the
                    // jy auto numbers are left as they are.
                    sql = sql + " AND ch_chart = '" + Chart + "' ";
                    sql = sql + " AND ch_yscode = '" + ysCode + "' ";

                    My_EXECUTE(myCon, sql, WSREC.DBDir);
                }


                //'병동간호사활동코드 사용시 지시변경 해제.
                if (Strings.UCase(WSREC.Setup204) == "Y")
                {
                    // With Setup204 'Y' in any letter case, the ji table with the same suffix is
                    // updated as well, but only when GetJiauto finds a non-DC ji row whose
                    // jy_oauto is in this batch for ysCode.
                    string jiTbl = Strings.Replace(jyTbl, "jy", "ji", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);

                    if (TableManagement.Instance.Exists(DBName, jiTbl) && (long)Math.Round(GetJiauto(DBName, jiTbl, string.Join(", ", jyAutoList), ysCode)) > 0)
                    {
                        sql = " UPDATE " + jiTbl + " SET ";
                        sql = sql + " jy_dilto = '1' ";
                        // Unlike the jy update above, jy_bs here always takes Bs, even for DC
                        // rows.
                        sql = sql + ",jy_bs = '" + Bs.ToString() + "' ";

                        if (Conversion.Val(Bs) > 0)
                        {
                            //수정시 처방비고 공란이면 기록시간 입력
                            sql = sql + ",jy_etc5 = CASE WHEN TRIM(REPLACE(REPLACE(REPLACE(REPLACE(IFNULL(jy_etc5, ''),' ',''),'\\t',''),'\\n',''),'\\r','')) = '' THEN '" + qUserID_nDate + "' ELSE jy_etc5 END ";
                            // jy_etc15 is set to '0' without looking at its old value, unlike the
                            // jy table where only '1' moves to '2'.
                            sql = sql + " , jy_changeorder = '0' ";
                            //jy_etc15(간호사 변경내역)에 강제실시가 되었다는 의미인 '0'을 체크.
                            sql = sql + " , jy_etc15 = '0' ";
                        }
                        else
                        {
                            //수정시 처방비고 공백저장
                            sql = sql + ",jy_etc5 = '' ";
                        }
                        if (dcPickup)
                        {
                            sql = sql + ",jy_etc11 = '" + dcIndex + "' ";

                            if (dcIndex == "1")
                            {
                                sql = $"{sql}, jy_etc30 = '{UserID}/{nDate}' ";
                            }
                            else
                            {
                                sql = $"{sql}, jy_etc30 = '' ";
                            }
                        }

                        sql = sql + " WHERE jy_auto IN (" + string.Join(", ", jyAutoList) + ")";
                        sql = sql + " AND jy_dc " + (dcPickup ? " = '1'" : " <> '1'");

                        My_EXECUTE(myCon, sql, DBName);
                    }
                }

            }
        }

        /// <summary>
        /// 투약기록 시간저장
        /// </summary>
        /// <param name="dicJr">
        /// jrTableName, jrAutoString
        /// </param>
        public static void JrPickupSave(bool Hanbang, string DBName, Dictionary<string, List<string>> dicJr, string Chart, string UserID, string nDate)
        {
            // For each jr row: jrPickupedSeek recomputes jr_etc3 and jr_etc4 from its jy rows,
            // jr_etc5 gains or loses the user and time history, gdSave refreshes the gd summaries
            // and jrDCPickupedSeek supplies the DC summary for jr_etc29.
            for (int i = 0; i <= dicJr.Count - 1; i++)
            {
                string jrTbl = dicJr.Keys.ElementAtOrDefault(i);

                if (!TableManagement.Instance.Exists(DBName, jrTbl))
                    continue;

                List<string> jrAutoList = dicJr[jrTbl];
                for (int j = 0; j <= jrAutoList.Count - 1; j++)
                {
                    // Conversions.ToInteger throws on a non-numeric entry, whereas JyPickupSave
                    // reads its numbers with Conversion.Val.
                    var jrAuto = Conversions.ToInteger(jrAutoList[j]);
                    string sql = " SELECT * FROM " + jrTbl;

                    sql = sql + " WHERE jr_auto = " + jrAuto;

                    var dt = My_SELECT(myCon, sql, DBName);


                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dR in dt.Rows)
                        {
                            string YMD = Strings.Trim((object)dR["jr_ymd"] +"");
                            string Jr3 = "0";
                            string Jr4 = "0";

                            // PASave true leaves rows with jy_tewonyak '1' out of the rollup that
                            // becomes jr_etc3 and jr_etc4.
                            jrPickupedSeek(Hanbang, DBName, jrAuto, Chart, YMD, ref Jr3, ref Jr4, true);


                            // jr_etc3 and jr_etc5 are the values saved before this call; jr_etc5
                            // has the form 'users<TAB>times'.
                            string jr3 = Strings.Trim(dt.Rows[0]["jr_etc3"] + "");
                            string jr5 = Strings.Trim(dt.Rows[0]["jr_etc5"] + "");

                            string Etc5_call = "";
                            string Etc5_yachalm = "";

                            // Earlier history is kept only when the old jr_etc3 was at least 1 and
                            // jr_etc5 splits into two or more tab parts; in every other case it
                            // starts empty.
                            if (Conversion.Val(jr3) < 1)
                            {
                                Etc5_call = "";
                                Etc5_yachalm = "";
                            }
                            else if (Strings.Trim(jr5) != "")
                            {
                                string[] P5 = Strings.Split(jr5, "\t", -1, Microsoft.VisualBasic.CompareMethod.Binary);

                                if (Information.UBound(P5, 1) > 0)
                                {
                                    Etc5_call = P5[0];
                                    Etc5_yachalm = P5[1];
                                }
                            }


                            // An ordinal compare below "1" is true for "0" and for an empty
                            // string, so an unmarked result clears the history, while '1' or '2'
                            // appends with ':'. Example: saved users 'A' and a new UserID 'B' give
                            // 'A:B', and the times grow the same way.
                            if (string.Compare(Strings.Trim(Jr3), "1", false) < 0)
                            {
                                Etc5_call = "";
                                Etc5_yachalm = "";
                            }
                            else
                            {
                                if (Strings.Trim(Etc5_call) == "")
                                {
                                    Etc5_call = UserID;
                                }
                                else
                                {
                                    Etc5_call = Etc5_call + ":" + UserID;
                                }

                                if (Strings.Trim(Etc5_yachalm) == "")
                                {
                                    Etc5_yachalm = nDate;
                                }
                                else
                                {
                                    Etc5_yachalm = Etc5_yachalm + ":" + nDate;
                                }
                            }

                            sql = " UPDATE " + jrTbl + " SET ";
                            sql = sql + " jr_etc3 = '" + Jr3 + "' , ";
                            sql = sql + " jr_etc4 = '" + Jr4 + "', ";
                            sql = sql + " jr_etc5 = '" + Etc5_call + "\t" + Etc5_yachalm + "' ";

                            //수정시 교부 상태값 초기화(예약처방)
                            if (Conversion.Val(Jr3) > 0)
                            {
                                sql = sql + " ,jr_gyobu = '0' ";
                               
                            }

                            // Also matched on chart and on the jr_ymd read from this row.
                            sql = sql + " WHERE jr_auto = " + jrAuto + " ";
                            sql = sql + " AND jr_chart = '" + Chart + "' ";
                            sql = sql + " AND jr_ymd = '" + YMD + "' ";

                            My_EXECUTE(myCon, sql, DBName);

                            // gdSave builds its ch table name from the first six characters of
                            // YMD, while the jr table name comes from the dictionary key.
                            gdSave(Hanbang, Chart, jrAuto, YMD);

                            //처방별 DC 여부를 구해서 jrxxxxxx table에 저장

                            string jrDCPickuped = jrDCPickupedSeek(Hanbang, DBName, jrAuto, YMD);

                            // An empty result means no DC rows exist for this jr row, and jr_etc29
                            // then keeps its old value.
                            if(string.Compare(jrDCPickuped, "") != 0)
                            {
                                JrDCPickUpSave(jrAuto, jrDCPickuped, jrTbl, DBName);

                            }
                        }
                    }
                }
            }
        }

        public static void JrDCPickUpSave(int jrAuto, string Etc29, string jrTbl, string DBName)
        {

            // Writes the DC summary code into jr_etc29 of one jr row; Etc29 and jrAuto go into the
            // SQL text as given.
            string sql = $@"
UPDATE 
{jrTbl} SET jr_etc29 = '{Etc29}'
WHERE jr_auto = {jrAuto} ";

            My_EXECUTE(myCon, sql, DBName);

        }

        public static void gdSave(bool Hanbang, string Chart, double jrAuto, string Ymd)
        {
            // Rolls ch_etc3 marks up into gd_etc1 for every distinct group (ch_gdauto, ch_gubun,
            // ch_sebugubun) tied to the jr row: 2 when every non-DC ch_etc3 of the group is '1' or
            // '2', 1 when some are, 0 when none are.
            DataTable dt;
            string sql;

            // Table name is 'ch' or 'hch' plus the first six characters of Ymd; if it does not
            // exist in WSREC.DBDir nothing is written.
            string ch = $"{(Hanbang ? "h" : "")}ch{Strings.Left(Ymd, 6)}";

            if (!TableManagement.Instance.Exists(WSREC.DBDir, ch))
                return;

            sql = " SELECT DISTINCT ch_gdauto, ch_gubun, ch_sebugubun FROM " + ch + " ";
            sql = sql + " WHERE ch_jrauto = " + jrAuto + " ";
            sql = sql + " AND ch_chart = '" + Chart + "' ";
            sql = sql + " AND ch_ymd = '" + Ymd + "' ";
            sql = sql + " AND ch_dc <> '1' ";
            sql = sql + " ORDER BY ch_gubun ASC, ch_sebugubun ASC, ch_gdauto ASC ";

            dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dR in dt.Rows)
                {
                    var gdauto = Conversions.ToDouble(dR["ch_gdauto"]);
                    string gubun = Strings.Trim(dR["ch_gubun"] + "");
                    string seBu = Strings.Trim(dR["ch_sebugubun"] + "");


                    // The gd table name is 'gd' followed by the trimmed ch_gubun value, and it is
                    // updated in WSREC.DBDir.
                    string gdTbl = "gd" + gubun;

                    bool flagPickup = true;
                    bool flagYachalm = false;

                    // This second query covers every non-DC ch row of the group for this chart and
                    // day, not only the rows of this jr row.
                    sql = "SELECT DISTINCT ch_etc3 FROM " + ch + " ";
                    sql = sql + " WHERE ch_gdauto = " + gdauto + " ";
                    sql = sql + " AND ch_chart = '" + Chart + "' ";
                    sql = sql + " AND ch_ymd = '" + Ymd + "' ";
                    sql = sql + " AND ch_gubun = '" + gubun + "' ";
                    sql = sql + " AND ch_sebugubun = '" + seBu + "' ";
                    sql = sql + " AND ch_dc <> '1' ";
                    sql = sql + " ORDER BY ch_etc3 ASC ";

                    DataTable dt2 = My_SELECT(myCon, sql, WSREC.DBDir);

                    if (dt2.Rows.Count > 0)
                    {
                        foreach (DataRow dr3 in dt2.Rows)
                        {
                            string Etc3 = Strings.Trim(dr3["ch_etc3"] + "");
                            if (string.Compare(Etc3, "1") == 0 || string.Compare(Etc3, "2") == 0)
                            {
                                flagYachalm = true;
                            }
                            else
                            {
                                flagPickup = false;
                            }
                        }

                        // Example: group values '1' and '0' clear flagPickup and set flagYachalm,
                        // giving 1; values '1' and '2' only give 2; a lone '0' gives 0.
                        int Etc1 = 0;

                        if (flagPickup)
                        {
                            Etc1 = 2;
                        }
                        else if (flagYachalm)
                        {
                            Etc1 = 1;
                        }

                        sql = " UPDATE " + gdTbl + " SET ";
                        sql = sql + " gd_etc1 = '" + Etc1 + "' ";
                        sql = sql + " WHERE gd_auto = " + gdauto + " ";

                        My_EXECUTE(myCon, sql, WSREC.DBDir);

                    }
                    dt2 = null;
                }
            }
            dt = null;
        }

        public static string jrDCPickupedSeek(bool Hanbang, string DBName, double jrAuto, string Ymd)
        {
            // Summarizes the DC-flagged jy rows of one jr row into '2', '1', '0', or '' when there
            // are no such rows. Rows with jy_bs above zero count toward '1', and any such row
            // whose jy_etc11 is '' or '0' rules out '2'.
            DataTable dt;
            string jyTbl = "jy" + Strings.Left(Ymd, 6);

            string Jr3 = "";

            string sql = $@"
             SELECT IFNULL(jy_bs, '0') jy_bs, jy_etc11 FROM {jyTbl} 
             WHERE jy_jrauto = {jrAuto}
             AND jy_ymd = '{Ymd}' 
             AND jy_gu <> 'M' 
             AND jy_weibgu = '1' 
             AND jy_dc = '1' ";

            // For non-Hanbang calls, rows with jy_hcode '03' or '04' and an empty jy_wecode are
            // left out; jrPickupedSeek applies the same filter.
            if (!Hanbang)
                sql += " AND NOT(jy_hcode IN ('03', '04') AND jy_wecode = '') ";

            dt = My_SELECT(myCon, sql, DBName);



            if (dt.Rows.Count > 0)
            {
                bool allDC1 = true;
                bool exDC1 = false;

                foreach (DataRow dr in dt.Rows)
                {
                    int jy_bs = (int)Math.Round(Conversion.Val(dr["jy_bs"] + ""));
                    string jy_etc11 = dr["jy_etc11"] + "";

                    if (jy_bs > 0 & (jy_etc11 != ""  && jy_etc11 != "0"))
                    {
                        exDC1 = true;
                    }
                    else if (jy_bs > 0 & (jy_etc11 == "" | jy_etc11 == "0"))
                    {
                        allDC1 = false;
                        exDC1 = true;
                    }

                    // Rows with jy_bs 0 only block '2' when ByEntryAlwaysShowDC is on. Example:
                    // one row with bs 1 and etc11 '1' plus one with bs 0 gives '2' with the
                    // setting off and '1' with it on.
                    if (WSREC.ByEntryAlwaysShowDC && jy_bs == 0)
                    {
                        allDC1 = false;
                    }
                }

                if (allDC1)
                    Jr3 = "2";
                else if (exDC1)
                    Jr3 = "1";
                else
                    Jr3 = "0";
            }
            else
            {
                Jr3 = "";
            }

            return Jr3;
        }

        public static void jrPickupedSeek(bool Hanbang, string DBName, double jrAuto, string Chart, string Ymd, ref string Jr3, ref string Jr4)
        {
            // Runs the rollup with PASave false, so rows with jy_tewonyak '1' are counted.
            jrPickupedSeek(Hanbang, DBName, jrAuto, Chart, Ymd, ref Jr3, ref Jr4, false);
        }

        public static void jrPickupedSeek(bool Hanbang, string DBName, double jrAuto, string Chart, string Ymd, ref string Jr3, ref string Jr4, bool PASave = false)
        {
            // Computes two rollup codes for one jr row: Jr3 from jy_bs and Jr4 from jy_bilto. Each
            // is '2' when every counted row qualifies or when no row matches, '1' when some do and
            // '0' when none do; both stay '0' if the jy table for the month is missing.
            DataTable rsJy;

            string jyTbl = "jy" + Strings.Left(Ymd, 6);
            Jr3 = "0";
            Jr4 = "0";

            if (TableManagement.Instance.Exists(DBName, jyTbl))
            {

                string yrfStr = "";
                // GetList_ActingSetting fills yrfStr with an OR-joined jy_hcode condition; it is
                // applied only to the second query, the one for Jr4.
                GetList_ActingSetting(Hanbang, ref yrfStr);

                string sqlJy = " SELECT IFNULL(jy_bs, '0') jy_bs, IFNULL(jy_bilto, 0) jy_bilto FROM " + jyTbl + " ";
                sqlJy = sqlJy + " WHERE jy_jrauto = " + jrAuto + " ";
                sqlJy = sqlJy + " AND jy_chart = '" + Chart + "' ";
                sqlJy = sqlJy + " AND jy_ymd = '" + Ymd + "' ";
                sqlJy = sqlJy + " AND jy_gu <> 'M' ";
                // Unless JisiPickup is 'Y', rows with an empty jy_yscode are excluded from both
                // counts.
                if (WSREC.JisiPickup != "Y")
                {
                    sqlJy = sqlJy + " AND jy_yscode <> '' ";
                }
                sqlJy = sqlJy + " AND jy_weibgu = '1' ";
                sqlJy = sqlJy + " AND jy_dc <> '1' ";

                if (!Hanbang)
                    sqlJy = sqlJy + " AND NOT(jy_hcode IN ('03', '04') AND jy_wecode = '') ";

                if (PASave)
                    sqlJy = sqlJy + " AND jy_tewonyak <> '1' ";

                rsJy = My_SELECT(myCon, sqlJy, DBName);

                if (rsJy.Rows.Count > 0)
                {
                    bool allBs = true;
                    bool exBs = false;

                    foreach (DataRow dr in rsJy.Rows)
                    {
                        var bs = (int)Math.Round(Conversion.Val(dr["jy_bs"] + ""));

                        if (bs > 0)
                        {
                            exBs = true;
                        }
                        if (bs == 0)
                        {
                            allBs = false;
                        }
                    }

                    // Example: bs values 2 and 0 give '1'; 1 and 3 give '2'; 0 and 0 give '0'; no
                    // matching rows give '2'.
                    if (allBs)
                        Jr3 = "2";
                    else
                        Jr3 = exBs ? "1" : "0";
                }
                else
                    Jr3 = "2";

                // The ys table is prefixed with WSREC.DBDir because this query runs against
                // DBName.
                string ys = $"{WSREC.DBDir}.{(Hanbang ? "hys" : "ys")}";

                if (Strings.Trim(yrfStr) != "")
                {
                    // The second query reuses the first one's WHERE text and narrows it further,
                    // so the rows counted for Jr4 are a subset of those counted for Jr3.
                    sqlJy = sqlJy + " AND (" + yrfStr + ") ";
                }
                
                // Rows whose ys code has ys_notacting '1' are left out of Jr4.
                sqlJy = sqlJy + $" AND jy_yscode NOT IN (SELECT ys_code FROM {ys} WHERE ys_code = jy_yscode AND ys_notacting = '1') ";

                rsJy = My_SELECT(myCon, sqlJy, DBName);

                if (rsJy.Rows.Count > 0)
                {
                    bool allBilto1 = true;
                    bool exBilto1 = false;

                    foreach (DataRow dr in rsJy.Rows)
                    {
                        var bs = (int)Math.Round(Conversion.Val(dr["jy_bs"] + ""));
                        // IFNULL in the query turns a NULL jy_bilto into 0, so ToInteger does not
                        // meet a DBNull here.
                        var bilto = Conversions.ToInteger((dr["jy_bilto"]));

                        // Only rows with jy_bs above zero count for Jr4: bilto above 0 counts
                        // toward '1', while 0 or 2 rules out '2'. Example: bilto 1 and 2 give '1';
                        // bilto 1 and 1 give '2'; rows that all have bs 0 leave Jr4 at '2'.
                        if (bs > 0)
                        {
                            if (bilto > 0)
                            {
                                exBilto1 = true;
                            }
                            if (bilto == 0 | bilto == 2)
                            {
                                allBilto1 = false;
                            }
                        }
                    }

                    if (allBilto1)
                        Jr4 = "2";
                    else
                        Jr4 = exBilto1 ? "1" : "0";
                }
                else
                    Jr4 = "2";

                rsJy.Dispose();
                rsJy = null;
            }

        }

        public static double GetJiauto(string DBName, string jiTbl, string jyAutoStr, string ysCode)
        {
            // Returns the jy_auto of the first non-DC ji row whose jy_oauto is in jyAutoStr and
            // whose jy_yscode matches, or 0 when none does; JyPickupSave updates the ji table only
            // when this is above 0.
            DataTable rsJi;
            double jiAuto = 0;
            string sqlJi;
            sqlJi = " SELECT jy_auto, jy_changed FROM " + jiTbl ?? "";
            sqlJi = sqlJi + " WHERE jy_oauto IN (" + jyAutoStr + ") ";
            sqlJi = sqlJi + " AND jy_yscode = '" + ysCode + "' ";
            sqlJi = sqlJi + " AND jy_dc <> '1'";

            rsJi = My_SELECT(myCon, sqlJi, DBName);

            if (rsJi.Rows.Count > 0)
            {
                // Read as an int and then widened to the double return type.
                jiAuto = Conversions.ToInteger(rsJi.Rows[0]["jy_auto"]);
            }

            rsJi.Dispose();

            return jiAuto;
        }

        public static double JiAutoSeek(string DbName, string jiTbl, double jrAuto, string Saup, string Ymd, string ysCode, double jyAuto, [Optional, DefaultParameterValue("")] ref string Changed)
        {
            // Narrower than GetJiauto: one original jyAuto, matched also on jr auto and date. The
            // row's trimmed jy_changed is passed back through Changed, which keeps its incoming
            // value when no row matches.
            double jiAuto = 0;
            string sqlJi = $@"
            SELECT jy_auto, jy_changed 
            FROM {jiTbl}
            WHERE jy_oauto = {jyAuto} 
            AND jy_jrauto = {jrAuto} 
            AND jy_ymd = '{Ymd}' 
            AND jy_yscode = '{ysCode}'
            AND jy_dc <> '1'";

            var rsJi = My_SELECT(myCon, sqlJi, DbName);

            if (rsJi.Rows.Count > 0)
            {
                jiAuto = Conversions.ToInteger(rsJi.Rows[0]["jy_auto"]);
                Changed = Strings.Trim(rsJi.Rows[0]["jy_changed"] + "");
            }

            rsJi.Dispose();

            return jiAuto;
        }

        public static void TimeStamp(ref TimeStampRecord[] tsR, string hCode, int Haesu, string brCode, bool tHanbang, string ActingTime, string ysCode, Dictionary<string, string> dicYs = null, Dictionary<string, string> dicKt = null, Dictionary<string, BrData> dicBr = null)
        {
            // Fills tsR[1..6].tTime with HHmm times for the slots that the six-character 0/1
            // pattern t marks active. t starts as Haesu ones padded with zeros and may be replaced
            // from ys_etc14, br_toyak or ActingTime. Times in ado come from ys_etc14, br_etc2,
            // ActingTime or kt_myung, then fixed defaults, and at the end '0000'.
            DataTable dt;
            string sql;
            string t = "";

            // Seven entries so that ado can be indexed 1 to 6 like tsR; index 0 is never used.
            string[] ado = Enumerable.Repeat("", 7).ToArray();

            string gTbl = (tHanbang ? "hkt" : "kt");
            string bTbl = (tHanbang ? "hbr" : "br");
            string yTbl = (tHanbang ? "hys" : "ys");

            bool Flag = false;

            // Example: Haesu 3 gives '111000'; Haesu 0 or below gives '000000' and Haesu above 6
            // gives '111111'.
            for (int i = 1; t.Length < 6; i++)
            {
                if (i <= Haesu)
                {
                    t = t + "1";
                    continue;
                }
                t = t + "0";
            }

            // Copies a comma list of times into ado from slot 1, but only when it has exactly 4 or
            // 6 parts, and only parts exactly four characters long; it overwrites slots already
            // set. Example: '0800,1200,1800,2100' fills slots 1 to 4.
            Action<string> set = (Value) =>
            {
                string[] P;

                P = Strings.Split(Value, ",", -1, Microsoft.VisualBasic.CompareMethod.Binary);

                if (P.Length == 4 | P.Length == 6)
                {
                    int uP = P.Length;
                    for (int i = 1; i <= uP; i++)
                    {
                        if (P[i - 1].Length == 4)
                        {
                            ado[i] = P[i - 1];
                        }
                    }
                }
            };


            // Non-Hanbang hCode '04' with Haesu 2 uses slots 1 and 3 instead of 1 and 2.
            if ((!tHanbang && string.Compare(Strings.Trim(hCode), "04", false) == 0) & Haesu == 2)
            {
                t = "101000";
            }
            // With no ActingTime, a ys_etc14 of the form 'pattern|times' for ysCode overrides t
            // and ado. dicYs is used when it has entries; a code missing from it leaves md_etc14
            // null, which Strings.Split turns into a single element, so the override is skipped.
            if (string.IsNullOrEmpty(ActingTime) && !string.IsNullOrEmpty(ysCode))
            {
                var hs_otd = Haesu;

                string md_etc14 = "";

                if (dicYs != null && dicYs.Count > 0)
                {
                    dicYs.TryGetValue(ysCode, out md_etc14);
                }
                else
                {
                    sql = " SELECT ys_etc14 FROM " + yTbl + " WHERE ys_code = '" + ysCode + "' ";

                    dt = My_SELECT(myCon, sql, WSREC.DBDir);

                    if (dt.Rows.Count > 0)
                    {
                        md_etc14 = Strings.Trim(dt.Rows[0]["ys_etc14"] + "");
                    }

                    dt.Dispose();
                }


                string[] P0 = Strings.Split(md_etc14, "|", -1, CompareMethod.Binary);
                // Only the first Haesu '1' characters of the pattern stay active. Example: pattern
                // '1101' with Haesu 2 keeps the first two ones and turns the last into '0', giving
                // '1100', padded to '110000'.
                if (P0.Length == 2)
                {
                    t = "";

                    string ds = P0[0];

                    for (int i = 0, loopTo = ds.Length - 1; i <= loopTo; i++)
                    {
                        string x = ds[i] + "";

                        if (x == "1")
                        {
                            if (hs_otd <= 0) x = "0";

                            hs_otd -= 1;
                        }
                        t += x;
                    }
                    t = t.PadRight(6, '0');
                    set(P0[1]);
                }
            }
            // The hCode '03' path runs whether or not ActingTime is given. br row '13'+brCode
            // supplies times (br_etc2), the pattern (br_toyak plus '00') and a user code; that
            // code picks kt row '253'+Userid and stays '2' unless br_username is '1' or '3'.
            if (string.Compare(Strings.Trim(hCode), "03", false) == 0)
            {
                string info = "";
                string binfo = "";
                string bUserid = "";
                string Userid = "2";
                Flag = false;
                if (string.Compare(Strings.Trim(brCode), "") != 0)
                {
                    if (dicBr != null && dicBr.Count > 0)
                    {
                        BrData bData = null;
                        // GetDicBr stores upper-cased keys, so brCode is upper-cased for the
                        // dictionary, while the query below uses brCode as given.
                        if (dicBr.TryGetValue($"13{brCode?.ToUpper()}", out bData))
                        {
                            Flag = true;
                            info = bData.etc2;
                            bUserid = bData.username;
                            binfo = bData.toyak;
                        }
                    }
                    else
                    {
                        sql = " SELECT br_toyak, br_username, br_etc2 FROM " + bTbl;
                        sql = sql + " WHERE br_code = '13" + brCode + "' ";

                        dt = My_SELECT(myCon, sql, WSREC.DBDir);

                        if (dt.Rows.Count > 0)
                        {
                            Flag = true;
                            info = Strings.Trim(dt.Rows[0]["br_etc2"] + "");
                            bUserid = Strings.Trim(dt.Rows[0]["br_username"] + "");
                            binfo = Strings.Trim(dt.Rows[0]["br_toyak"] + "");
                        }

                        dt.Dispose();
                    }
                }
                if (Flag)
                {
                    set(info);

                    Userid = bUserid;

                    switch (Userid.Trim())
                    {
                        case "1":
                        case "3":
                            break;
                        default:
                            Userid = "2";
                            break;
                    }

                    Userid = Userid.Trim();

                    // With a four-character br_toyak such as '1010' this gives '101000', with
                    // slots 5 and 6 inactive.
                    t = binfo + "00"
                        ;
                }
                else if (Haesu == 2)
                {
                    // Without a br row, Haesu 2 again uses slots 1 and 3.
                    t = "101000";
                }
                string medName = "";
                Flag = false;
                // The kt name for '253'+Userid is read as back-to-back four-character times, which
                // only fill slots still empty after br_etc2.
                if (dicKt != null && dicKt.Count > 0)
                {
                    Flag = dicKt.TryGetValue($"253{Userid}", out medName);
                }
                else
                {
                    sql = " SELECT kt_myung FROM " + gTbl;
                    sql = sql + $@" WHERE kt_code = '253{Userid}' ";
                    sql = sql + " AND MID(kt_code,3, 2) <>'00' ";

                    dt = My_SELECT(myCon, sql, WSREC.DBDir);
                    if (dt.Rows.Count > 0)
                    {
                        Flag = true;
                        medName = Strings.Trim(dt.Rows[0]["kt_myung"] + "");
                    }
                    dt.Dispose();
                }
                if (Flag)
                {
                    // Mid from i*4-3 reads characters 1-4, 5-8 and so on up to 21-24. Example:
                    // '080013001800' fills slots 1 to 3, and shorter pieces are skipped.
                    for (int i = 1; i <= 6; i++)
                    {
                        string s1 = Strings.Mid(medName, i * 4 - 3, 4);
                        if (s1.Length == 4 && string.Compare(ado[i], "") == 0)
                        {
                            ado[i] = s1;

                        }
                    }
                }
                else
                {
                    // With no kt row, empty slots 1 to 4 get fixed default times; slots 5 and 6
                    // stay empty and end up '0000'.
                    if (string.Compare(ado[1], "") == 0)
                        ado[1] = "0800";
                    if (string.Compare(ado[2], "") == 0)
                        ado[2] = "1300";
                    if (string.Compare(ado[3], "") == 0)
                        ado[3] = "1800";
                    if (string.Compare(ado[4], "") == 0)
                        ado[4] = "2200";
                }

            }
            else
            {
                // Every other hCode: a six-part ActingTime for hCode '04', the D3021 rule for
                // '09', or otherwise a kt row keyed by hCode and Haesu.
                var P = Strings.Split(ActingTime, ",", -1, CompareMethod.Binary);

                // Each non-empty part is a time, and only the first Haesu non-empty parts are
                // active. Example: ',0900,,1300,1800,' with Haesu 2 gives t '010100' and slot
                // times '', 0900, '', 1300, 1800, ''.
                if (string.Compare(hCode, "04", false) == 0 && Information.UBound(P, 1) == 5)
                {
                    t = null;

                    int y = 0;
                    for (int i = 1; i <= 6; i++)
                    {
                        string x = Strings.Trim(P[i - 1]);
                        string tFlag = (string.Compare(x, "", false) != 0 & y < Haesu) ? "1" : "0";
                        if (string.Compare(tFlag, "1", false) == 0)
                        {
                            y = y + 1;
                        }

                        t = t + tFlag;
                        ado[i] = x;
                    }
                }
                else if (string.Compare(hCode, "09", false) == 0)
                {
                    // yCodeSeek reads the code from yj; only codes starting 'D3021' fill times,
                    // from kt row '25Z'+Haesu with spaces removed, and this branch always queries
                    // instead of using dicKt.
                    var yCode = yCodeSeek(ysCode);

                    if (string.Compare(Strings.Left(yCode, 5), "D3021", false) == 0)
                    {
                        string s1 = "Z" + Conversions.ToString(Haesu);
                        string s3 = "";

                        sql = $" SELECT kt_myung FROM {gTbl}\r\n                 WHERE kt_code = '25{s1}' \r\n                 AND MID(kt_code,3, 2) <> '00' ";

                        dt = My_SELECT(myCon, sql, WSREC.DBDir);
                        if (dt.Rows.Count > 0)
                        {
                            Flag = true;
                            s3 = Strings.Replace(Strings.Trim(dt.Rows[0]["kt_myung"] + ""), " ", "");
                        }

                        if (Flag)
                        {
                            for (int i = 1; i <= 6; i++)
                            {
                                string s2 = Strings.Mid(s3, i * 4 - 3, 4);
                                if (s2.Length == 4 && string.Compare(ado[i], "") == 0)
                                {
                                    ado[i] = s2;
                                }
                            }
                        }

                    }

                }
                else
                {
                    string key;
                    switch (Strings.Trim(hCode))
                    {
                        case "10":
                            key = "A" + Conversions.ToString(Haesu);
                            break;
                        case "11":
                            key = "B" + Conversions.ToString(Haesu);
                            break;
                        case "12":
                            key = "C" + Conversions.ToString(Haesu);
                            break;
                        case "13":
                        case "14":
                        case "15":
                            key = "D" + Conversions.ToString(Haesu);
                            break;
                        default:
                            key = Strings.Mid(hCode, 2, 1) + Conversions.ToString(Haesu);
                            break;
                    }

                    string Etc1 = "";
                    // The query is used only when dicKt is null or empty; otherwise the same
                    // '25'+key code is looked up in the dictionary.
                    string sql1 = $@"
                            SELECT kt_myung FROM {gTbl}
                            WHERE kt_code = '25{key}' 
                            AND MID(kt_code,3, 2) <>'00' ";

                    Flag = false;
                    if (dicKt != null && dicKt.Count > 0)
                    {
                        Flag = dicKt.TryGetValue($"25{key}", out Etc1);
                    }
                    else
                    {
                        sql = sql1;

                        dt = My_SELECT(myCon, sql, WSREC.DBDir);

                        if (dt.Rows.Count > 0)
                        {
                            Flag = true;
                            Etc1 = Strings.Trim(dt.Rows[0]["kt_myung"] + "");
                        }

                        dt.Dispose();
                    }

                    if (Flag)
                    {
                        for (int i = 1; i <= 6; i++)
                        {
                            string s = Strings.Mid(Etc1, i * 4 - 3, 4);

                            if (s.Length == 4 && string.Compare(ado[i], "") == 0)
                            {
                                ado[i] = s;
                            }
                        }


                        // For hCode '04' with Haesu 2 the second time is copied into slot 3, so
                        // that slot 3, active under the '101000' pattern set near the top, shows
                        // it.
                        if (string.Compare(Strings.Trim(hCode), "04", false) == 0 & Haesu == 2)
                        {
                            ado[3] = ado[2];
                        }

                    }
                    else if (string.Compare(Strings.Trim(hCode), "04", false) == 0)
                    {
                        // With no kt row, only hCode '04' gets the fixed defaults for slots 1 to
                        // 4; other codes keep whatever ado already holds.
                        if (string.Compare(ado[1], "") == 0) ado[1] = "0800";

                        if (string.Compare(ado[2], "") == 0) ado[2] = "1300";

                        if (string.Compare(ado[3], "") == 0) ado[3] = "1800";

                        if (string.Compare(ado[4], "") == 0) ado[4] = "2200";
                    }

                }
            }

            // Final pass: empty times become '0000'. Active slots take their time and inactive
            // ones are blanked, except when BaseListR's 용법액팅기본시간적용 setting is on and t is all
            // zeros, in which case the slots chosen by Haesu below keep their times.
            for (int i = 1; i <= 6; i++)
            {
                if (string.Compare(ado[i], "") == 0) ado[i] = "0000";

                if (string.Compare(Strings.Mid(t, i, 1), "1", false) == 0)
                {
                    // tsR is an array, so assigning a field of tsR[i] changes the struct stored in
                    // it.
                    tsR[i].tTime = ado[i];
                }
                else
                {
                    //해제인쇄일 경우 용법액팅기본시간 사용
                    if (BaseListR.병동.용법액팅기본시간적용 && string.Compare(t, "000000", false) == 0)
                    {
                        // Haesu 1 keeps slot 1, Haesu 2 keeps slots 1 and 3, Haesu 3 to 6 keep the
                        // first Haesu slots, and any other count blanks the slot.
                        switch (Haesu)
                        {
                            case 1:

                                if (i == 1)
                                {
                                    //'01
                                    tsR[i].tTime = ado[i];
                                }
                                else
                                {
                                    tsR[i].tTime = "";
                                }
                                break;

                            case 2:
                                if (i == 1)
                                {
                                    //'01
                                    tsR[i].tTime = ado[i];
                                }
                                else if (i == 3)
                                {
                                    //'13
                                    tsR[i].tTime = ado[i];
                                }
                                else
                                {
                                    tsR[i].tTime = "";
                                }
                                break;

                            case 3:
                                if (i <= 3)
                                {
                                    tsR[i].tTime = ado[i];
                                }
                                else
                                {
                                    tsR[i].tTime = "";
                                }
                                break;

                            case 4:
                                if (i <= 4)
                                {
                                    //'1234
                                    tsR[i].tTime = ado[i];
                                }
                                else
                                {
                                    tsR[i].tTime = "";
                                }
                                break;

                            case 5:
                                if (i <= 5)
                                {
                                    //'12345
                                    tsR[i].tTime = ado[i];
                                }
                                else
                                {
                                    tsR[i].tTime = "";

                                }
                                break;

                            case 6:
                                if (i <= 6)
                                {
                                    //'123456
                                    tsR[i].tTime = ado[i];
                                }
                                else
                                {
                                    tsR[i].tTime = "";

                                }
                                break;
                            default:
                                tsR[i].tTime = "";
                                break;
                        }
                    }
                    else
                        tsR[i].tTime = "";
                }
            }
        }

        private static string yCodeSeek(string ysCode)
        {
            // Looks up jk_ycode in yj of the database named cs2002 by ys_code, passing the code as
            // a bound parameter.
            string sql = " SELECT jk_ycode FROM yj WHERE ys_code = @ysCode ";

            return DpQueryFirst<string>(myCon, sql, new { ysCode }, "cs2002");
        }

        public static void MdRead(int jyAuto, string Saup, int Haesu, string Yongbup, ref TimeStampRecord[] tsR, string Chart, string Ymd, ref int mdDup, ref string mdUser, ref int mdAuto, ref int oHaesu, ref string oYongbup, [Optional, DefaultParameterValue(false)] ref bool oChange, bool tHanbang = false)
        {
            // Loads the md or hmd row for jyAuto and lays its checks, users and times over tsR,
            // whose tTime values come from TimeStamp on entry. Every tTime leaves formatted as
            // 'HH:mm' or '  :  ', and the ref outputs describe the saved row.
            DataTable rsMd;
            string sql;

            // Checks and users are reset first so that values from an earlier record do not
            // survive when there is no md row; tTime is kept.
            for (int i = 1; i <= 6; i++)
            {
                tsR[i].Chk = Conversions.ToString(0);
                tsR[i].uName = "";
                tsR[i].User = "";
            }


            mdDup = 0;
            mdUser = "";
            mdAuto = 0;
            oHaesu = 0;
            oYongbup = "";
            oChange = false;

            sql = Conversions.ToString(" SELECT * FROM " + (tHanbang ? "hmd" : "md"));
            sql = sql + " WHERE md_saup = '" + Saup + "' ";
            sql = sql + " AND md_chart = '" + Chart + "' ";
            sql = sql + " AND md_ymd = '" + Ymd + "' ";
            sql = sql + " AND md_jyauto = " + jyAuto + " ";
            sql = sql + " AND md_dc <> '1' ";

            rsMd = My_SELECT(myCon, sql, WSREC.DBDir);

            if (rsMd.Rows.Count == 0)
            {
                //'초기화
                for (int i = 1; i <= 6; i++)
                {
                    // With no md row the TimeStamp times are only formatted: '0800' becomes
                    // '08:00' and '0000' becomes '00:00', while an empty or non-numeric value
                    // becomes '  :  '.
                    if (Conversions.ToBoolean(Versioned.IsNumeric(tsR[i].tTime))) tsR[i].tTime = Strings.Format(Conversion.Val(tsR[i].tTime), "00:00"); else tsR[i].tTime = "  :  ";
                }
            }
            else
            {
                DataRow dR = rsMd.Rows[0];

                mdAuto = Conversions.ToInteger(dR["md_auto"]);
                // Conversions.ToInteger(null) gives 0, so a NULL md_haesu or md_dup is reported as
                // 0.
                oHaesu = Conversions.ToInteger(dR["md_haesu"] is DBNull ? null : dR["md_haesu"]);
                mdDup = Conversions.ToInteger(dR["md_dup"] is DBNull ? null : dR["md_dup"]);
                oYongbup = Strings.Trim(dR["md_etc2"] + "");
                mdUser = Strings.Trim(dR["md_username"] + "");

                // md_etc3 holds tab-separated per-slot notes, which go into mitoyakSayu by
                // position below.
                var time3 = Strings.Split(Strings.Trim(dR["md_etc3"] + ""), "\t", -1, CompareMethod.Binary);

                tsR[1].Chk = Strings.Trim(dR["md_chk1"] + "");
                tsR[2].Chk = Strings.Trim(dR["md_chk2"] + "");
                tsR[3].Chk = Strings.Trim(dR["md_chk3"] + "");
                tsR[4].Chk = Strings.Trim(dR["md_chk4"] + "");
                tsR[5].Chk = Strings.Trim(dR["md_chk5"] + "");
                tsR[6].Chk = Strings.Trim(dR["md_chk6"] + "");

                tsR[1].User = Strings.Trim(dR["md_user1"] + "");
                tsR[2].User = Strings.Trim(dR["md_user2"] + "");
                tsR[3].User = Strings.Trim(dR["md_user3"] + "");
                tsR[4].User = Strings.Trim(dR["md_user4"] + "");
                tsR[5].User = Strings.Trim(dR["md_user5"] + "");
                tsR[6].User = Strings.Trim(dR["md_user6"] + "");

                string xHaesu = Conversion.Val(dR["md_haesu"] + "") + "";
                string xYongbup = Strings.Trim(dR["md_etc2"] + "");
                // When Haesu differs from md_haesu, or a non-empty md_etc2 differs from Yongbup,
                // only slots whose Chk sorts at or above '1' take the saved time, the rest keep
                // the TimeStamp times, and oChange is set. Example: Haesu 3 against a saved 2
                // triggers this.
                if ((Haesu != Conversions.ToDouble(xHaesu)) | (string.Compare(Strings.Trim(xYongbup), "", false) != 0 & (string.Compare(Strings.Trim(Yongbup), Strings.Trim(xYongbup), false) != 0)))
                {
                    if (string.Compare(Strings.Trim(tsR[1].Chk), "1", false) >= 0)
                    {
                        tsR[1].tTime = Strings.Replace(Strings.Trim(dR["md_time1"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    }
                    if (string.Compare(Strings.Trim(tsR[2].Chk), "1", false) >= 0)
                    {
                        tsR[2].tTime = Strings.Replace(Strings.Trim(dR["md_time2"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    }
                    if (string.Compare(Strings.Trim(tsR[3].Chk), "1", false) >= 0)
                    {
                        tsR[3].tTime = Strings.Replace(Strings.Trim(dR["md_time3"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    }
                    if (string.Compare(Strings.Trim(tsR[4].Chk), "1", false) >= 0)
                    {
                        tsR[4].tTime = Strings.Replace(Strings.Trim(dR["md_time4"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    }
                    if (string.Compare(Strings.Trim(tsR[5].Chk), "1", false) >= 0)
                    {
                        tsR[5].tTime = Strings.Replace(Strings.Trim(dR["md_time5"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    }
                    if (string.Compare(Strings.Trim(tsR[6].Chk), "1", false) >= 0)
                    {
                        tsR[6].tTime = Strings.Replace(Strings.Trim(dR["md_time6"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    }
                    oChange = true;
                }
                else
                {
                    tsR[1].tTime = Strings.Replace(Strings.Trim(dR["md_time1"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    tsR[2].tTime = Strings.Replace(Strings.Trim(dR["md_time2"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    tsR[3].tTime = Strings.Replace(Strings.Trim(dR["md_time3"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    tsR[4].tTime = Strings.Replace(Strings.Trim(dR["md_time4"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    tsR[5].tTime = Strings.Replace(Strings.Trim(dR["md_time5"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                    tsR[6].tTime = Strings.Replace(Strings.Trim(dR["md_time6"] + ""), ":", "", 1, -1, CompareMethod.Binary);

                }

                for (int i = 1; i <= 6; i++)
                {
                    // Position i-1 of the split md_etc3 goes to slot i, so the first tab part
                    // belongs to slot 1.
                    tsR[i].mitoyakSayu = @get<string>(time3, i - 1);

                    if (Conversions.ToBoolean(Versioned.IsNumeric(tsR[i].tTime))) tsR[i].tTime = Strings.Format(Conversion.Val(tsR[i].tTime), "00:00"); else tsR[i].tTime = "  :  ";
                }
            }

            rsMd.Dispose();
        }
        public static void mdRead2(DataRow dR, int Haesu, string Yongbup, ref TimeStampRecord[] tsR, ref int mdDup, ref string mdUser, ref int mdAuto, bool tHanbang = false)
        {

            // Same overlay as MdRead but from a row the caller already fetched; an md_auto that
            // Val reads as 0 means no md row, and only the times are formatted. No mitoyakSayu or
            // change flag is set here.
            mdAuto = (int)Math.Round(Conversion.Val(dR["md_auto"] + ""));
            mdDup = (int)Math.Round(Conversion.Val(dR["md_dup"] + ""));
            mdUser = Strings.Trim(dR["md_username"] + "");

            for (int i = 1; i <= 6; i++)
            {
                tsR[i].Chk = Conversions.ToString(0);
                tsR[i].uName = "";
                tsR[i].User = "";
            }

            //'초기화
            if (mdAuto == 0)
            {

                for (int i = 1; i <= 6; i++)
                {
                    if (Conversions.ToBoolean(Versioned.IsNumeric(tsR[i].tTime))) 
                        tsR[i].tTime = Strings.Format(Conversion.Val(tsR[i].tTime), "00:00");
                    else 
                        tsR[i].tTime = "  :  ";
                }

                return;
            }



            tsR[1].Chk = (Strings.Trim(dR["md_chk1"] + ""));
            tsR[2].Chk = (Strings.Trim(dR["md_chk2"] + ""));
            tsR[3].Chk = (Strings.Trim(dR["md_chk3"] + ""));
            tsR[4].Chk = (Strings.Trim(dR["md_chk4"] + ""));
            tsR[5].Chk = (Strings.Trim(dR["md_chk5"] + ""));
            tsR[6].Chk = (Strings.Trim(dR["md_chk6"] + ""));

            tsR[1].User = (Strings.Trim(dR["md_user1"] + ""));
            tsR[2].User = (Strings.Trim(dR["md_user2"] + ""));
            tsR[3].User = (Strings.Trim(dR["md_user3"] + ""));
            tsR[4].User = (Strings.Trim(dR["md_user4"] + ""));
            tsR[5].User = (Strings.Trim(dR["md_user5"] + ""));
            tsR[6].User = (Strings.Trim(dR["md_user6"] + ""));
            string xHaesu = Conversion.Val(dR["md_haesu"] + "") + "";
            string xYongbup = Strings.Trim(dR["md_etc2"] + "");
            // Same mismatch rule as MdRead: only checked slots take the saved time when the count
            // or a non-empty saved md_etc2 differs.
            if ((Haesu != Conversions.ToDouble(xHaesu)) | (string.Compare(Strings.Trim(xYongbup), "", false) != 0 & (string.Compare(Strings.Trim(Yongbup), Strings.Trim(dR["md_etc2"] + ""), false) != 0)))
            {
                if (string.Compare(Strings.Trim(tsR[1].Chk), "1", false) >= 0)
                {
                    tsR[1].tTime = Strings.Replace(Strings.Trim(dR["md_time1"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                }
                if (string.Compare(Strings.Trim(tsR[2].Chk), "1", false) >= 0)
                {
                    tsR[2].tTime = Strings.Replace(Strings.Trim(dR["md_time2"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                }
                if (string.Compare(Strings.Trim(tsR[3].Chk), "1", false) >= 0)
                {
                    tsR[3].tTime = Strings.Replace(Strings.Trim(dR["md_time3"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                }
                if (string.Compare(Strings.Trim(tsR[4].Chk), "1", false) >= 0)
                {
                    tsR[4].tTime = Strings.Replace(Strings.Trim(dR["md_time4"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                }
                if (string.Compare(Strings.Trim(tsR[5].Chk), "1", false) >= 0)
                {
                    tsR[5].tTime = Strings.Replace(Strings.Trim(dR["md_time5"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                }
                if (string.Compare(Strings.Trim(tsR[6].Chk), "1", false) >= 0)
                {
                    tsR[6].tTime = Strings.Replace(Strings.Trim(dR["md_time6"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                }
            }
            else
            {
                tsR[1].tTime = Strings.Replace(Strings.Trim(dR["md_time1"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                tsR[2].tTime = Strings.Replace(Strings.Trim(dR["md_time2"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                tsR[3].tTime = Strings.Replace(Strings.Trim(dR["md_time3"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                tsR[4].tTime = Strings.Replace(Strings.Trim(dR["md_time4"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                tsR[5].tTime = Strings.Replace(Strings.Trim(dR["md_time5"] + ""), ":", "", 1, -1, CompareMethod.Binary);
                tsR[6].tTime = Strings.Replace(Strings.Trim(dR["md_time6"] + ""), ":", "", 1, -1, CompareMethod.Binary);
            }

            for (int i = 1; i <= 6; i++)
            {
                if (Conversions.ToBoolean(Versioned.IsNumeric(tsR[i].tTime))) 
                    tsR[i].tTime = Strings.Format(Conversion.Val(tsR[i].tTime), "00:00");
                else 
                    tsR[i].tTime = "  :  ";
            }
        }

        public static double mdAutoSeek(string Saup, string Chart, string Ymd, double jyAuto, bool tHanbang)
        {
            // Returns md_auto of the first non-DC md or hmd row for the saup, chart, day and
            // jyAuto, or 0 when none matches.
            DataTable rsMd;

            string sqlMd;
            string mdTbl = (tHanbang ? "hmd" : "md");
            double mdAuto = 0;

            sqlMd = $@"
            SELECT md_auto FROM {mdTbl} 
            WHERE md_saup = '" + Saup + @"' 
            AND md_chart = '" + Chart + @"'
            AND md_ymd = '" + Ymd + @"' 
            AND md_jyauto = " + jyAuto + @"
            AND md_dc <> '1' ";

            rsMd = My_SELECT(myCon, sqlMd, WSREC.DBDir);

            if (rsMd.Rows.Count > 0)
            {
                mdAuto = (Conversions.ToDouble(rsMd.Rows[0]["md_auto"]));
            }

            rsMd.Dispose();

            return mdAuto;
        }

        public static List<string> GetYfList()
        {
            // Collects ys codes from ysformula rows with yf_index '0' and yf_etc1 '1'; GROUP BY
            // lists each code once.
            List<string> yfList = new List<string>();

            string sql = " SELECT yf_yscode FROM ysformula ";
            sql += " WHERE yf_index = '0' ";
            sql += " AND yf_etc1 = '1' ";
            sql += " GROUP BY yf_yscode ";

            using (var dr = MyReader(myCon, sql, WSREC.DBDir))
            {
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        yfList.Add(Strings.Trim((dr["yf_yscode"] + "")) ?? "");
                    }
                }
            }

            return yfList;
        }

        public static Dictionary<string, BrData> GetDicBr(bool Hanbang = false)
        {
            // Preloads br or hbr rows whose code starts with one of the listed two-character
            // prefixes, for TimeStamp and GetYongbupNameDicBr to read instead of querying once per
            // call.
            DataTable dt;

            string sql;

            Dictionary<string, BrData> dicBr = new Dictionary<string, BrData>();
            sql = " SELECT br_code, br_myung, br_toyak, br_username, br_etc2 FROM " + (Hanbang ? "hbr" : "br");
            sql += " WHERE LEFT(br_code, 2) IN ('04', '13', '14', '15', '16', '17', '18', '19', '1A', '1B', '1C')";


            dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Keys are trimmed and upper-cased to match the lookups; Add throws if two
                    // codes become equal after that.
                    dicBr.Add(Strings.Trim((dr["br_code"] + ""))?.ToUpper(), new BrData(dr));
                }
            }

            dt.Dispose();

            return dicBr;
        }

        public static Dictionary<string, string> GetDicKt(bool Hanbang = false)
        {
            // kt rows whose code starts with '25', keyed by trimmed kt_code, cover TimeStamp's
            // '253'+user and '25'+key lookups; Add throws on a duplicate trimmed code.
            DataTable dt;

            string sql;

            Dictionary<string, string> dicKt = new Dictionary<string, string>();
            sql = " SELECT kt_code, kt_myung FROM " + (Hanbang ? "hkt" : "kt");
            sql += " WHERE kt_code LIKE '25%'";

            dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    dicKt.Add(Strings.Trim((dr["kt_code"] + "")), Strings.Trim((dr["kt_myung"] + "")));
                }
            }

            dt.Dispose();

            return dicKt;
        }

        public static Dictionary<string, string> GetDicYs(bool Hanbang = false)
        {
            DataTable dt;

            string sql;

            // Rows with an empty ys_etc14 are skipped, so TimeStamp's TryGetValue fails for codes
            // without a setting and the pattern override is not applied.
            Dictionary<string, string> dicYs = new Dictionary<string, string>();
            sql = " SELECT ys_code, ys_etc14 FROM " + (Hanbang ? "hys" : "ys");
            sql += " WHERE ys_etc14 <> '' ";

            dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    dicYs.Add(Strings.Trim((dr["ys_code"] + "")), Strings.Trim((dr["ys_etc14"] + "")));
                }
            }

            dt.Dispose();

            return dicYs;
        }

        public static string GetYongbupNameDicBr(Dictionary<string, BrData> dicBr, string hCode, string Yongbup, string Wecode, bool tHanbang = false)
        {
            // Maps hCode to a two-character br prefix and returns the myung of br row
            // prefix+Yongbup, or '' when hCode is not mapped or the row is missing. Example:
            // non-Hanbang '03' with a blank Wecode gives '04'+Yongbup, with a Wecode gives
            // '13'+Yongbup, and '10' gives '1A'+Yongbup.
            string token;
            string brKey;

            if (tHanbang)
            {
                switch (Strings.Trim(hCode))
                {
                    case "03":
                        brKey = "13" + Yongbup;
                        break;
                    case "04":
                        brKey = "14" + Yongbup;
                        break;
                    case "05":
                        brKey = "15" + Yongbup;
                        break;
                    case "06":
                        brKey = "16" + Yongbup;
                        break;
                    case "07":
                        brKey = "17" + Yongbup;
                        break;
                    default:
                        return "";
                }
            }
            else
            {

                switch (Strings.Trim(hCode))
                {
                    case "03":
                        if (string.Compare(Strings.Trim(Wecode), "", false) == 0)
                        {
                            brKey = "04" + Yongbup;
                        }
                        else
                        {
                            brKey = "13" + Yongbup;
                        }
                        break;
                    case "04":
                        brKey = "14" + Yongbup;
                        break;
                    case "05":
                        brKey = "15" + Yongbup;
                        break;
                    case "06":
                        brKey = "16" + Yongbup;
                        break;
                    case "07":
                        brKey = "17" + Yongbup;
                        break;
                    case "08":
                        brKey = "18" + Yongbup;
                        break;
                    case "09":
                        brKey = "19" + Yongbup;
                        break;
                    case "10":
                        brKey = "1A" + Yongbup;
                        break;
                    case "11":
                        brKey = "1B" + Yongbup;
                        break;
                    case "12":
                        brKey = "1C" + Yongbup;
                        break;
                    default:
                        return "";
                }

            }




            // brKey is always set here because unmapped codes already returned; it is upper-cased
            // to match GetDicBr keys.
            if (dicBr.ContainsKey(brKey?.ToUpper()))
            {
                token = dicBr[brKey?.ToUpper()].myung;
            }
            else
            {
                token = "";
            }

            return token;
        }

        public static void JrActingSave(bool Hanbang, string tDbName, int jrAuto, string Chart, string Ymd)
        {
            // Recomputes only the jy_bilto rollup and saves it to jr_etc4 of the jr table for
            // Ymd's month; Jr3 is computed but not stored.
            string Jr3 = null;
            string Jr4 = "0";

            jrPickupedSeek(Hanbang, tDbName, jrAuto, Chart, Ymd, ref Jr3, ref Jr4, true);

            string sql = " UPDATE jr" + Strings.Left(Ymd, 6) + " SET ";
            sql = sql + " jr_etc4 = '" + Jr4+ "' ";

            sql = sql + " WHERE jr_auto = " + jrAuto + " ";
            sql = sql + " AND jr_ymd = '" + Ymd + "' ";

            My_EXECUTE(myCon, sql, tDbName);
        }

        public static double InsertMd(string Tbl, mdRecord mdR, bool tHanbang, string userId, string UserName, bool Log = false, int LogMdAuto = 0)
        {
            // Dup 0 means not yet assigned: the next number after the highest non-DC md_dup for
            // chart and day is used, e.g. existing 1 and 3 give 4.
            if (mdR.Dup == 0)
            {
                mdR.Dup = MdMaxDupSeek(mdR.Chart, mdR.Ymd, tHanbang);
            }

            // Log writes into the table named Tbl plus 'logs' and skips the CsLog entry.
            if (Log)
            {
                Tbl += "logs";
            }

            string sql = "";
            double mdAuto = 0;

            // REPLACE INTO with md_auto taken from LogMdAuto, which is 0 by default.
            sql = $" REPLACE INTO {Tbl}";
            sql += " ( md_auto, md_saup, md_chart, md_ibymd, md_ymd, md_dup, md_teymd, md_yuhyung, md_bscode, md_jinchal, md_suname, md_jumin, md_nurse, md_weymd, md_ilto, ";
            sql += " md_haesu, md_hcode, md_mcode, md_yongbup, md_chamgo, md_yscode, md_chk1, md_user1, md_time1, md_chk2, md_user2, md_time2, md_chk3, md_user3, md_time3, ";
            sql += " md_chk4, md_user4, md_time4, md_chk5, md_user5, md_time5, md_chk6, md_user6, md_time6, md_username, md_jyauto, md_etc1, md_etc2, md_etc3, md_etc4, md_etc5, ";
            sql += " md_dc, md_sign1, md_sign2, md_sign3, md_sign4, md_sign5, md_sign6, md_cert1, md_cert2, md_cert3, md_cert4, md_cert5, md_cert6, md_etc6, md_etc7, md_etc8, ";
            sql += " md_etc9, md_etc10 ) ";
            sql += " VALUES ( ";
            // Columns and values pair up by position: md_jumin gets '', md_nurse gets UserName,
            // md_weymd a single space, md_yongbup YongbupName and md_etc2 Yongbup, so a new column
            // means editing both lists in step.
            sql = sql + @"
  " + LogMdAuto + @", '" + mdR.Saup + "', '" + mdR.Chart + "', '" + mdR.IbYmd + "', '" + mdR.Ymd + "', " + mdR.Dup + @", '" + mdR.Teymd + @"', 
";
            sql = sql + @" '" + mdR.Yuhyung + @"', '" + mdR.bsCode + @"', '" + mdR.Jinchal + @"', '" + mdR.Suname + @"', '', 
";
            sql = sql + @" '" + UserName + "', ' ', '" + mdR.ilto + "', '" + Conversions.ToString(mdR.Haesu) + "', '" + mdR.hCode + "', '" + mdR.mCode + @"', 
";
            sql = sql + " '" + mdR.YongbupName + "', '" + SqlString(mdR.Chamgo) + "', '" + mdR.ysCode + @"', 
";
            sql = sql + " '" + mdR.Chk[1] + "', '" + mdR.User[1] + "', '" + mdR.Time[1] + @"', 
";
            sql = sql + " '" + mdR.Chk[2] + "', '" + mdR.User[2] + "', '" + mdR.Time[2] + @"', 
";
            sql = sql + " '" + mdR.Chk[3] + "', '" + mdR.User[3] + "', '" + mdR.Time[3] + @"', 
";
            sql = sql + " '" + mdR.Chk[4] + "', '" + mdR.User[4] + "', '" + mdR.Time[4] + @"', 
";
            sql = sql + " '" + mdR.Chk[5] + "', '" + mdR.User[5] + "', '" + mdR.Time[5] + @"', 
";
            sql = sql + " '" + mdR.Chk[6] + "', '" + mdR.User[6] + "', '" + mdR.Time[6] + @"', 
";
            sql = sql + " '" + mdR.Username + "', " + mdR.jyAuto + ", '" + SqlString(mdR.Etc1) + "', '" + mdR.Yongbup + "', '" + SqlStr(mdR.Etc3, 0) + @"', '', 
";
            // md_dc is always '0', the six sign columns NULL, and the cert and etc6 to etc10
            // columns empty.
            sql = sql + " '', '0', NULL, NULL, NULL, NULL, NULL, NULL, ";
            sql = sql + " '', '', '', '', '', '', '', '', '', '', '' ) ";

            // mdAutoL starts at 0, and the value My_EXECUTE leaves in it becomes both the return
            // value and the key of the CsLog entry.
            long mdAutoL = (long)Math.Round(mdAuto);

            My_EXECUTE(myCon, sql, WSREC.DBDir, ref mdAutoL);
            mdAuto = mdAutoL;

            if (!Log)
            {
                CsLog.Save(WSREC.DBDir, Tbl, SaveLogKind.Create, userId, $"AND md_auto = {mdAuto}");
            }

            return mdAuto;
        }

        public static void UpdateMd(string Tbl, mdRecord mdR, string userId, bool Log = false)
        {
            // Log updates the table named Tbl plus 'logs' and skips the CsLog entry.
            if (Log)
            {
                Tbl += "logs";
            }

            string sql;

            sql = " UPDATE " + Tbl + " SET ";
            sql = sql + " md_etc2 = '" + mdR.Yongbup + @"', 
";
            // md_ilto and md_haesu are written unquoted, so ilto must be a numeric literal.
            sql = sql + " md_ilto = " + mdR.ilto + ", ";
            sql = sql + " md_haesu = " + Conversions.ToString(mdR.Haesu) + @", 
";
            sql = sql + " md_yongbup = '" + mdR.YongbupName + "', ";
            sql = sql + " md_chamgo = '" + SqlString(mdR.Chamgo) + @"', 
";
            sql = sql + " md_chk1 = '" + mdR.Chk[1] + @"', 
";
            sql = sql + " md_user1 = '" + mdR.User[1] + @"', 
";
            sql = sql + " md_time1 = '" + mdR.Time[1] + @"', 
";
            sql = sql + " md_chk2 = '" + mdR.Chk[2] + @"', 
";
            sql = sql + " md_user2 = '" + mdR.User[2] + @"', 
";
            sql = sql + " md_time2 = '" + mdR.Time[2] + @"', 
";
            sql = sql + " md_chk3 = '" + mdR.Chk[3] + @"', 
";
            sql = sql + " md_user3 = '" + mdR.User[3] + @"', 
";
            sql = sql + " md_time3 = '" + mdR.Time[3] + @"', 
";
            sql = sql + " md_chk4 = '" + mdR.Chk[4] + @"', 
";
            sql = sql + " md_user4 = '" + mdR.User[4] + @"', 
";
            sql = sql + " md_time4 = '" + mdR.Time[4] + @"', 
";
            sql = sql + " md_chk5 = '" + mdR.Chk[5] + @"', 
";
            sql = sql + " md_user5 = '" + mdR.User[5] + @"', 
";
            sql = sql + " md_time5 = '" + mdR.Time[5] + @"', 
";
            sql = sql + " md_chk6 = '" + mdR.Chk[6] + @"', 
";
            sql = sql + " md_user6 = '" + mdR.User[6] + @"', 
";
            sql = sql + " md_time6 = '" + mdR.Time[6] + @"', 
";

            sql = sql + " md_etc3 = '" + SqlStr(mdR.Etc3, 0) + @"' 
";


            // Only the row with md_auto equal to mdR.Auto is changed; chart, day and dup are left
            // untouched.
            sql = sql + " WHERE md_auto = " + mdR.Auto + " ";

            // The before snapshot must be taken ahead of the update and the after snapshot right
            // after it, so a CsLog update entry is saved only when compare.IsDataChanged is true.
            var compare = new MdRepository(Tbl).CreateMdComapre();
            compare.SetBeforeModel(mdR.Auto);
            My_EXECUTE(myCon, sql, WSREC.DBDir);
            compare.SetAfterModel(mdR.Auto);

            if (!Log && compare.IsDataChanged)
            {
                CsLog.Save(WSREC.DBDir, Tbl, SaveLogKind.Update, userId, $"AND md_auto = {mdR.Auto}");
            }
        }

        public static void UpdateJy(string jyTbl, string tDbname, string rilto, string bilto, string actUser, string actDate, int jyAuto, string Ymd)
        {
            // Writes rilto and bilto unquoted, so both must be numeric literals, and
            // 'actUser<TAB>actDate' into jy_etc1 for one non-DC jy row on Ymd; jrPickupedSeek
            // later reads jy_bilto for Jr4.
            string sql;

            sql = " UPDATE " + jyTbl + " SET \r\n";
            sql = sql + " jy_rilto = " + rilto + @", 
";
            sql = sql + " jy_bilto = " + bilto + @", 
";
            sql = sql + " jy_etc1 = '" + actUser + "\t" + actDate + "' \r\n";
            sql = sql + " WHERE jy_auto = " + Conversions.ToString(jyAuto) + " \r\n";
            sql = sql + " AND jy_ymd = '" + Ymd + "' ";
            sql += " AND jy_dc <> '1' ";

            My_EXECUTE(myCon, sql, tDbname);
        }
        /// <returns>
        /// 사용가능한 가장 낮은 값
        /// </returns>
        public static int MdMaxDupSeek(string Chart, string Ymd, bool tHanbang)
        {
            // IFNULL(MAX, 0) always returns one row, so with no md rows the result is 1. DC rows
            // are ignored, so their dup numbers can be handed out again.
            DataTable rd;
            int mdDup = 1;

            string mdTbl = (tHanbang ? "hmd" : "md");
            string sql = $@"
            SELECT IFNULL(MAX(md_dup), 0) AS maxdup
            FROM {mdTbl} 
            WHERE md_chart = '{Chart}' 
            AND md_ymd = '{Ymd}'
            AND md_dc <> '1' ";

            rd = My_SELECT(myCon, sql, WSREC.DBDir);

            if (rd.Rows.Count > 0)
            {
                mdDup = Conversions.ToInteger(rd.Rows[0]["maxdup"]) + 1;
            }

            rd.Dispose();

            return mdDup;
        }


        #endregion
        #region EXISTS


        public static bool ActingDataExists(string DataBase, string jyTable, string Saup, string Weibgu, string Chart, string Yuhyung, string Jinchal, string Ymd, bool inMonth = false)
        {
            // True when a non-DC jy row for the patient has jy_bilto 1; it returns false without
            // querying when UnLock_ActingData is set or Weibgu is not '1'.
            bool A;
            DataTable rs;
            string sql;

            if (WSREC.UnLock_ActingData | string.Compare(Weibgu, "1", false) != 0)
            {
                A = false;
                return A;
            }

            bool Flag = false;

            sql = " SELECT jy_bilto FROM " + jyTable + " ";
            sql = sql + " WHERE jy_saup = '" + Saup + "' ";
            sql = sql + " AND jy_weibgu = '" + Weibgu + "' ";
            sql = sql + " AND jy_chart = '" + Chart + "' ";
            sql = sql + " AND jy_yuhyung = '" + Yuhyung + "' ";

            // For the Saup entry, a kSetup10 of 'M' or a kSetup28 of 'Y' adds a jy_jinchal match;
            // Saup must convert to an integer index into WKSREC.
            if (string.Compare(Strings.UCase(Strings.Trim(Conversions.ToString(WKSREC[Conversions.ToInteger(Saup)].kSetup10))), "M", false) == 0 | string.Compare(Strings.UCase(Strings.Trim(Conversions.ToString(WKSREC[Conversions.ToInteger(Saup)].kSetup28))), "Y", false) == 0)
            {
                sql = sql + " AND jy_jinchal = '" + Jinchal + "' ";

            }

            // inMonth searches the whole jy table given, instead of the single day Ymd.
            if (!inMonth)
            {
                sql = sql + " AND jy_ymd = '" + Ymd + "' ";
            }

            sql = sql + " AND jy_bilto = 1 ";
            sql += " AND jy_dc <> '1' ";

            rs = My_SELECT(myCon, sql, DataBase);

            if (rs.Rows.Count == 0)
            {
                Flag = false;
            }
            else
            {
                Flag = true;
            }

            rs.Dispose();

            A = Flag;
            return A;
        }


        public static List<string> GetList_ActingSetting(bool Hanbang, [Optional, DefaultParameterValue("")] ref string hStr)
        {
            // Reads the comma list of the baselist ACT row for '한방' or '양방', returns the
            // recognized tokens in order and sets hStr to their jy_hcode conditions joined with
            // OR. Tokens are compared untrimmed, so a space after a comma makes the next token
            // unknown and it is skipped.
            string sql;

            DataTable dt;

            List<string> actingNameList = new List<string>();

            List<string> actingWhereClause = new List<string>();

            // hStr is cleared first, so with no baselist row it stays empty and jrPickupedSeek
            // adds no hcode filter.
            hStr = "";

            sql = " SELECT bl_myung FROM baselist ";
            sql += " WHERE bl_gubun = 'ACT' ";
            sql = sql + " AND bl_code = '" + (Hanbang ? "한방" : "양방") + "' ";

            dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                // Only the first baselist row is read.
                string[] str1 = Strings.Split(Strings.Trim(dt.Rows[0]["bl_myung"] + ""), ",");
                bool notUsed = false;

                for (int i = 0; i < str1.Length; i++)
                {
                    var token = str1[i];

                    if (Hanbang)
                    {
                        switch (token)
                        {
                            case "투약":
                                actingNameList.Add("투약");
                                actingWhereClause.Add(" ( jy_hcode = '03') ");
                                break;
                            case "시술":
                                actingNameList.Add("시술");
                                actingWhereClause.Add(" ( jy_hcode = '04') ");
                                break;
                            case "기타":
                                actingNameList.Add("기타");
                                actingWhereClause.Add(" ( jy_hcode NOT IN ('03', '04')) ");
                                break;
                            case "사용안함":
                                // '사용안함' drops every earlier condition and leaves only an
                                // empty-jy_hcode match, which no row with a code satisfies. Names
                                // added before it stay in the returned list.
                                actingWhereClause.Clear();
                                actingWhereClause.Add(" ( jy_hcode = '') ");
                                notUsed = true;
                                break;
                            default:
                                continue;
                        }
                    }
                    else
                    {
                        switch (token)
                        {

                            case "투약":
                                actingNameList.Add("투약");
                                actingWhereClause.Add(" ( jy_hcode = '03' AND jy_wecode <> '') ");
                                break;
                            case "주사":
                                actingNameList.Add("주사");
                                actingWhereClause.Add(" ( jy_hcode = '04' AND jy_wecode <> '') ");
                                break;
                            case "처치":
                                actingNameList.Add("처치");
                                actingWhereClause.Add(" ( jy_hcode = '08' ) ");
                                break;
                            case "검사":
                                actingNameList.Add("검사");
                                actingWhereClause.Add(" ( jy_hcode = '09' ) ");
                                break;
                            case "검사부서제외":
                                actingNameList.Add("검사부서제외");
                                actingWhereClause.Add(" ( jy_hcode = '09' AND jy_bcode <> '03' ) ");
                                break;
                            case "방사선":
                                actingNameList.Add("방사선");
                                actingWhereClause.Add(" ( jy_hcode = '10' OR jy_hcode = '11' OR jy_hcode = '12' ) ");
                                break;
                            case "방사선부서제외":
                                actingNameList.Add("방사선부서제외");
                                actingWhereClause.Add(" ( (jy_hcode = '10' OR jy_hcode = '11' OR jy_hcode = '12') AND jy_bcode <> '05' ) ");
                                break;
                            case "물리치료":
                                actingNameList.Add("물리치료");
                                actingWhereClause.Add(" ( jy_hcode = '06' ) ");
                                break;
                            case "물리치료부서제외":
                                actingNameList.Add("물리치료부서제외");
                                actingWhereClause.Add(" ( jy_hcode = '06' AND jy_bcode <> '04' ) ");
                                break;
                            case "기타":
                                actingNameList.Add("기타");
                                // Example: the list '투약,주사' for non-Hanbang gives two conditions
                                // joined by OR, one for '03' and one for '04', each requiring a
                                // non-empty jy_wecode.
                                actingWhereClause.Add(" ( jy_hcode = '01' OR jy_hcode = '02' OR jy_hcode = '05' OR jy_hcode = '07' OR jy_hcode = '13' OR jy_hcode = '14' OR jy_hcode = '15' ) ");
                                break;
                            case "사용안함":
                                actingWhereClause.Clear();
                                actingWhereClause.Add(" ( jy_hcode = '') ");
                                notUsed = true;
                                break;
                            default:
                                continue;
                        }
                    }

                    // The scan stops right after '사용안함', so tokens after it are ignored.
                    if (notUsed)
                        break;
                }

                if (actingWhereClause.Count > 0)
                {
                    hStr = string.Join(" OR ", actingWhereClause.ToArray());
                }
            }

            dt.Dispose();
            dt = null;

            return actingNameList;
        }
        #endregion


        #endregion
    }
}

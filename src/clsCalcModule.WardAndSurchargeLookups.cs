/*
 * Turns short codes into display labels and reads single values from the bs, basejumsu, dp, ich,
 * hyakjae and bh tables through modCommon helpers, putting string arguments into SQL text through
 * SqlEscape (BhData.GetModel receives the chart as passed). dpMessageMaking calls the
 * seven-argument dpGasanyulSeek, which for some dp_gubun values calls baseGasanyulSeek, so a rate
 * in a message comes either from basejumsu or from fixed positions in dp_chamgo. The shorter
 * dpGasanyulSeek and getHanbangFromIbwon overloads forward to the fullest overload with empty
 * defaults. Date arguments are compared as text against stored columns and against "20240101", so
 * they rely on a fixed-width form like yyyyMMdd where text order matches date order. Several
 * methods return an empty string, 0, -1 or false when no row or code matches.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace lanviNix
{
    public partial class clsCalcModule
    {
        /// <summary>
        /// Escapes a value with MySqlHelper.EscapeString so it can sit inside a single-quoted SQL
        /// literal; null is turned into an empty string first, so a null argument is matched
        /// against empty column text.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
        }


        public static string dbGubunNameSeek(string dbGubun)
        {

            string rtnVal;
            // Upper-casing first lets "b" match the same way as "B"; a null, empty or unlisted
            // code falls through to the empty-string default.
            dbGubun = Microsoft.VisualBasic.Strings.UCase(dbGubun);

            switch (dbGubun)
            {
                case "B":
                    rtnVal = "의과";
                    break;
                case "I":
                    rtnVal = "일반";
                    break;
                case "J":
                    rtnVal = "자동차보험";
                    break;
                case "K":
                    rtnVal = "자보(장기요양)";
                    break;
                case "S":
                    rtnVal = "산재보험";
                    break;
                case "F":
                    rtnVal = "산재후유증상";
                    break;
                case "H":
                    rtnVal = "보험100%";
                    break;
                case "N":
                    rtnVal = "정신과정액";
                    break;
                case "D":
                    rtnVal = "DRG";
                    break;
                case "P":
                    rtnVal = "보훈정신과정액";
                    break;
                case "L":
                    rtnVal = "장기요양";
                    break;
                case "M":
                    rtnVal = "보훈무자격";
                    break;
                case "O":
                    rtnVal = "DRG(보훈)";
                    break;
                case "C":
                    rtnVal = "외국인/노숙자";
                    break;
                case "W":
                    rtnVal = "호스피스";
                    break;
                case "T":
                    rtnVal = "혈액투석정액";
                    break;
                case "X":
                    rtnVal = "가정형호스피스";
                    break;
                case "Q":
                    rtnVal = "한방첩약시범사업";
                    break;
                default:
                    rtnVal = "";
                    break;
            }

            return rtnVal;
        }


        public static string yakguNameSeek(string Yakgu)
        {
            string rtnValue;

            // Trimming lets " 3 " match "3"; codes with no case here, such as "5", "6" or "9",
            // give an empty string.
            switch (Microsoft.VisualBasic.Strings.Trim(Yakgu))
            {
                case "1":
                    rtnValue = "수가";
                    break;
                case "2":
                    rtnValue = "준용";
                    break;
                case "3":
                    rtnValue = "국산보험등재약";
                    break;
                case "4":
                    rtnValue = "수입원료조제";
                    break;
                case "7":
                    rtnValue = "협약재료대";
                    break;
                case "8":
                    rtnValue = "일반재료대";
                    break;
                default:
                    rtnValue = "";
                    break;
            }

            return rtnValue;
        }


        public static string getSkResultName(string skResult, string Yuhyung)
        {
            string rtnValue;

            // The label table depends on Yuhyung: under "08" the same skResult code can mean
            // something different, e.g. "1" and "5" map to different labels in the two branches,
            // and "4" is empty under "08" while "6" is empty for every other Yuhyung.
            if (Microsoft.VisualBasic.Strings.Trim(Yuhyung).Equals("08") == true)
            {
                switch (Microsoft.VisualBasic.Strings.Trim(skResult))
                {
                    case "1":
                        rtnValue = "치유";
                        break;
                    case "2":
                        rtnValue = "사망";
                        break;
                    case "3":
                        rtnValue = "전원";
                        break;
                    case "5":
                        rtnValue = "계속";
                        break;
                    case "6":
                        rtnValue = "요양중사망";
                        break;
                    default:
                        rtnValue = "";
                        break;
                }
            }
            else
            {
                switch (Microsoft.VisualBasic.Strings.Trim(skResult))
                {
                    case "1":
                        rtnValue = "계속";
                        break;
                    case "2":
                        rtnValue = "이송";
                        break;
                    case "3":
                        rtnValue = "회송";
                        break;
                    case "4":
                        rtnValue = "사망";
                        break;
                    case "5":
                        rtnValue = "기타";
                        break;
                    case "9":
                        rtnValue = "퇴원(종결)";
                        break;
                    default:
                        rtnValue = "";
                        break;
                }
            }


            return rtnValue;
        }


        public static void databaseCreate(string dbName)
        {
            // CREATE DATABASE runs only when modCommon.dataBaseExist reports the name missing;
            // backticks in the name are doubled so it stays one quoted identifier, e.g. a`b
            // becomes `a``b`.
            if (!modCommon.dataBaseExist(dbName))
            {
                string SqlStr = " CREATE DATABASE `" + (dbName ?? "").Replace("`", "``") + "` ";
                modCommon.My_EXECUTE(modCommon.myCon, SqlStr, "");
            }
        }


        public static string roomClassCodeSeek(string bsCode, string Ymd, string Yuhyung, [Optional, DefaultParameterValue("")] ref string jaboCode)
        {
            string rtnValue;
            DataTable jRec;
            string SqlStr;

            // bsCode is split by position: the first three characters form bs_dong and characters
            // 4 to 7 form bs_sil, so "1010203" gives "101" and "0203".
            string jbsDong = Microsoft.VisualBasic.Strings.Left(bsCode, 3);
            string jbsSil = Microsoft.VisualBasic.Strings.Mid(bsCode, 4, 4);

            try
            {
                SqlStr = " SELECT bs_gubun, bs_yewe, bs_yscode, bs_etc1 FROM bs ";
                SqlStr += " WHERE bs_dong = '" + SqlEscape(jbsDong) + "' ";
                SqlStr += " AND bs_sil = '" + SqlEscape(jbsSil) + "' ";
                // Only a room row whose bs_symd..bs_eymd range contains Ymd counts.
                SqlStr += " AND bs_symd <= '" + SqlEscape(Ymd) + "' ";
                SqlStr += " AND bs_eymd >= '" + SqlEscape(Ymd) + "' ";

                jRec = modCommon.My_SELECT(modCommon.myCon, SqlStr, modCommon.WSREC.DBDir);

                // With no matching row the result is empty and jaboCode keeps whatever value the
                // caller passed in.
                if (jRec.Rows.Count == 0)
                {

                    rtnValue = "";
                }
                else
                {
                    // Only the first returned row is read, even if several ranges overlap Ymd.
                    var jgubun = (jRec.Rows[0]["bs_gubun"] + "").Trim();
                    var jyewe = (jRec.Rows[0]["bs_yewe"] + "").Trim();
                    var jyscode = modCommon.NumFormat((jRec.Rows[0]["bs_yscode"] + "").Trim());
                    // jaboCode receives bs_etc1 whenever a row is found, even when the returned
                    // code is later cleared.
                    jaboCode = modCommon.NumFormat((jRec.Rows[0]["bs_etc1"] + "").Trim());


                    // For Yuhyung "07" the returned code is bs_etc1 instead of bs_yscode.
                    if (Microsoft.VisualBasic.Strings.Trim(Yuhyung) == "07")
                    {
                        jyscode = jaboCode;
                    }
                    // A bs_gubun that sorts ordinally before "1", such as "" or "0", clears the
                    // code.
                    if (string.CompareOrdinal(jgubun, "1") < 0)
                    {
                        jyscode = "";
                    }
                    if (string.CompareOrdinal(jyewe, "0") > 0 & (string.CompareOrdinal(jyewe, "3") < 0 | Convert.ToDouble(jyewe) > 6))
                    {
                        jyscode = "";
                    }

                    rtnValue = jyscode;
                }

                jRec.Dispose();
                jRec = null;
            }
            catch (Exception ex)
            {
                // Any exception in the query or the conversions gives an empty result.
                rtnValue = "";
            }
            return rtnValue;
        }


        /// <summary>
        /// Returns the numerically smallest bs_gubun above "1" among rooms valid on Ymd, but only
        /// when it trims to "2" to "5" (the untrimmed value is returned); any other value or no row
        /// gives "6", e.g. gubuns {"3","4"} give "3" and only "7" gives "6".
        /// </summary>
        public static string getMaxBsGubun(string Ymd)
        {
            string rtnValue;
            string SqlStr;

            SqlStr = $@"
      SELECT bs_gubun FROM bs
      WHERE bs_symd <= '{SqlEscape(Ymd)}'
      AND bs_eymd >= '{SqlEscape(Ymd)}'
      AND bs_gubun > '1'
      GROUP BY bs_gubun
      ORDER BY CONVERT(bs_gubun, INT) ASC
      LIMIT 1 ";

            var result = modCommon.DpQuerySingle<string>(modCommon.myCon, SqlStr, null, "cs2002");
            var bsGubun = Microsoft.VisualBasic.Strings.Trim(result);

            if (bsGubun == "2" || bsGubun == "3" || bsGubun == "4" || bsGubun == "5")
            {
                rtnValue = result;
            }
            else
            {
                rtnValue = "6";
            }
            return rtnValue;
        }


        public static bool getHanbangFromIbwon(string Chart, string Ibymd)
        {
            // Forwards with an empty Startymd, so no start-date limit is applied.
            return getHanbangFromIbwon(Chart, Ibymd, "");
        }


        /// <summary>
        /// Finds the ch_kwamok of the latest ich row by ch_startymd for this chart and admission
        /// date with ch_jabo below "1", and returns true when it is ordinally at least "80": "81"
        /// is true, "79" false, and no row gives empty text and false. Being ordinal, a
        /// one-character "9" also counts as true.
        /// </summary>
        public static bool getHanbangFromIbwon(string Chart, string Ibymd, string Startymd)
        {
            string SqlStr = $@"
      SELECT ch_kwamok FROM ich
      WHERE ch_chart = '{SqlEscape(Chart)}'
      AND ch_ibymd = '{SqlEscape(Ibymd)}' 
      AND ch_jabo < '1' ";

            // When Startymd is given, rows starting after it are excluded, so the subject in
            // effect on that date is picked.
            if (Microsoft.VisualBasic.Strings.Trim(Startymd) != "")
            {   
                SqlStr += "\n AND ch_startymd <= '" + SqlEscape(Startymd) + "' ";
            }

            SqlStr += $@"
      ORDER BY ch_startymd DESC 
      LIMIT 1 ";
                    

            var result = modCommon.DpQuerySingle<string>(modCommon.myCon, SqlStr, null, "cs2002");    
            var Kwamok = Microsoft.VisualBasic.Strings.Trim(result);

            var rtnValue = string.CompareOrdinal(Kwamok, "80") >= 0;
            return rtnValue;

        }


        /// <summary>
        /// Reads the newest basejumsu row for hosType with bj_ymd on or before Ymd and picks the
        /// rate column by Yuhyung: "05" to "08" map to bj_gasanyul5 to bj_gasanyul8, anything else
        /// to bj_gasanyul4. -1 means no row, which dpGasanyulSeek treats as the signal to fall
        /// back.
        /// </summary>
        public static int baseGasanyulSeek(string hosType, string Ymd, string Yuhyung)
        {
            int rtnValue;
            DataTable rs;
            string SqlStr = " SELECT * FROM basejumsu ";
            SqlStr = SqlStr + "\n WHERE bj_index = '" + SqlEscape(hosType) + "' ";
            SqlStr = SqlStr + "\n AND bj_ymd <= '" + SqlEscape(Ymd) + "' ";
            SqlStr += "\n ORDER BY bj_ymd DESC ";

            rs = modCommon.My_SELECT(modCommon.myCon, SqlStr, modCommon.WSREC.DBDir);

            if (rs.Rows.Count == 0)
            {
                rtnValue = -1;
            }
            else
            {
                switch (Microsoft.VisualBasic.Strings.Trim(Yuhyung))
                {
                    case "05":
                        rtnValue = Convert.ToInt32(rs.Rows[0]["bj_gasanyul5"]);
                        break;
                    case "06":
                        rtnValue = Convert.ToInt32(rs.Rows[0]["bj_gasanyul6"]);
                        break;
                    case "07":
                        rtnValue = Convert.ToInt32(rs.Rows[0]["bj_gasanyul7"]);
                        break;
                    case "08":
                        rtnValue = Convert.ToInt32(rs.Rows[0]["bj_gasanyul8"]);
                        break;
                    default:
                        rtnValue = Convert.ToInt32(rs.Rows[0]["bj_gasanyul4"]);
                        break;
                }
            }

            rs.Dispose();
            rs = null;

            return rtnValue;
        }


        public static int dpGasanyulSeek(string dpGubun, string dpCode, string Ymd, string Yuhyung)
        {
            string dpYoyangKiho = "";
            // Discards the institution number along with the name and existence flag that the
            // fuller overload fills.
            return dpGasanyulSeek(dpGubun, dpCode, Ymd, Yuhyung, ref dpYoyangKiho);
        }


        public static int dpGasanyulSeek(string dpGubun, string dpCode, string Ymd, string Yuhyung, ref string DpYoyangKiho)
        {
            string dpName = "";
            bool isExist = false;
            return dpGasanyulSeek(dpGubun, dpCode, Ymd, Yuhyung, ref DpYoyangKiho, ref dpName, ref isExist);
        }


        /// <summary>
        /// Reads the dp row for gubun and code, fills dpName, DpYoyangKiho and isExist through the
        /// refs, and returns a rate only for gubun "01" and "04" to "06"; every other gubun returns
        /// 0 even when the row exists.
        /// </summary>
        public static int dpGasanyulSeek(string dpGubun, string dpCode, string Ymd, string Yuhyung, ref string DpYoyangKiho, ref string dpName, ref bool isExist)
        {
            DataTable rs;
            string dpHosType;
            string dpChamgo;

            int rtnValue = 0;
            string SqlStr;

            SqlStr = " SELECT dp_myung, dp_yoyangkiho, dp_chamgo, dp_hostype FROM dp ";
            SqlStr += " WHERE dp_gubun = '" + SqlEscape(dpGubun) + "' ";
            SqlStr += " AND dp_code = '" + SqlEscape(dpCode) + "' ";

            rs = modCommon.My_SELECT(modCommon.myCon, SqlStr, modCommon.WSREC.DBDir);

            if (rs.Rows.Count == 0)
            {
                // With no dp row the refs are cleared, isExist is false and 0 is returned.
                DpYoyangKiho = "";
                dpName = "";
                isExist = false;
            }
            else
            {
                isExist = true;
                rtnValue = 0;
                dpName = Microsoft.VisualBasic.Strings.Trim(rs.Rows[0]["dp_myung"] + "");
                DpYoyangKiho = Microsoft.VisualBasic.Strings.Trim(rs.Rows[0]["dp_yoyangkiho"] + "");
                dpHosType = Microsoft.VisualBasic.Strings.Trim(rs.Rows[0]["dp_hostype"] + "");
                dpChamgo = Microsoft.VisualBasic.Strings.Trim(rs.Rows[0]["dp_chamgo"] + "");

                switch (Microsoft.VisualBasic.Strings.Trim(dpGubun))
                {
                    case "01":
                        // For "01" the rate is the first two characters of dp_chamgo read by Val,
                        // which stops at the first non-numeric character and gives 0 for empty
                        // text.
                        rtnValue = Convert.ToInt32(Math.Round(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Left(dpChamgo, 2))));
                        break;
                    case "04":  //위탁가산치
                    case "05":
                    case "06":  //개방가산치
                        // When dp_hostype is blank, the third character of DpYoyangKiho is used as
                        // the basejumsu key, e.g. "12345678" gives "3".
                        if (Microsoft.VisualBasic.Strings.Trim(dpHosType) == "")
                            dpHosType = Microsoft.VisualBasic.Strings.Mid(DpYoyangKiho, 3, 1); 
                        rtnValue = baseGasanyulSeek(dpHosType, Ymd, Yuhyung);
                        // dp_chamgo is used instead of basejumsu when basejumsu found no row or
                        // Ymd is before 20240101; it holds two-digit rates side by side, with
                        // positions 3-4 for "05", 5-6 for "06", 7-8 for "07", 9-10 for "08" and
                        // 1-2 otherwise. For example "1020304050" with Yuhyung "06" gives 30, and
                        // a too-short value gives 0.
                        if (rtnValue < 0 | string.CompareOrdinal(Microsoft.VisualBasic.Strings.Trim(Ymd), "20240101") < 0)
                        {
                            switch (Microsoft.VisualBasic.Strings.Trim(Yuhyung))
                            {
                                case "05":
                                    rtnValue = Convert.ToInt32(Math.Round(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Mid(dpChamgo, 3, 2))));
                                    break;
                                case "06":
                                    rtnValue = Convert.ToInt32(Math.Round(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Mid(dpChamgo, 5, 2))));
                                    break;
                                case "07":
                                    rtnValue = Convert.ToInt32(Math.Round(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Mid(dpChamgo, 7, 2))));
                                    break;
                                case "08":
                                    rtnValue = Convert.ToInt32(Math.Round(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Mid(dpChamgo, 9, 2))));
                                    break;
                                default:    //의료보험                                        
                                    rtnValue = Convert.ToInt32(Math.Round(Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Left(dpChamgo, 2))));
                                    break;
                            }
                        }
                        break;
                    default:
                        rtnValue = 0;
                        break;
                }
            }
            rs = null;

            return rtnValue;
        }


        /// <summary>
        /// Builds a one-line description of a dp entry; it is empty when the dp row is missing or
        /// its gubun is not "01" to "06". Only "01" and "04" to "06" include the rate from
        /// dpGasanyulSeek; "02" and "03" show the number and name only.
        /// </summary>
        public static string dpMessageMaking(string dpGubun, string dpCode, string Ymd, string Yuhyung, string Outymd)
        {
            string rtnValue;
            var dpYoyangKiho = "";
            var dpName = "";
            bool isExist = false;
            int gasanyul = dpGasanyulSeek(dpGubun, dpCode, Ymd, Yuhyung, ref dpYoyangKiho, ref dpName, ref isExist);

            if (isExist == false)
            {
                rtnValue = "";
            }
            else
            {
                // A blank Outymd falls back to Ymd. The date is read by Val and formatted with
                // "0000-00-00", so "20240315" prints as "2024-03-15" and non-numeric text as
                // "0000-00-00".
                if (Microsoft.VisualBasic.Strings.Trim(Outymd) == "") Outymd = Ymd;

                string MesrtnValue = "";
                switch (Microsoft.VisualBasic.Strings.Trim(dpGubun))
                {
                    case "01":
                        MesrtnValue = "◐위탁검사의뢰기관☞ ①기관기호ː" + dpYoyangKiho + " ②기관명칭ː" + dpName + " ③수탁가산율ː" + Convert.ToString(gasanyul) + "% ④위탁일자ː" + Microsoft.VisualBasic.Conversion.Val(Outymd).ToString("0000-00-00");
                        break;
                    case "02":  //판독의뢰
                        MesrtnValue = "◐판독의뢰기관☞ ①기관기호ː" + dpYoyangKiho + " ②기관명칭ː" + dpName + " ③의뢰일자ː" + Microsoft.VisualBasic.Conversion.Val(Outymd).ToString("0000-00-00");
                        break;
                    case "03":  //마취의뢰
                        MesrtnValue = "◐마취전문의☞ ①면허번호ː" + dpYoyangKiho + " ②성명ː" + dpName + " ③의뢰일자ː" + Microsoft.VisualBasic.Conversion.Val(Outymd).ToString("0000-00-00");
                        break;
                    case "04":  //위탁진료
                        MesrtnValue = "◐위탁진료의뢰기관☞ ①기관기호ː" + dpYoyangKiho + " ②기관명칭ː" + dpName + " ③종별가산율ː" + Convert.ToString(gasanyul) + "% ④의뢰일자ː" + Microsoft.VisualBasic.Conversion.Val(Outymd).ToString("0000-00-00");
                        break;
                    case "05":  //공동시설
                        MesrtnValue = "◐공동시설의뢰기관☞ ①기관번호ː" + dpYoyangKiho + " ②기관명칭ː" + dpName + " ③종별가산율ː" + Convert.ToString(gasanyul) + "% ④의뢰일자ː" + Microsoft.VisualBasic.Conversion.Val(Outymd).ToString("0000-00-00");
                        break;
                    case "06":  //개방병원
                        MesrtnValue = "◐개방병원☞ ①기관번호ː" + dpYoyangKiho + " ②기관명칭ː" + dpName + " ③종별가산율ː" + Convert.ToString(gasanyul) + "% ④의뢰일자ː" + Microsoft.VisualBasic.Conversion.Val(Outymd).ToString("0000-00-00");
                        break;
                }

                rtnValue = MesrtnValue;
            }
            return rtnValue;
        }


        /// <summary>
        /// Prefixes the first six characters of Jumin with a century picked by the seventh: "3",
        /// "4", "7", "8" give "20", "5", "6" give "19", "9", "0" give "18", and anything else,
        /// including "1", "2" or a short string, gives "19". For example "010315" followed by "3"
        /// gives "20010315".
        /// </summary>
        public static string birthDaySeek(string Jumin)
        {
            string rtnValue;
            string hStr = Microsoft.VisualBasic.Strings.Left(Jumin, 6);
            string gender = Microsoft.VisualBasic.Strings.Mid(Jumin, 7, 1);

            switch (gender)
            {
                case "3":
                case "4":
                    rtnValue = "20" + hStr;
                    break;
                case "5":
                case "6":
                    rtnValue = "19" + hStr;
                    break;
                case "7":
                case "8":
                    rtnValue = "20" + hStr;
                    break;
                case "9":
                case "0":
                    rtnValue = "18" + hStr;
                    break;
                default:
                    rtnValue = "19" + hStr;
                    break;
            }
            return rtnValue;
        }


        /// <summary>
        /// Returns hyj_sungbun for the code and gubun (default "0"): empty when no row exists, and
        /// the fixed literal below when the row exists but the column is blank, so callers can tell
        /// a missing item from a blank field.
        /// </summary>
        public static string hyakjaeSungbunSeek(string hyjCode, string hyjGubun = "0")
        {
            string rtnValue = "";
            DataTable rs;
            string SqlStr;

            SqlStr = $@" SELECT hyj_sungbun FROM hyakjae
      WHERE hyj_gubun = '{SqlEscape(hyjGubun)}'
      AND hyj_code = '{SqlEscape(hyjCode)}' ";

            rs = modCommon.My_SELECT(modCommon.myCon, SqlStr, modCommon.WSREC.DBDir);
            if (rs.Rows.Count == 0)
            {
                rtnValue = "";
            }
            else
            {
                var hsungbun = (rs.Rows[0]["hyj_sungbun"] + "").Trim();
                if (hsungbun.Trim().Equals("")) hsungbun = "9999H1AHM";
                rtnValue = hsungbun;
            }

            rs.Dispose();
            rs = null;

            return rtnValue;
        }


        public static string aceeptNOSeek(string Chart, string Yuhyung, string Ymd)
        {
            // Takes the acceptno of the bh row with this Yuhyung and the latest bh_chymd on or
            // before Ymd; the latest row is chosen by the ORDER BY and LIMIT 1 carried in the
            // clause string passed to BhData.GetModel.
            var result = BhData.GetModel(Chart, " * ", $" AND bh_yuhyung = '{SqlEscape(Yuhyung)}' AND bh_chymd <= '{SqlEscape(Ymd)}' ORDER BY bh_chymd DESC LIMIT 1");

            return result.acceptno;
        }
    }
}

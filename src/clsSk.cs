/*
 * Checks diagnosis codes against the restriction table vcodeinsk in MySQL and lets the user
 * override a restriction. Codes are compared with their dots removed. Query values are escaped
 * through SqlText before being put into the SQL text. Each check returns true when a restriction
 * blocks the entry, and a Yes answer to the confirmation prompt turns the result into false.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using lanviNix;

namespace lanviNix
{
    public class clsSk
    {
        /// <summary>
        /// 상병중복 확인
        /// </summary>
        /// <param name="sskCode">입력상병</param>
        /// <param name="skCode">선택상병</param>        
        public static bool skDuplicateSeek(string sskCode, string skCode, string visGubun = "2")
        {
            bool functionReturnValue = false;
            string sSql;
            System.Data.DataTable dt;
            //sskCode : 입력한 상병
            //skCode : 선택한 상병
            sskCode = Strings.Replace(sskCode, ".", "", 1, -1, CompareMethod.Binary);
            skCode = Strings.Replace(skCode, ".", "", 1, -1, CompareMethod.Binary);

            sSql = $"\r\nSELECT vis_vmyung, vis_skmyung\r\nFROM vcodeinsk \r\nWHERE vis_gubun = '{SqlText(visGubun)}' ";
            // The pair is matched in both orders, so the restriction applies whichever of the two
            // codes was entered as the first argument.
            sSql = sSql + "  \r\nAND (( vis_vcode = '" + SqlText(sskCode) + "' AND vis_skcode = '" + SqlText(skCode) + "' ) \r\nOR ( vis_vcode = '" + SqlText(skCode) + "' AND vis_skcode = '" + SqlText(sskCode) + "' )) ";

            // '2012-06-18 동시사용 불가 상병인 경우 해당 상병인지 확인 메세지 처리
            dt = modCommon.My_SELECT(modCommon.myCon, sSql, modCommon.WSREC.DBDir);
            // No matching row means the pair is allowed.
            if (dt.Rows.Count == 0)
            {
                dt.Dispose();

                // 중복상병코드 없음
                functionReturnValue = false;
            }
            else
            {

                string temCode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dt.Rows[0]["vis_vmyung"], "")));
                string temCode1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dt.Rows[0]["vis_skmyung"], "")));
                dt.Dispose();

                // For types 2 and 4, a Yes answer allows the entry (false) and No blocks it
                // (true). Any other type value blocks it without asking.
                switch (Strings.Trim(visGubun))
                {
                    case "2":
                        {
                            if (modCommon.Msg($"상병코드 `{skCode}` ({temCode1})는 {"\r\n"}{"\r\n"}주상병인 `{sskCode}`({temCode})과 {"\r\n"}{"\r\n"}중복으로 입력할 수 없는 상병입니다.!!{"\r\n"}{"\r\n"}그래도, 계속하시겠습니까?", System.Windows.Forms.MessageBoxButtons.YesNo, 2) == System.Windows.Forms.DialogResult.Yes)
                            {
                                functionReturnValue = false;

                                // 중복상병코드 없음
                                return functionReturnValue;
                            }

                            break;
                        }

                    case "4":
                        {

                            if (modCommon.Msg($"상병코드 `{skCode}` ({temCode1})는 {"\r\n"}{"\r\n"}상병코드 `{sskCode}`({temCode})과 {"\r\n"}{"\r\n"}동시사용 불가 상병입니다.!!{"\r\n"}{"\r\n"}그래도, 계속하시겠습니까?", System.Windows.Forms.MessageBoxButtons.YesNo, 2) != System.Windows.Forms.DialogResult.Yes)
                            {

                                // 중복상병코드 있음
                                functionReturnValue = true;
                                return functionReturnValue;
                            }
                            functionReturnValue = false;
                            return functionReturnValue;
                        }
                }

                // 중복상병코드 있음
                functionReturnValue = true;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// 주상병 사용불가 상병코드 확인
        /// </summary>
        /// <param name="skCode">선택상병</param>        
        public static bool 주상병사용불가(string skCode)
        {
            // VB string comparison treats null as empty, so a null code also returns false without
            // running a query.
            if (Operators.CompareString(skCode, "", false) == 0)
            {
                return false;
            }
            else
            {
                string sSql = $"SELECT 1 FROM vcodeinsk WHERE vis_gubun = '3' AND vis_vcode = '{SqlText(Strings.Replace(skCode, ".", "", 1, -1, CompareMethod.Binary))}' ";
                bool existsFlag = modCommon.My_SELECT(modCommon.myCon, sSql, modCommon.WSREC.DBDir).Rows.Count > 0;
                // A restricted code is allowed when the user answers Yes. Otherwise the result is
                // whether a type-3 row exists.
                if (existsFlag && modCommon.Msg($"상병코드 `{skCode}`는 주상병으로 입력할 수 없는 상병입니다.\r\n그래도 입력하시겠습니까?", System.Windows.Forms.MessageBoxButtons.YesNo, 2) == System.Windows.Forms.DialogResult.Yes)
                {
                    return false;
                }
                return existsFlag;
            }
        }

        private static string SqlText(string value)
        {
            // Null becomes an empty string. Other values go through MySqlHelper.EscapeString
            // because the callers place them inside single-quoted SQL literals.
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
    }
}

/*
 * CsChk runs static lookups against the database through modCommon.My_SELECT and reduces each
 * result to a bool. jrExistCheck compares the stored row for a chart and date with the caller's
 * values, and shows a message box on mismatch. MedinfoEtc1Chk reads a per-code flag and text from
 * medinfo or hmedinfo. patientDiffSeek reads a flag from nmessage2.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace lanviNix
{
    public class CsChk
    {
        public CsChk()
        {
        }

        public static bool jrExistCheck(string DBName, string jrTbl, double jrAuto, string Saup, string Weibgu, string Chart, string Yuhyung, string Jinchal, string Ymd)
        {
            string strWhere;
            DataTable dt;

            string strSaup;
            string strWeibgu;
            string strYuhyung;
            string strJinchal;

            string Msg = "";
            bool rtnVal = false;

            // The table name and numeric jrAuto are inserted as they are, while Chart and Ymd pass
            // through modCommon.SqlStr. Only the first returned row is examined below.
            strWhere = string.Format(" SELECT jr_auto, jr_saup, jr_weibgu, jr_yuhyung, jr_jinchal, jr_dc FROM {0}\r\n             WHERE jr_auto = {1}\r\n             AND jr_chart = '{2}'\r\n             AND jr_ymd = '{3}' ", jrTbl, jrAuto, modCommon.SqlStr(Chart, 0), modCommon.SqlStr(Ymd, 0));

            dt = modCommon.My_SELECT(modCommon.myCon, strWhere, DBName);

            // When no row matches, the method returns false after showing the not-saved message.
            if ((dt.Rows.Count == 0))
            {
                Msg = "해당일자는 저장된 적이 없습니다.";
            }
            else
            {
                strSaup = Strings.Trim(Conversions.ToString("" + dt.Rows[0]["jr_saup"]));            // 저장되었던 사업장코드
                strWeibgu = Strings.Trim(Conversions.ToString("" + dt.Rows[0]["jr_weibgu"]));            // 저장되었던 입/외래구분
                strYuhyung = Strings.Trim(Conversions.ToString("" + dt.Rows[0]["jr_yuhyung"]));            // 저장되었던 유형구분
                strJinchal = Strings.Trim(Conversions.ToString("" + dt.Rows[0]["jr_jinchal"]));            // 저장되었던 진료과목
                string strDelflag = Strings.Trim(Strings.Trim(Conversions.ToString("" + dt.Rows[0]["jr_dc"])));        // 삭제여부 [1]:삭제 [0,NULL]:정상 
                // The checks run in a fixed order and the first mismatch decides the message. A
                // row with jr_dc "1" is reported as deleted even if Saup or other fields also
                // differ.
                if (Operators.CompareString(strDelflag, "1", false) == 0)
                {
                    Msg = "해당일자는 이미 삭제되었습니다.";

                }
                else if (Operators.CompareString(Strings.Trim(Saup), Strings.Trim(strSaup), false) != 0)
                {
                    Msg = "해당일자는 이미 다른 사업자로 변환되었습니다.!!";

                }
                else if (Operators.CompareString(Strings.Trim(Weibgu), Strings.Trim(strWeibgu), false) != 0)
                {
                    // IIf picks the wording from the stored value: "1" gives the inpatient phrase,
                    // anything else the outpatient phrase.
                    Msg = string.Format("해당일자는 이미 {0} 변환되었습니다.!!", RuntimeHelpers.GetObjectValue(Interaction.IIf(Operators.CompareString(Strings.Trim(strWeibgu), "1", false) == 0, "입원으로", "외래로")));
                }
                else if (Operators.CompareString(Strings.Trim(Yuhyung), Strings.Trim(strYuhyung), false) != 0)
                {
                    Msg = string.Format("해당일자는 이미 다른 유형 ({0})으로 변환되었습니다.!!", modCommon.yuhyungCategorySeek(strYuhyung));
                }
                else if (Operators.CompareString(Strings.Trim(Jinchal), Strings.Trim(strJinchal), false) != 0)
                {
                    // 부서코드=2일때는 변환체크할 필요없음 방문진료과목이 바뀌기 때문
                    if (Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WKSREC[Conversions.ToInteger(Saup)].kSetup10)), "M", false) == 0
                        | Operators.CompareString(Strings.UCase(Strings.Trim(modCommon.WKSREC[Conversions.ToInteger(Saup)].kSetup28)), "Y", false) == 0)
                    {
                        // This branch runs only when the WKSREC entry indexed by Saup has kSetup10
                        // "M" or kSetup28 "Y", compared trimmed and case-insensitive. Saup must
                        // therefore convert to an integer that is a valid WKSREC index.
                        Msg = "해당일자는 이미 다른 진료실 ( {0} {1})로 변환되었습니다.!!";
                        string emptyArg = "";
                        // emptyArg exists only to satisfy the ref parameter, and its value after
                        // the call is ignored.
                        Msg = string.Format(Msg, strJinchal, modCommon.jinchalMyungSeek(strJinchal, Ymd, ref emptyArg));
                    }
                    else
                    {
                        // Without either setting, a differing Jinchal is accepted as a pass.
                        rtnVal = true;
                    }
                }
                else
                {
                    rtnVal = true;
                }
            }

            // Every path that leaves rtnVal false also sets a non-blank Msg, so each failure
            // reaches the user as a message box.
            if (!rtnVal & Operators.CompareString(Strings.Trim(Msg), "", false) != 0)
            {
                modCommon.Msg(Msg + "\r\n\r\n확인 후 저장하세요!!", MessageBoxButtons.OK, 1, "");
            }

            return rtnVal;
        }

        public static bool MedinfoEtc1Chk(bool Hanbang, string ysCode, ref string Msg)
        {
            bool rtnVal;
            string strWhere, tbl;

            // Hanbang selects which table to read, and both tables are queried with the same
            // column names.
            if (Hanbang) 
            {
                tbl = "hmedinfo";
            }
            else
            {
                tbl = "medinfo";
            }

            // Reassigning the escaped code touches only the local parameter, so the caller's
            // string stays as it was.
            ysCode = modCommon.SqlStr(ysCode, 0);

            strWhere = string.Format(" SELECT m_simsagijun, m_etc1 FROM {0} WHERE m_code = '{1}' ", tbl, ysCode);

            DataTable dt;
            dt = modCommon.My_SELECT(modCommon.myCon, strWhere, modCommon.WSREC.DBDir);

            if ((dt.Rows.Count != 0))
            {
                // The result is true only when a row exists and m_etc1 equals "1". In that case
                // Msg receives m_simsagijun; on false results Msg keeps whatever the caller passed
                // in.
                if (Operators.ConditionalCompareObjectEqual(dt.Rows[0]["m_etc1"], "1", false))
                {
                    Msg = Conversions.ToString("" + dt.Rows[0]["m_simsagijun"]);
                    rtnVal = true;
                }
                else
                {
                    rtnVal = false;
                }
            }
            else
            {
                rtnVal = false;
            }

            return rtnVal;
        }

        /// <summary>
        /// 해당 내원일자에 수진자정보가 상이했는지 체크
        /// </summary>
        /// <param name="Ymd"></param>
        /// <param name="Jumin"></param>
        /// <param name="Suname"></param>
        /// <returns></returns>
        public static bool patientDiffSeek(string Ymd, string Jumin, string Suname)
        {
            string strWhere;
            // Jumin goes through modCommon.Encryptsql and is placed without quotes, unlike Ymd and
            // Suname, which are quoted after SqlStr.
            strWhere = string.Format(" SELECT * FROM nmessage2 WHERE msg2_ymd = '{0}'\r\n             AND msg2_jumin = {1}\r\n             AND msg2_suname = '{2}'\r\n             ORDER BY msg2_ymd DESC ", modCommon.SqlStr(Ymd, 0), modCommon.Encryptsql(Jumin), modCommon.SqlStr(Suname, 0));

            DataTable dt;
            dt = modCommon.My_SELECT(modCommon.myCon, strWhere, modCommon.WSREC.DBDir);

            if ((dt.Rows.Count != 0))
            {
                // Only the first row counts: true when its trimmed msg2_etc44 is exactly "Y". With
                // no rows the result is false.
                return Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(Strings.Trim(Conversions.ToString("" + dt.Rows[0]["msg2_etc44"])), "Y", false) == 0, true, false));
            }
            else
            {
                return false;
            }
        }
    }
}

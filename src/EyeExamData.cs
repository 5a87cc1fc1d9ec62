/*
 * Loads eyeexam rows as EyeExamModel values and shows a chart's exam status in a spreadsheet cell.
 * GetList builds the SELECT, runs it on the shared modCommon connection and maps each row, and
 * GetModel keeps the first of them. ProgressCell queries one date's charts once, in its
 * constructor. SetCell then looks each chart up in that cached list.
 */
using FarPoint.Win.Spread;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace lanviNix
{
    public class EyeExamData
    {
        /// <summary>
        /// Primary Key인 Auto값으로 Data를 갖고오고 싶을때 사용한다.
        /// </summary>
        public static EyeExamModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<EyeExamModel> getList = EyeExamData.GetList(fromQuery, whereQuery);
            // With no match the result is default: auto is 0 and every string is null. No ORDER BY
            // is added, so the first row is whichever row the database returns first.
            return getList.Count > 0 ? getList.First() : default;
        }

        public static List<EyeExamModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var rGetValue = new List<EyeExamModel>();

            // whereQuery is appended after the always-true 1 = 1, so it must start with AND or
            // with a clause such as GROUP BY.
            var SQL = $@"
    SELECT {fromQuery} FROM eyeexam
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                SQL += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    rGetValue.Add(new EyeExamModel(dRc));
                }
            }

            dt.Dispose();
            return rGetValue;
        }

        public class ProgressCell
        {
            private readonly List<EyeExamModel> eeList;

            public ProgressCell(string ymd, string[] chartArray)
            {
                // With the flag off, eeList stays null and SetCell changes nothing. An empty
                // chartArray gives IN (''), which matches only blank charts. Rows whose ee_dc is
                // '1' are left out.
                if (modCommon.BaseListR.검안실.안과검사환자연동)
                {
                    eeList = EyeExamData.GetList("ee_chart, ee_chk, ee_state", $"AND ee_ymd = '{MySqlHelper.EscapeString(ymd ?? "")}' AND ee_chart IN ('{string.Join("','", chartArray.Select(x => MySqlHelper.EscapeString(x ?? "")))}') AND ee_dc <> '1' ");
                }
            }
            public void SetCell(Cell cell, string chart)
            {
                if (eeList != null)
                {
                    // When nothing matches, Find returns a default struct whose chart is null, and
                    // the next check skips it. If a chart appears twice, the first row wins.
                    EyeExamModel eeInfo = eeList.Find(x => x.chart == chart);
                    if (!string.IsNullOrEmpty(eeInfo.chart))
                    {
                        // Bold is set before the state test. A state and chk that match no case
                        // therefore leave the cell text unchanged but still make it bold.
                        cell.Font = new Font(((SheetView)cell.Parent.Parent).FpSpread.Font, FontStyle.Bold);
                        switch (eeInfo.state)
                        {
                            case "1":
                            case "1*":
                                cell.ForeColor = eeInfo.state == "1*" ? Color.Red : Color.Violet;
                                cell.Value = "검사중★";
                                break;
                            case "2":
                                cell.ForeColor = Color.Blue;
                                cell.Value = "검사대기";
                                break;
                            case "3":
                                cell.ForeColor = Color.Red;
                                cell.Value = "추가검사";
                                break;
                            default:
                                // Only states other than 1, 1*, 2 and 3 reach this chk test.
                                switch (eeInfo.chk)
                                {
                                    case "1":
                                        cell.ForeColor = Color.Green;
                                        cell.Value = "검사완료";
                                        break;
                                    case "2":
                                        cell.ForeColor = Color.DarkViolet;
                                        cell.Value = "부분검사";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                        }

                    }

                }

            }
        }
    }
}

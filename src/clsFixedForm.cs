/*
 * Loads the most recent non-discontinued fixedform assessment rows up to a given day and turns one
 * of them into a grade label, a display colour and a write date. GetDatatable_FixedForm runs a
 * grouped query per chart, form type and ibymd and returns a DataTable keyed on four columns.
 * GetData_FixedForm filters that table in memory for one category and chart, then fills its ref
 * outputs. GetVTpByModel holds the score thresholds for each category and can also be called
 * directly with a FixedFormModel. GetData_FixedForm expects a table with the columns of that
 * query, including the derived highlisk, painfps and notpain flags.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class clsFixedForm
    {
        /// <summary>
        /// Overload that passes no charts, so the chart list comes from clsIt.GetIbwonList for Ymd.
        /// </summary>
        public static DataTable GetDatatable_FixedForm(string Ymd)
        {
            return GetDatatable_FixedForm(Ymd, (string[])null);
        }

        public static DataTable GetDatatable_FixedForm(string Ymd, string[] Charts)
        {
            // When the common-form setting is off, this returns null; GetData_FixedForm treats a
            // null table as no data and returns false.
            if (modCommon.WSREC.UseCommonForm == false)
                return null;
            string cWhere = "";
            // A null or empty array falls back to the charts from clsIt.GetIbwonList. If that also
            // yields none, cWhere stays empty and the query covers every chart.
            if (Charts == null || Charts.Length <= 0)            
                Charts = (from it in clsIt.GetIbwonList(Ymd, null, "it_chart")
                          select it.chart).ToArray<string>();            
            if (Charts.Length > 0)            
                cWhere = string.Format("\r\n             AND ff_chart IN ('{0}')   ", Strings.Join(Charts.Select(c => EscapeSql(c)).ToArray(), "','"));            
            // The inner query finds, per chart, gubun and ibymd, the greatest ff_ymd+ff_time
            // concatenation up to Ymd. The join splits it back into an 8-character date and a
            // 6-character time, so it relies on those column widths. The chart filter is repeated
            // on the outer query with the f1 alias. The highlisk, painfps and notpain columns are
            // '1'/'0' strings that GetData_FixedForm later passes to GetVTpByModel.
            string cQuery = string.Format("\r\n        SELECT f1.ff_gubun, f1.ff_chart, f1.ff_ymd, f1.ff_time, f1.ff_ibymd, f1.ff_score,\r\n               CASE WHEN f1.ff_sebugubun > '0' \r\n               THEN '1'\r\n               ELSE '0'\r\n               END highlisk,\r\n               CASE WHEN f1.ff_gubun = 'C1' \r\n                         AND f1.ff_sebugubun = '2' \r\n                         AND f1.ff_painfps = '1'\r\n               THEN '1'\r\n               ELSE '0'\r\n               END painfps,\r\n               CASE WHEN f1.ff_gubun = 'C1' \r\n                         AND f1.ff_field1 = '2' \r\n               THEN '1'\r\n               ELSE '0'\r\n               END notpain\r\n        FROM fixedform f1 \r\n        INNER JOIN (\r\n            SELECT ff_chart, ff_gubun, ff_ibymd, MAX(CONCAT(ff_ymd, ff_time)) maxymdhm \r\n            FROM fixedform \r\n            WHERE ff_ymd <= '{0}' \r\n            AND ff_dc <> '1' \r\n            {1}\r\n            GROUP BY ff_chart, ff_gubun, ff_ibymd\r\n        ) f2 \r\n        ON f1.ff_chart = f2.ff_chart \r\n        AND f1.ff_gubun = f2.ff_gubun \r\n        AND f1.ff_ibymd = f2.ff_ibymd\r\n        AND f1.ff_ymd = LEFT(f2.maxymdhm, 8) \r\n        AND f1.ff_time = SUBSTRING(f2.maxymdhm, 9, 6) \r\n        WHERE f1.ff_dc <> '1' \r\n        {2}\r\n        GROUP BY f1.ff_gubun, f1.ff_chart, f1.ff_ibymd, f1.ff_ymd \r\n        ORDER BY f1.ff_time DESC , f1.ff_auto DESC ", EscapeSql(Ymd), cWhere, cWhere?.Replace("ff_chart", "f1.ff_chart"));
            DataTable Res = modCommon.My_SELECT(modCommon.myCon, cQuery, modCommon.WSREC.DBDir);
            // The outer GROUP BY uses the same four columns, so each key combination appears once
            // in the result.
            Res.PrimaryKey = new DataColumn[4]
            {
                Res.Columns["ff_gubun"],
                Res.Columns["ff_chart"],
                Res.Columns["ff_ibymd"],
                Res.Columns["ff_ymd"]
            };

            return Res;
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the value can sit inside a quoted SQL literal;
        /// null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Overload with an empty fymd, so the lookup matches one exact ibymd.
        /// </summary>
        public static bool GetData_FixedForm(DataTable dT, string Gubun, string Chart, string Ymd, string Ibymd, ref Color rForeColor, ref int WriteDay, ref DateTime WriteDate, ref int Score, ref string Grade)
        {
            return GetData_FixedForm(dT, Gubun, Chart, Ymd, Ibymd, ref rForeColor, ref WriteDay, ref WriteDate, ref Score, ref Grade, "");
        }

        public static bool GetData_FixedForm(DataTable dT, string Gubun, string Chart, string Ymd, string Ibymd, ref Color rForeColor, ref int WriteDay, ref DateTime WriteDate, ref int Score, ref string Grade, string fymd)
        {
            // Every output is reset first, so a false return leaves an empty colour, zero counts,
            // DateTime.MinValue and a null grade.
            rForeColor = new Color();
            WriteDay = 0;
            WriteDate = DateTime.MinValue;
            Score = 0;
            Grade = (string)null;
            if (dT == null || dT.Rows.Count == 0)            
                return false;
            string cFilter;
            string cKey;
            // Maps the category to a DataTable.Select condition on ff_gubun. The "낙상" key uses
            // A1_2 only when FixedForm_FallGubun is "2", and A1 otherwise. Any other category,
            // including "폐렴" that GetVTpByModel handles, returns false.
            switch (Gubun)
            {
                case "낙상":
                    cKey = !(modCommon.BaseListR.FixedForm_FallGubun == "2") ? "ff_gubun = 'A1' " : "ff_gubun = 'A1_2' ";
                    break;
                case "욕창":
                    cKey = "(ff_gubun = 'B1' OR ff_gubun = 'B2') ";
                    break;
                case "통증":
                    cKey = "ff_gubun = 'C1' ";
                    break;
                case "MMSE":
                    cKey = "(ff_gubun = 'D1' or ff_gubun = 'D2') ";
                    break;
                case "GDS":
                    cKey = "ff_gubun = 'E1' ";
                    break;
                case "CDR":
                    cKey = "ff_gubun = 'F1' ";
                    break;
                default:
                    return false;
            }
            // Without fymd, ibymd must equal Ibymd. With fymd, it must lie between fymd and Ibymd
            // inclusive. These are string comparisons, so both values need the same fixed-width
            // form.
            if (string.IsNullOrEmpty(fymd))
                cFilter = $"{cKey} AND ff_chart = '{Chart}' AND ff_ymd <= '{Ymd}' AND ff_ibymd = '{Ibymd}' ";
            else
                cFilter = cKey + string.Format(" AND ff_chart = '{0}' AND ff_ymd <= '{1}' And ff_ibymd <= '{2}' And ff_ibymd >= '{3}' ", Chart, Ymd, Ibymd, fymd);
            // Sorting puts the newest row first, by date and then time, and only drArr[0] is read.
            var drArr = dT.Select(cFilter, "ff_ymd DESC, ff_time DESC");
            if (drArr.Length == 0)            
                return false;
            DataRow row = drArr[0];
            // The score text goes through Val and is then rounded, so "12.6" gives 13 and
            // non-numeric text gives 0.
            Score = checked((int)Math.Round(Conversion.Val(Operators.ConcatenateObject(row["ff_score"], ""))));
            string new_al_ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(row["ff_ymd"], "")));
            string new_al_time = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(row["ff_time"], "")));
            // The 8-digit date is formatted as a number with dashes inserted, e.g. 12345678
            // becomes "1234-56-78", which IsDate then rejects.
            string cWriteDate = Strings.Format(Conversion.Val(new_al_ymd), "0000-00-00");
            string strDate = Strings.Format(Conversion.Val(Ymd), "0000-00-00");
            // If either date fails to parse, Grade, colour, WriteDate and WriteDay keep their
            // defaults while Score is already set, and the method still returns true.
            if (Information.IsDate(cWriteDate) & Information.IsDate(strDate))
            {
                var VTp = GetVTpByModel(Gubun, new_al_ymd, new_al_time, Score, Operators.ConditionalCompareObjectEqual(row["highlisk"], "1", false), Operators.ConditionalCompareObjectEqual(row["painfps"], "1", false), Operators.ConditionalCompareObjectEqual(row["notpain"], "1", false));
                Grade = VTp.Item1;
                rForeColor = VTp.Item2;
                WriteDate = VTp.Item3;
                // Both end days are counted: a form written on Ymd itself gives 1, and one written
                // the day before gives 2.
                WriteDay = checked((int)(Conversions.ToDate(strDate) - Conversions.ToDate(cWriteDate)).TotalDays + 1);
            }
            return true;
        }

        /// <summary>
        /// Adapter for FixedFormModel; its Score text is converted with Val and rounding, the same
        /// way as the DataTable path.
        /// </summary>
        public static (string grade, Color rForeColor, DateTime WriteDate) GetVTpByModel(string key, FixedFormModel ff)
        {
            return GetVTpByModel(key, ff.Ymd, ff.Time, checked((int)Math.Round(Conversion.Val(ff.Score))), ff.IsHighLisk, ff.IsPainFps, ff.IsNotPain);
        }

        /// <summary>
        /// The write time comes from modCommon.getDate applied to ymd+time, with DateTime.MinValue
        /// as the fallback. An unknown key leaves Grade null and the colour empty. Within each
        /// category the checks run in order and the first match wins.
        /// </summary>
        public static (string grade, Color rForeColor, DateTime WriteDate) GetVTpByModel(string key, string ymd, string time, int score, bool isHighlisk, bool isPainFps, bool isNotPain)
        {
            string Grade = null;
            Color rForeColor = new Color();
            int.TryParse(Conversions.ToString(score), out score);
            switch (key)
            {
                case "낙상":
                    // Only FixedForm_FallGubun values "1" and "2" produce a grade; any other value
                    // leaves Grade null.
                    switch (modCommon.BaseListR.FixedForm_FallGubun)
                    {
                        case "1":
                            // With setting "1", highlisk overrides the score. A non-high-risk 30
                            // gives "저", 51 or high risk gives "고", and 24 or less gives "정상".
                            if (!isHighlisk && score >= 25 && score <= 50)
                            {
                                Grade = "저";
                                rForeColor = Color.Green;
                                break;
                            }
                            if (isHighlisk || score >= 51)
                            {
                                Grade = "고";
                                rForeColor = Color.Red;
                                break;
                            }
                            if (score <= 24)
                            {
                                Grade = "정상";
                                rForeColor = Color.Black;
                                break;
                            }
                            break;
                        case "2":
                            // With setting "2", 20 or more, or high risk, gives red "고". A score
                            // of 15 to 19 gives "고" in HotPink, and anything lower gives "저".
                            if (isHighlisk || score >= 20)
                            {
                                Grade = "고";
                                rForeColor = Color.Red;
                                break;
                            }
                            if (score >= 15)
                            {
                                Grade = "고";
                                rForeColor = Color.HotPink;
                                break;
                            }
                            Grade = "저";
                            rForeColor = Color.Green;
                            break;
                    }
                    break;
                case "욕창":
                    // Lower scores rank higher here: 9 or less is red "최고", while 19 or more is
                    // black "정상".
                    if (score <= 9)
                    {
                        Grade = "최고";
                        rForeColor = Color.Red;
                        break;
                    }
                    if (score >= 10 && score <= 12)
                    {
                        Grade = "고";
                        rForeColor = Color.HotPink;
                        break;
                    }
                    if (score >= 13 && score <= 14)
                    {
                        Grade = "중";
                        rForeColor = Color.Blue;
                        break;
                    }
                    if (score >= 15 && score <= 18)
                    {
                        Grade = "저";
                        rForeColor = Color.Green;
                        break;
                    }
                    if (score >= 19)
                    {
                        Grade = "정상";
                        rForeColor = Color.Black;
                        break;
                    }
                    break;
                case "통증":
                    // When painfps is set the score is doubled, so 3 becomes 6 and moves from "저"
                    // to "중".
                    if (isPainFps)
                        score = checked(score * 2);
                    // Conversions.ToBoolean("1") is true, so notpain takes priority over any
                    // score.
                    if (isNotPain == Conversions.ToBoolean("1"))
                    {
                        Grade = "무";
                        rForeColor = Color.Black;
                        break;
                    }
                    if (score >= 1 && score <= 3)
                    {
                        Grade = "저";
                        rForeColor = Color.Green;
                        break;
                    }
                    if (score >= 4 && score <= 6)
                    {
                        Grade = "중";
                        rForeColor = Color.Blue;
                        break;
                    }
                    if (score >= 7)
                    {
                        Grade = "고";
                        rForeColor = Color.Red;
                        break;
                    }
                    // A score of 0 or below, after any doubling, falls through to "정상".
                    Grade = "정상";
                    rForeColor = Color.Black;
                    break;
                case "MMSE":
                    // 19 or less is red, 20 to 23 is HotPink, and 24 or more is black.
                    if (score <= 19)
                    {
                        Grade = "치매";
                        rForeColor = Color.Red;
                        break;
                    }
                    if (score >= 20 && score <= 23)
                    {
                        Grade = "의심";
                        rForeColor = Color.HotPink;
                        break;
                    }
                    if (score >= 24)
                    {
                        Grade = "정상";
                        rForeColor = Color.Black;
                        break;
                    }
                    break;
                case "GDS":
                    // 2 or less is "정상", 3 to 4 is blue "중", and 5 or more is red "고".
                    if (score <= 2)
                    {
                        Grade = "정상";
                        rForeColor = Color.Black;
                        break;
                    }
                    if (score >= 3 && score <= 4)
                    {
                        Grade = "중";
                        rForeColor = Color.Blue;
                        break;
                    }
                    if (score >= 5)
                    {
                        Grade = "고";
                        rForeColor = Color.Red;
                        break;
                    }
                    break;
                case "CDR":
                    // CDR has no thresholds: the grade is the score as text and the colour stays
                    // empty.
                    Grade = Conversions.ToString(score);
                    break;
                case "폐렴":
                    // This branch is reached only through direct calls, because GetData_FixedForm
                    // returns false for this key. A score of 1 or less is black, 2 is blue, and 3
                    // or more is red.
                    if (score <= 1)
                    {
                        Grade = "경도";
                        rForeColor = Color.Black;
                        break;
                    }
                    if (score == 2)
                    {
                        Grade = "중등도";
                        rForeColor = Color.Blue;
                        break;
                    }
                    if (score >= 3)
                    {
                        Grade = "중증";
                        rForeColor = Color.Red;
                        break;
                    }
                    break;
            }
            // The tuple element names match the return signature, so callers can read grade,
            // rForeColor and WriteDate by name.
            return (Grade, rForeColor, modCommon.getDate(ymd+time, DateTime.MinValue));
        }
    }
}

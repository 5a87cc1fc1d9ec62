/*
 * Fills WinForms combo boxes from the doctor, bsbase and setup tables and maps stored codes to
 * display labels. Each query goes through My_SELECT on the shared myCon connection with
 * modCommon.WSREC.DBDir. The combo helpers reach the control through late binding, so the calls
 * resolve at run time by property name. They either bind a DataTable, bind a BindingSource over a
 * code-to-label Dictionary, or add strings straight to Items. The doctor queries split records by
 * comparing doctor_kwamok against '80', and the dated variants keep only doctors whose
 * registration covers the given day. CodeMyungSeek turns codes into labels from fixed tables
 * written in the code, and the yuhyungCategorySeek overloads only fill in default arguments.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using cspVarSetup;
using DevComponents.Editors;
using FarPoint.Win.Spread;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Binds the distinct doctor_saup values, each labelled with the fixed word, as a
        /// DataTable. Hanbang picks which side of the doctor_kwamok '80' split is read, and
        /// AllInsert puts a "00" row at the top. Nothing here sets DisplayMember or ValueMember, so
        /// the caller decides which of the three columns is shown.
        /// </summary>
        public static void ComboSaupSet3(object ComObj, bool AllInsert = false, bool Hanbang = false)
        {
            // The body runs only when the object passes both type tests, so any other control is
            // left unchanged and the call does nothing.
            if (((ComObj is ComboBox) && (ComObj is DevComponents.DotNetBar.Controls.ComboBoxEx)))
            {
                string SQL = " SELECT DISTINCT doctor_saup, '사업자' as doctor_myung, concat(doctor_saup, ' ', '사업자') as saup  FROM doctor ";

                // doctor_kwamok is compared as a string with '80', so the split follows string
                // order. For example, '9' sorts above '80' and would fall on the Hanbang side.
                SQL = SQL + "\n WHERE doctor_kwamok " + ((Conversions.ToBoolean((object)Hanbang) == true) ? ">= '80'" : "< '80'");
                SQL = SQL + " ORDER BY doctor_code ASC ";

                DataTable dt = My_SELECT(myCon, SQL, modCommon.WSREC.DBDir);
                // An empty result leaves the control's current DataSource in place rather than
                // binding an empty table.
                if (dt.Rows.Count > 0)
                {
                    if (AllInsert == true)
                    {
                        // The all row fills every selected column, so the saup column shows "00"
                        // with the label the same way the query rows do.
                        DataRow Row1 = dt.NewRow();

                        Row1["doctor_saup"] = "00";
                        Row1["doctor_myung"] = "전  체";
                        Row1["saup"] = "00 전  체";
                        // InsertAt puts the all row at index 0, ahead of every query row.
                        dt.Rows.InsertAt(Row1, 0);
                    }

                    RuntimeHelpers.GetObjectValue(ComObj);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "DataSource", new object[] {
                        dt
                    }, null, null);
                }
                // This count includes the all row. With AllInsert and one real business it is 2,
                // and index 0 picks the all row. Without AllInsert, exactly two businesses select
                // the first one. Any other count leaves the selection to the control.
                if (dt.Rows.Count == 2)
                {
                    RuntimeHelpers.GetObjectValue(ComObj);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "SelectedIndex", new object[] {
                        0
                    }, null, null);

                }
                dt = null;
            }
        }

        /// <summary>
        /// Binds every distinct doctor_saup, with no kwamok filter, as a key-to-label map in which
        /// the key is the code and the label is the code, a space and the fixed word. The first
        /// entry is then selected, or the control is disabled when it has no items.
        /// </summary>
        public static void ComboSaupSet(object ComObj)
        {
            // 01.ComboBox
            // 02.DevComponents.Editors.ComboBoxEx

            if (((ComObj is ComboBox) && (ComObj is DevComponents.DotNetBar.Controls.ComboBoxEx)))
            {
                string SQL = " SELECT DISTINCT doctor_saup   FROM doctor ";

                SQL = SQL + " ORDER BY doctor_code ASC ";

                DataTable dt = My_SELECT(myCon, SQL, modCommon.WSREC.DBDir);
                if (dt.Rows.Count > 0)
                {
                    // Dictionary.Add throws on a repeated key, so this loop relies on the query's
                    // DISTINCT to hand back each doctor_saup only once.
                    var dictionary = new Dictionary<string, string>();

                    foreach (DataRow row in dt.Rows)
                        dictionary.Add(Conversions.ToString(row["doctor_saup"]), Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(row["doctor_saup"], " "), "사업자")));

                    RuntimeHelpers.GetObjectValue(ComObj);
                    // A BindingSource over a Dictionary lists KeyValuePair items, which is why
                    // DisplayMember and ValueMember below are set to "Value" and "Key".
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "DataSource", new object[] {
                        new BindingSource(dictionary, null)
                    }, null, null);

                    RuntimeHelpers.GetObjectValue(ComObj);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "DisplayMember", new object[] {
                         "Value"
                    }, null, null);

                    RuntimeHelpers.GetObjectValue(ComObj);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "ValueMember", new object[] {
                         "Key"
                    }, null, null);
                    
                }
                // This reads the control's live Items.Count rather than the query result. When the
                // query returned nothing, the check sees whatever items were already there.
                if (Operators.ConditionalCompareObjectGreater(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(ComObj), null, "Items", new object[0], null, null, null), null, "Count", new object[0], null, null, null), 0, false))
                {
                    RuntimeHelpers.GetObjectValue(ComObj);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "SelectedIndex", new object[] {
                        0
                    }, null, null);
                }
                else
                {
                    // The control is disabled only when no items remain; it is never enabled again
                    // here.
                    RuntimeHelpers.GetObjectValue(ComObj);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "Enabled", new object[] {
                        false
                    }, null, null);
                }
            }
        }

        /// <summary>
        /// Binds the doctors registered on Ymd as a code-to-"code name" map and selects index 0.
        /// Hanbang chooses the doctor_kwamok side of '80'. AllInsert adds a "00" entry after the
        /// query rows.
        /// </summary>
        public static void jinchalComboSet1(string Ymd, object cmbObj, bool AllInsert = false, bool Hanbang = false)
        {
            DataTable dt;

            // Ymd is escaped for MySQL before being spliced into the string, and null becomes an
            // empty string.
            string safeYmd = MySqlHelper.EscapeString(Ymd ?? "");

            string strSQL = " SELECT doctor_code, doctor_myung, doctor_jungji FROM doctor ";

            // A doctor with no doctor_jungji counts from doctor_ymd onward. One with a
            // doctor_jungji counts only from doctor_ymd to doctor_jungji, both ends included. All
            // three are compared as strings, so this holds only when they share one fixed-width,
            // most-significant-first format.
            strSQL += " WHERE (( doctor_jungji = '' AND doctor_ymd <= '" + safeYmd + "' ) ";
            strSQL += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + safeYmd + "' AND doctor_jungji >= '" + safeYmd + "' )) ";

            if(Hanbang == true)
                strSQL += " AND doctor_kwamok >= '80' ";
            else
                strSQL += " AND doctor_kwamok < '80' ";

            // Sorting by code and then doctor_ymd descending puts each code's rows together,
            // latest first, which the first-wins rule below depends on.
            strSQL += " ORDER BY doctor_code ASC, doctor_ymd DESC ";

            dt = My_SELECT(myCon, strSQL, modCommon.WSREC.DBDir);

            // With no matching doctor, the control's binding and selection are left as they were.
            if (dt.Rows.Count > 0)
            {
                if (AllInsert == true)
                {
                    DataRow row = dt.NewRow();

                    row["doctor_code"] = "00";
                    row["doctor_myung"] = "전  체";
                    // Rows.Add appends the all row after the query rows, unlike ComboSaupSet3,
                    // which inserts it at the front.
                    dt.Rows.Add(row);
                }

                // A doctor_code that comes back in more than one row (overlapping registrations)
                // keeps its first row, the latest by the ORDER BY. The "00" key of the all row must
                // not clash with a real code.
                var dictionary = new Dictionary<string, string>();

                foreach (DataRow row in dt.Rows)
                    if (!dictionary.ContainsKey(Conversions.ToString(row["doctor_code"])))
                        dictionary.Add(Conversions.ToString(row["doctor_code"]), Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(row["doctor_code"], " "), row["doctor_myung"])));

                RuntimeHelpers.GetObjectValue(cmbObj);
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(cmbObj, null, "DataSource", new object[] {
                    new BindingSource(dictionary, null)
                }, null, null);

                RuntimeHelpers.GetObjectValue(cmbObj);
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(cmbObj, null, "DisplayMember", new object[] {
                     "Value"
                }, null, null);

                RuntimeHelpers.GetObjectValue(cmbObj);
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(cmbObj, null, "ValueMember", new object[] {
                    "Key"
                }, null, null);

                RuntimeHelpers.GetObjectValue(cmbObj);
                // Index 0 is the first entry the BindingSource lists, which is the first doctor by
                // code rather than the all entry appended at the end.
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(cmbObj, null, "SelectedIndex", new object[] {
                    0
                }, null, null);
            }
            dt = null;

        }

        /// <summary>
        /// Refills the control's Items with "code name" strings for the doctors registered on Ymd
        /// and keeps whatever text the user had typed or chosen. Unlike jinchalComboSet1, it adds
        /// strings directly instead of binding a data source. With AllInsert, the "00" entry is
        /// placed first.
        /// </summary>
        public static void jinchalComboSet(string Ymd, object cmbObj, bool AllInsert = false, bool Hanbang = false)
        {
            DataTable dt;

            string TumpDoc = "";
            string strCode;
            string strMyung;
            string Exist;
            string strSQL;

            object ControlObj = RuntimeHelpers.GetObjectValue(cmbObj);
            // The current Text is saved before the items are cleared, so it can be put back once
            // the list is rebuilt.
            Exist = Conversions.ToString(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(ControlObj), null, "Text", new object[0], null, null, null));

            Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(ControlObj), null, "items", new object[0], null, null, null)), null, "Clear", new object[0], null, null, null, true);

            if (AllInsert == true)
            {
                RuntimeHelpers.GetObjectValue(ControlObj);
                // The all entry goes in before any doctor, so it always sits at the top of the
                // list.
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(ControlObj), null, "Items", new object[0], null, null, null)), null, "Add", new object[] {
                    "00 전  체"
                }, null, null, null, true);
            }

            ControlObj = null;

            string safeYmd = MySqlHelper.EscapeString(Ymd ?? "");

            strSQL = " SELECT doctor_code, doctor_myung, doctor_jungji FROM doctor ";

            // Same date window as jinchalComboSet1: an open-ended registration counts from
            // doctor_ymd, a closed one counts only between doctor_ymd and doctor_jungji inclusive,
            // with string comparison.
            strSQL += " WHERE (( doctor_jungji = '' AND doctor_ymd <= '" + safeYmd + "' ) ";
            strSQL += " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + safeYmd + "' AND doctor_jungji >= '" + safeYmd + "' )) ";

            if(Hanbang == true)
                strSQL += " AND doctor_kwamok >= '80' ";
            else
                strSQL += " AND doctor_kwamok < '80' ";

            // Same-code rows must be adjacent for the duplicate skip below, because it only looks
            // at the previous code added.
            strSQL += " ORDER BY doctor_code ASC, doctor_ymd DESC ";

            dt = My_SELECT(myCon, strSQL, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    strCode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(row["doctor_code"], "")));
                    // TumpDoc holds the last code that was added. For rows 01 (newer), 01 (older),
                    // 02, the list gets the newer 01 and then 02. Codes are trimmed first, so "01
                    // " and "01" count as the same code.
                    if (Operators.CompareString(Strings.Trim(TumpDoc), Strings.Trim(strCode), false) != 0)
                    {
                        strMyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(row["doctor_myung"], "")));

                        RuntimeHelpers.GetObjectValue(cmbObj);
                        Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(cmbObj), null, "Items", new object[0], null, null, null)), null, "add", new object[] {
                            strCode + " " + strMyung
                        }, null, null, null, true);
                        TumpDoc = Strings.Trim(strCode);
                    }
                }
            }
            dt = null;

            // The saved text is restored only if it is not blank after trimming, and the untrimmed
            // value is set back. If it matches no new item, the control's own rules decide what
            // happens.
            if (Operators.CompareString(Strings.Trim(Exist), "", false) != 0)
            {
                RuntimeHelpers.GetObjectValue(cmbObj);
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(cmbObj, null, "Text", new object[] {
                    Exist
                }, null, null);
            }
        }

        /// <summary>
        /// Binds the bsbase rows with bsb_index '1' straight into DataSource, with no check for an
        /// empty result and no display or value member set here.
        /// </summary>
        public static void ComboBsSet(object cmbObj)
        {
            string strSQL = "";

            strSQL += "\n" + "SELECT bsb_station, bsb_stationname";
            strSQL += "\n" + "FROM bsbase";
            strSQL += "\n" + "WHERE bsb_index =  '1'";

            DataTable DtUse = My_SELECT(myCon, strSQL, modCommon.WSREC.DBDir);

            RuntimeHelpers.GetObjectValue(cmbObj);
            Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(cmbObj, null, "DataSource", new object[] {
                    DtUse
                }, null, null);

            DtUse = null;
        }

        /// <summary>
        /// Returns the trimmed su_value of the setup row whose su_kwamok equals Saup and whose
        /// su_no equals SuNo, or "" when no row matches. If more rows match, the first one returned
        /// is used.
        /// </summary>
        public static string ServerSetupRead(string Saup, string SuNo)
        {
            string TumpSeryul;

            string SQL = " SELECT su_no, su_value FROM setup ";

            // Both arguments are escaped for MySQL, and null turns into an empty string before the
            // query is built.
            SQL = SQL + " WHERE su_kwamok = '" + MySqlHelper.EscapeString(Saup ?? "") + "' ";
            SQL = SQL + " AND su_no = '" + MySqlHelper.EscapeString(SuNo ?? "") + "' ";

            DataTable DtUse = My_SELECT(myCon, SQL, modCommon.WSREC.DBDir);

            if ((DtUse.Rows.Count == 0))
            {
                TumpSeryul = "";
            }
            else
            {
                // Concatenating with "" turns the column value into a string before trimming, so a
                // null su_value yields "" rather than throwing.
                TumpSeryul = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(DtUse.Rows[0]["su_value"], "")));
            }
            DtUse = null;

            return TumpSeryul;
        }

        /// <summary>
        /// Returns the label for Code within the category named by Gubun, or "" for an unknown
        /// category or an unmatched code, except in the cases noted below. spaceYN picks the padded
        /// variants where they exist. CodeNum puts the code in front of the label, optionally
        /// formatted with CodeFormat.
        /// </summary>
        public static string CodeMyungSeek(string Gubun, string Code, bool CodeNum = false, string CodeFormat = "", bool spaceYN = false)
        {
            string TumpChar = "";


            // Gubun must match a case label exactly. Any other value skips the switch and leaves
            // TumpChar empty.
            switch (Gubun)
            {
                case "관계":
                    if (spaceYN == false)
                    {
                        if ((myVal(Strings.Trim(Code)) == 1.0))
                        {
                            TumpChar = "본인";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 2.0))
                        {
                            TumpChar = "배우자";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 3.0))
                        {
                            TumpChar = "자녀";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 4.0))
                        {
                            TumpChar = "부모";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 5.0))
                        {
                            TumpChar = "기타";
                        }
                        else
                        {

                        }
                    }
                    else
                    {
                        // With spaceYN set, labels are padded with inner spaces, apparently for
                        // fixed-width display. The label for code 2 is the same in both variants.
                        if ((myVal(Strings.Trim(Code)) == 1.0))
                        {
                            TumpChar = "본   인";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 2.0))
                        {
                            TumpChar = "배우자";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 3.0))
                        {
                            TumpChar = "자   녀";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 4.0))
                        {
                            TumpChar = "부   모";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 5.0))
                        {
                            TumpChar = "기   타";
                        }
                        else
                        {

                        }
                    }
                    break;
                case "유형":
                    if (spaceYN == false)
                    {
                        // Codes 1 and 4 share one label in this category.
                        if ((myVal(Strings.Trim(Code)) == 1.0) || (myVal(Strings.Trim(Code)) == 4.0))
                        {
                            TumpChar = "보험";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 5.0))
                        {
                            TumpChar = "의급";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 6.0))
                        {
                            TumpChar = "일반";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 7.0))
                        {
                            TumpChar = "자보";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 8.0))
                        {
                            TumpChar = "산재";


                        }
                        else if ((myVal(Strings.Trim(Code)) == 9.0))
                        {
                            // Code 9 has the same label whether or not spaceYN is set.
                            TumpChar = "보험100%";
                        }
                    }
                    else
                    {
                        if ((myVal(Strings.Trim(Code)) == 1.0) || (myVal(Strings.Trim(Code)) == 4.0))
                        {
                            TumpChar = "보   험";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 5.0))
                        {
                            TumpChar = "의   급";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 6.0))
                        {
                            TumpChar = "일   반";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 7.0))
                        {
                            TumpChar = "자   보";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 8.0))
                        {
                            TumpChar = "산   재";


                        }
                        else if ((myVal(Strings.Trim(Code)) == 9.0))
                        {
                            TumpChar = "보험100%";
                        }
                    }
                    break;
                case "종별":
                    if (spaceYN == false)
                    {
                        if ((myVal(Strings.Trim(Code)) == 1.0))
                        {
                            TumpChar = "1종";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 2.0))
                        {
                            TumpChar = "2종";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 4.0))
                        {
                            TumpChar = "행려";

                        }
                        else if ((myVal(Strings.Trim(Code)) == 7.0))
                        {
                            TumpChar = "2종장애";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 9.0))
                        {
                            TumpChar = "외국인/노숙자";
                        }
                        else
                        {

                        }
                    }
                    else
                    {
                        if ((myVal(Strings.Trim(Code)) == 1.0))
                        {
                            TumpChar = "1  종";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 2.0))
                        {
                            TumpChar = "2  종";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 4.0))
                        {
                            TumpChar = "행 려";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 7.0))
                        {
                            TumpChar = "2종장애";
                        }
                        else if ((myVal(Strings.Trim(Code)) == 9.0))
                        {
                            TumpChar = "외국인/노숙자";
                        }
                        else
                        {

                        }
                    }
                    break;
                case "협진":
                    // Of all the categories, this is the only one with a non-empty fallback: code
                    // 0 gives "" and any other unmatched code gives the general label set in the
                    // else branch.
                    if ((myVal(Strings.Trim(Code)) == 0.0))
                    {
                        TumpChar = "";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "타유형협진";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "정신과협진";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 3.0))
                    {
                        TumpChar = "타상병협진";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 4.0))
                    {
                        TumpChar = "양한방협진";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 5.0))
                    {
                        TumpChar = "보훈일반질환";
                    }
                    else
                    {
                        TumpChar = "일반협진";
                    }
                    break;
                case "퇴원구분":
                    if ((myVal(Strings.Trim(Code)) == 0.0))
                    {
                        TumpChar = "계속";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "분리";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "퇴원";
                    }
                    else
                    {

                    }
                    break;

                case "공상":
                    string gongsangGubun;
                    gongsangGubun = Strings.Trim(Code);

                    // This category compares the trimmed text as a string instead of converting it
                    // to a number, so letter codes work. The match is case-sensitive, so "c" does
                    // not match "C", and " 01" trimmed to "01" does not match "1".
                    switch (gongsangGubun)
                    {
                        case "1":
                            TumpChar = "공 상 진 료";
                            break;
                        case "4":
                            TumpChar = "보훈(수급권자)";
                            break;
                        case "7":
                            TumpChar = "보훈(무자격자)";
                            break;
                        case "8":
                            TumpChar = "6.25,예비역";
                            break;
                        case "9":
                            TumpChar = "군인공무원";
                            break;  
                        case "C":
                            TumpChar = "차상위본인부담경감대상자";
                            break;
                        case "E":
                            TumpChar = "차상위2종(만성질환,18세미만)";
                            break;
                        case "F":
                            TumpChar = "차상위2종장애인(만성질환,18세미만)";
                            break;
                        case "H":
                            TumpChar = "희귀난치성질환 지원대상자";
                            break;
                        case "G":
                            TumpChar = "긴급복지의료 지원대상자";
                            break;
                        default:
                            break;
                    }
                    break;


                // These codes are two-digit values (10, 11, 20, 21, 30) rather than single digits.
                case "보훈":
                    if ((myVal(Strings.Trim(Code)) == 10.0))
                    {
                        TumpChar = "보훈수급권자";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 11.0))
                    {
                        TumpChar = "일반질환(보훈수급권자)";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 20.0))
                    {
                        TumpChar = "보훈무자격자";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 21.0))
                    {
                        TumpChar = "일반질환(보훈무자격자)";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 30.0))
                    {
                        TumpChar = "보훈감면환자";
                    }
                    else
                    {

                    }
                    break;
                case "보훈감면":
                    if ((myVal(Strings.Trim(Code)) == 5.0))
                    {
                        TumpChar = "보훈일반질환";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 6.0))
                    {
                        TumpChar = "보훈감면X";
                    }
                    else
                    {

                    }
                    break;
                case "수납구분":
                    if ((myVal(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "외래";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "퇴원";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 3.0))
                    {
                        TumpChar = "중간";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 4.0))
                    {
                        TumpChar = "보증금";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 5.0))
                    {
                        TumpChar = "환불";
                    }
                    else if ((myVal(Strings.Trim(Code)) == 6.0))
                    {
                        TumpChar = "미수";
                    }
                    else
                    {

                    }
                    break;
                case "마감구분":
                    // From here on, Conversion.Val is used instead of myVal. Val reads the leading
                    // number and gives 0 for blank text, so "2x" counts as 2.
                    if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "심야2";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "정상";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 3.0))
                    {
                        TumpChar = "심야1";
                    }
                    else
                    {

                    }
                    break;
                case "점검구분":
                    // Because Val("") is 0, a blank code falls into this 0 branch and gets the
                    // first label.
                    if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code))== 0.0))
                    {
                        TumpChar = "미점검";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "점검오류발생";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "점검자료없음";
                    }
                    else if((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 3.0))
                    {
                        TumpChar = "점검자료있음";
                    }
                    else
                    {

                    }
                    break;
                case "AckGubun":
                    if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "20%특례";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "정율";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 3.0))
                    {
                        TumpChar = "정액";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 4.0))
                    {
                        TumpChar = "노인";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 5.0))
                    {
                        TumpChar = "10%특례";
                    }
                    else
                    {

                    }
                    break;
                case "산재":
                    // This category has no spaced variant and no else branch, so any code other
                    // than 1, 2 and 3 stays "".
                    if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 1.0))
                    {
                        TumpChar = "특진";
                    }

                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 2.0))
                    {
                        TumpChar = "정밀입원";
                    }
                    else if ((Microsoft.VisualBasic.Conversion.Val(Strings.Trim(Code)) == 3.0))
                    {
                        TumpChar = "진폐";
                    }
                    break;

            }
            // The code is prefixed even when no label was found. For example, Code "8" with an
            // unknown Gubun returns "8 " with a trailing space.
            if (CodeNum == true)
            {

                if (Operators.CompareString(CodeFormat, "", false) != 0)
                {
                    // The code goes through Val before formatting, so Code "2" in "마감구분" with
                    // CodeFormat "00" yields "02 정상". Non-numeric text such as "C" becomes 0 here.
                    TumpChar = Strings.Format(Conversion.Val(Code), CodeFormat) + Microsoft.VisualBasic.Strings.Space(1) + TumpChar;
                }
                else
                {
                    // With no format, the raw Code is used without trimming, so any surrounding
                    // spaces stay in the result.
                    TumpChar = Code + Microsoft.VisualBasic.Strings.Space(1) + TumpChar;
                }

            }
            return TumpChar;

        }

        /// <summary>
        /// This overload and the three below only fill in defaults: every omitted string argument
        /// becomes "", and the chain ends in the five-argument overload with 0 as the last
        /// argument.
        /// </summary>
        public static string yuhyungCategorySeek(string Yuhyung)
        {
            return yuhyungCategorySeek(Yuhyung, "", "", "");
        }

        public static string yuhyungCategorySeek(string Yuhyung, string Jongbl)
        {
            return yuhyungCategorySeek(Yuhyung, Jongbl, "", "");
        }

        public static string yuhyungCategorySeek(string Yuhyung, string Jongbl, string Gongsang)
        {
            return yuhyungCategorySeek(Yuhyung, Jongbl, Gongsang, "");
        }

        public static string yuhyungCategorySeek(string Yuhyung, string Jongbl, string Gongsang, string saupKiho)
        {
            // The last argument, 0, is passed unchanged to the five-argument overload, so these
            // short forms always call it with that value.
            return yuhyungCategorySeek(Yuhyung, Jongbl, Gongsang, saupKiho, 0);
        }
    }
}

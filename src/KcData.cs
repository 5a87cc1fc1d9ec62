/*
 * Loads, shows and saves the kc records of one chart through a FarPoint sheet. GetList turns each
 * row of a kc SELECT into a KcModel. View writes those models into the sheet, keeps each model in
 * the Tag of its 검사일자 cell and colors numeric cells against baselist ranges. SpreadSave reads the
 * sheet back and compares each row with its Tag model to tell new, edited and hidden rows apart.
 * It then issues DELETE and REPLACE statements for them.
 */
using cspModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;


namespace lanviNix
{
    public class KcData
    {
        /// <summary>
        /// Runs GetList with the same arguments and keeps the first model. With no rows it returns
        /// default(KcModel), whose auto is 0 and whose strings are null.
        /// </summary>
        public static KcModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            return list.Count > 0 ? list[0] : default;
        }

        /// <summary>
        /// whereQuery is appended directly after WHERE 1 = 1, so it must begin with AND, ORDER BY
        /// or similar; with null the whole table is read. Columns left out of fromQuery come back
        /// as empty strings, or auto 0, from the KcModel constructor.
        /// </summary>
        public static List<KcModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<KcModel>();
            string query = $@"
    SELECT {fromQuery} FROM kc
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var dt = My_SELECT(myCon, query, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new KcModel(dr));
                }
            }

            dt.Dispose();

            return list;
        }

        /// <summary>
        /// Newest first: sorted by kc_ymd descending, then by kc_kctime within one date. kc_chart
        /// and kc_yuhyung are not selected, so those fields stay empty in the returned models.
        /// </summary>
        public static List<KcModel> GetDisplayList(string chart)
        {
            const string select = "kc_auto, kc_ymd, kc_kctime, kc_username, kc_1, kc_2, kc_3, kc_4, kc_5, kc_6, kc_7, kc_8, kc_9, kc_10";
            return GetList(select, $@"
            AND kc_chart = '{SqlStr(chart)}' 
            ORDER BY kc_ymd DESC, kc_kctime DESC");
        }
        public class View
        {
            /// <summary>
            /// Sets the caption of each of the ten kc columns from GetHeaderText and hides any
            /// column whose caption is null or empty.
            /// </summary>
            public static void SetColumnHeader(SheetView sv)
            {
                for (var i = 1; i <= 10; i += 1)
                {
                    var colIdx = sv.Columns[$"kc{i}"].Index;

                    var header = GetHeaderText(i);

                    sv.ColumnHeader.Cells[0, colIdx].Value = header;
                    sv.Columns[colIdx].Visible = !string.IsNullOrEmpty(header);
                }
            }

            /// <summary>
            /// Writes kcList into consecutive rows from startRow; an empty list leaves the sheet
            /// unchanged. row starts one above startRow and is raised before each write, so with
            /// startRow 1 the third model lands in row 3.
            /// </summary>
            public static void SetSheetData(SheetView sv, List<KcModel> kcList, int startRow = 1)
            {
                //SpreadSave에서 Row가 0부터 시작하므로.
                int row;
                if (kcList.Count > 0)
                {
                    row = startRow - 1;
                    foreach (var kc in kcList)
                    {
                        row += 1;

                        // Grows the sheet by 100 rows when it runs out, e.g. RowCount 100 and row
                        // 100 make it 200.
                        if (row >= sv.RowCount)
                        {
                            sv.RowCount += 100;
                        }

                        // This Tag model is the stored snapshot SpreadSave compares edits against;
                        // its auto marks the row as already saved.
                        sv.Cells[row, sv.Columns["검사일자"].Index].Tag = kc;
                        // Val reads ymd as a number and the pattern inserts dashes, e.g.
                        // "12345678" becomes 1234-56-78.
                        sv.Cells[row, sv.Columns["검사일자"].Index].Value = Strings.Format((Conversion.Val(kc.ymd)), "0000-00-00");
                        // First two characters, a colon, then the next two, e.g. "0930" becomes
                        // 09:30.
                        sv.Cells[row, sv.Columns["시간"].Index].Value = Strings.Left(kc.kctime, 2) + ":" + Strings.Mid(kc.kctime, 3, 2);
                        for (var i = 1; i < 11; i++)
                        {
                            // The caption set by SetColumnHeader doubles as the baselist item name
                            // for the color lookup.
                            var headerText = sv.ColumnHeader.Columns[$"kc{i}"].Label;
                            var value = (Strings.Trim(Conversions.ToString(CsReflection.GetStructValue<KcModel>(kc, $"kc{i}"))));
                            sv.Cells[row, sv.Columns[$"kc{i}"].Index].Value = CsReflection.GetStructValue<KcModel>(kc, $"kc{i}");
                            if (value != "")
                            {
                                SetDisplayFontColorAsOption(sv, row, sv.Columns[$"kc{i}"].Index, headerText, value);
                            }

                        }

                        sv.Cells[row, sv.Columns["UserName"].Index].Value = kc.username;
                    }
                }
            }
            /// <summary>
            /// Returns the bl_code of the 기초검사 baselist entry whose bl_myung equals columnTag. It
            /// returns 0 when there is no match or the code is blank.
            /// </summary>
            public static int GetKichoDup(string columnTag)
            {
                var dup = 0;
                var query = $@"
SELECT bl_code FROM baselist 
WHERE bl_gubun = '기초검사' 
AND bl_myung = '{SqlStr(columnTag)}' ";
                var dt = My_SELECT(myCon, query, WSREC.DBDir);
                if (dt.Rows.Count > 0
                    && Strings.Trim(dt.Rows[0]["bl_code"] + "") != "")
                {
                    dup = (int)Math.Round(Conversion.Val(dt.Rows[0]["bl_code"]));
                }

                dt.Dispose();
                return dup;
            }

            /// <summary>
            /// Colors a cell only when its 기초검사 item exists and that item's bl_etc3 is "1". bl_etc1
            /// is the upper limit and bl_etc2 the lower one, each 0 when blank. Each call runs one
            /// query through GetKichoDup.
            /// </summary>
            public static void SetDisplayFontColorAsOption(SheetView sv, int row, int col, string columnTag, string value)
            {
                // Values containing a sign, a decimal point or any other non-digit are left
                // uncolored, and so are empty values.
                if (ContainsSpecialCharacters(value) || string.IsNullOrEmpty(value)) //숫자만있는 필드만 검사
                {
                    return;
                }

                var dup = GetKichoDup(columnTag);
                if (clsBaseList.Exists("기초검사", Conversions.ToString(dup)) == true)
                {
                    if (clsBaseList.Seeks("기초검사", Conversions.ToString(dup), "bl_etc3") == "1")
                    {
                        var bl_etc1 = clsBaseList.Seeks("기초검사", Conversions.ToString(dup), "bl_etc1");
                        var bl_etc2 = clsBaseList.Seeks("기초검사", Conversions.ToString(dup), "bl_etc2");

                        var up = (int)Math.Round(bl_etc1 != "" ? Conversion.Val(bl_etc1) : 0);
                        var down = (int)Math.Round(bl_etc2 != "" ? Conversion.Val(bl_etc2) : 0);

                        var num = Conversions.ToInteger(value);

                        // Inside the inclusive range is black, below it blue and above it red.
                        // With down 80 and up 120, "80" is black, "79" blue and "121" red.
                        if (num >= down & Conversions.ToDouble(value) <= up)
                        {
                            sv.Cells[row, col].ForeColor = Color.Black; //정상
                        }
                        else if (num < down)
                        {
                            sv.Cells[row, col].ForeColor = Color.Blue; //저하
                        }
                        else if (num > up)
                        {
                            sv.Cells[row, col].ForeColor = Color.Red; //비대
                        }
                    }
                }
            }
            /// <summary>
            /// index runs from 1 to 10. The baselist item with code index is tested, but the
            /// caption comes from position index - 1. It is read from the 기초검사항목 list, or otherwise
            /// from the WSREC field KichoGum{index - 1}. For index 3 that is element 2 or
            /// KichoGum2.
            /// </summary>
            public static string GetHeaderText(int index)
            {
                //2024.02.06 - 기초검사의 항목도 신체검사처럼 가져오는 방식으로 개선

                string headerString;
                int arrayIndex = index - 1;

                if (clsBaseList.Exists("기초검사", Conversions.ToString(index)))
                {
                    //2024.05.30 - DB에서 항목을 가져오는 방식은 간편하게 수정 가능하나 기존 고객이 사용중인 항목명을 바꾸고자 하여 DB에서 가져오던 방식에서 baselist xml로 가져오는 방식으로 수정
                    headerString = BaseListR.기초검사항목[arrayIndex].Myung;
                }
                else
                {
                    headerString = Strings.Trim(Conversions.ToString(CsReflection.GetStructValue<cspVarSetup.clsVarSetup.SuRec>(WSREC, $"KichoGum{arrayIndex}")));
                }

                return headerString;
            }

            /// <summary>
            /// An empty string has nothing to match and returns false, which is why the caller also
            /// tests for empty.
            /// </summary>
            public static bool ContainsSpecialCharacters(string value) //숫자만있는 필드만 검사
            {
                var regex = new Regex(@"[^0-9]"); // 숫자 이외의 문자가 포함된 경우
                return regex.IsMatch(value);
            }
        }

        public class SpreadSave
        {
            private readonly SheetView sv;
            public SpreadSave(SheetView sv)
            {
                this.sv = sv;
            }
            /// <summary>
            /// Runs the deletes first and the writes second. Hidden saved rows are removed by
            /// kc_auto. Each visible row with a date and at least one value is then written with
            /// REPLACE. Returns true whenever it returns normally.
            /// </summary>
            public bool Save(string chart, string yuhyung, string userID)
            {
                var newList = GetKcListFromSpread(GetKcListSetting.notHide); //삭제 행 제외
                var deleteList = GetKcListFromSpread(GetKcListSetting.hide); //숨겨진 행만(삭제 행 조회)
                if (deleteList.Count > 0)
                {
                    foreach (var kc in deleteList)
                    {
                        My_EXECUTE(myCon, $"DELETE FROM kc WHERE kc_chart = '{SqlStr(chart)}' AND kc_auto = {kc.auto} ", WSREC.DBDir); //삭제가 필요한 항목은 삭제
                    }
                }
                if (newList.Count > 0)
                {
                    foreach (var kc in newList)
                    {
                        // Removes every stored row of this chart with the same date and time,
                        // including this row's own earlier copy. Rows with a blank date or time
                        // skip this step.
                        KcDelete(chart, kc.ymd, kc.kctime); //중복되는 데이터 방지 : 검사일,시간만으로 식별
                        var query = $@"
REPLACE kc SET 
  kc_auto = {kc.auto}
, kc_chart = '{SqlStr(chart)}'
, kc_yuhyung = '{SqlStr(yuhyung)}'
, kc_ymd = '{SqlStr(kc.ymd)}'
, kc_kctime = '{SqlStr(kc.kctime)}' ";
                        for (var i = 1; i <= 10; i++)
                        {
                            query += $"\r\n, kc_{i} = '{SqlStr(Conversions.ToString(CsReflection.GetStructValue<KcModel>(kc, $"kc{i}")))}'";
                        }

                        // Rows that already carry a username keep it; rows without one, such as
                        // new rows with no Tag, take userID.
                        query += $"\r\n, kc_username = '{SqlStr(string.IsNullOrEmpty(kc.username) ? userID : kc.username)}' ";

                        My_EXECUTE(myCon, query, WSREC.DBDir);
                    }
                }

                return true;
            }

            private void KcDelete(string chart, string ymd, string time)
            {
                if (string.IsNullOrEmpty(ymd) || string.IsNullOrEmpty(time))
                {
                    return;
                }

                var query = $@"
DELETE FROM kc 
WHERE kc_chart = '{SqlStr(chart)}' 
AND kc_ymd = '{SqlStr(ymd)}' 
AND kc_kctime = '{SqlStr(time)}' ";
                My_EXECUTE(myCon, query, WSREC.DBDir);
            }

            /// <summary>
            /// Compares the sheet with the Tag snapshots only, not with the database. It is true
            /// for a visible unsaved row that has a date and a value. It is also true for any saved
            /// row that was hidden or whose cells differ from its Tag.
            /// </summary>
            public bool DataChange
            {
                get
                {
                    var newList = GetKcListFromSpread(GetKcListSetting.@new); //신규만
                    var changedList = GetKcListFromSpread(GetKcListSetting.oldChanged); //변경된 행만
                    return (newList.Count > 0) || (changedList.Count > 0);
                }
            }

            /// <summary>
            /// Reloads every saved row by kc_auto and compares each with its Tag snapshot, not with
            /// the edited cells. This shows whether the stored data moved since loading. It returns
            /// false for an empty chart or when the sheet holds no saved row with a date and a
            /// value.
            /// </summary>
            public bool DataChanged(string chart)
            {
                if (string.IsNullOrEmpty(chart))
                {
                    return false;
                }
                var dbList = GetKcListFromSpread(GetKcListSetting.old);
                var list = KcData.GetList("1", $"AND kc_chart = '{SqlStr(chart)}'");
                if (dbList.Count > 0)
                {
                    var aucos = dbList.Select(x => x.auto.ToString()).ToArray();
                    list = KcData.GetList("*", $"AND kc_auto IN ({Strings.Join(aucos, ",")})");
                    // A different count, e.g. three saved rows on the sheet but two found, counts
                    // as a change.
                    if (aucos.Length != list.Count)
                    {
                        return true;
                    }
                    else
                    {
                        foreach (var item in dbList)
                        {
                            var current = item;
                            var dt = list.Find(x => x.auto.Equals(current.auto));
                            if (KcModel.IsEqaul(current, dt) == false)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Starts from a copy of the Tag model, so auto and username carry over, then takes
            /// ymd, kctime and kc1 to kc10 from the cells. Unboxing the struct copies it, so the
            /// Tag keeps its original values. valueExists is only ever set to true, so callers pass
            /// false.
            /// </summary>
            private KcModel GetKcModelFromRow(int row, ref bool valueExists)
            {
                var model = sv.Cells[row, sv.Columns["검사일자"].Index].Tag as KcModel? ?? default;
                // Dashes and colons are stripped, e.g. 1234-56-78 becomes "12345678" and 09:30
                // becomes "0930".
                model.ymd = Strings.Replace(sv.Cells[row, sv.Columns["검사일자"].Index].Text, "-", "");
                model.kctime = Strings.Replace(sv.Cells[row, sv.Columns["시간"].Index].Text, ":", "");

                for (var i = 1; i <= 10; i++)
                {
                    var fieldName = $"kc{i}";
                    var value = Strings.Trim(Conversions.ToString(sv.Cells[row, sv.Columns[fieldName].Index].Value));
                    CsReflection.SetStructValue<KcModel>(ref model, fieldName, value);

                    if (value != "")
                    {
                        valueExists = true;
                    }
                }

                return model;
            }

            /// <summary>
            /// Scans rows 0 through the last row with data. hide and oldChanged consider saved rows
            /// (auto &gt; 0) only. Every other setting first drops rows whose date is blank or
            /// whose ten values are all blank. Each case returns either the Tag snapshot (dbInfo)
            /// or the edited row (newInfo).
            /// </summary>
            private List<KcModel> GetKcListFromSpread(GetKcListSetting setting)
            {
                var kcList = new List<KcModel>();
                var lValue = sv.GetLastNonEmptyRow(NonEmptyItemFlag.Data);
                for (int i = 0; i <= lValue; i++)
                {
                    var valueExists = false;
                    var dbInfo = sv.Cells[i, sv.Columns["검사일자"].Index].Tag as KcModel? ?? default;
                    var newInfo = GetKcModelFromRow(i, ref valueExists);
                    var rowVisible = sv.Rows[i].Visible;
                    switch (setting)
                    {
                        case GetKcListSetting.hide:
                            // Only previously saved rows (auto > 0) can be deleted; hidden unsaved
                            // rows are dropped silently. The stored row (its saved date and time)
                            // is the one to delete, even if its cells were edited before hiding.
                            if (!rowVisible && newInfo.auto > 0)
                            {
                                kcList.Add(dbInfo);
                            }
                            break;
                        // Saved rows count when visible and different from their Tag, or when
                        // hidden at all.
                        case GetKcListSetting.oldChanged:
                            if (newInfo.auto > 0)
                            {
                                if (rowVisible)
                                {
                                    if (!KcModel.IsEqaul(newInfo, dbInfo))
                                    {
                                        kcList.Add(newInfo);
                                    }
                                }
                                else
                                {
                                    kcList.Add(newInfo);
                                }
                            }
                            break;
                        default:
                            if (!string.IsNullOrEmpty(newInfo.ymd))
                            {
                                if (!valueExists)
                                {
                                    continue;
                                }
                                switch (setting)
                                {
                                    case GetKcListSetting.notHide:
                                        if (rowVisible)
                                        {
                                            kcList.Add(newInfo);
                                        }

                                        break;
                                    // Tag snapshots of saved rows, visible or hidden; DataChanged
                                    // uses their auto values.
                                    case GetKcListSetting.old:
                                        if (newInfo.auto > 0)
                                        {
                                            kcList.Add(dbInfo);
                                        }

                                        break;
                                    // dbInfo for a row without a Tag is default(KcModel);
                                    // DataChange uses only the count.
                                    case GetKcListSetting.@new:
                                        if (rowVisible && newInfo.auto == 0)
                                        {
                                            kcList.Add(dbInfo);
                                        }

                                        break;
                                    default:
                                        if (rowVisible || newInfo.auto != 0)
                                        {
                                            kcList.Add(newInfo);
                                        }

                                        break;
                                }
                            }

                            break;
                    }
                }

                return kcList;
            }
            public enum GetKcListSetting
            {
                all,
                hide,
                notHide,
                old,
                @new,
                oldChanged,
            }
        }
    }
}

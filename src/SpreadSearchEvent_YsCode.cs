/*
 * Drives code entry in one grid column: Enter on a typed code, or on "." plus part of a name,
 * resolves the entry into a DataStruct. The result goes out through SpreadKeyEnter or
 * SpreadComboCloseUp, which Event_SpreadCodeSearch forwards. The Spread override wires CellClick,
 * ComboCloseUp and DialogKey. DialogKeyEvent is the main entry and calls McCheck, the inherited
 * YsCheck or YsCodeNameSeek. A name search with several hits turns the cell into a combo and opens
 * it; ComboCloseUp then resolves the choice. Ymd filters the SQL built here, and HanBang goes to
 * every YjData, McData and KtData call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GrapeCity.Win.Spread.InputMan.CellType;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using AutoIt;
using Dapper;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class SpreadSearchEvent_YsCode : SpreadSearchEvent
    {
        public delegate void SpreadKeyEnterEventHandler(Event_SpreadCodeSearch.DataStruct e);
        private SpreadKeyEnterEventHandler SpreadKeyEnterEvent;

        public delegate void SpreadComboCloseUpEventHandler(Event_SpreadCodeSearch.DataStruct e);
        private SpreadComboCloseUpEventHandler SpreadComboCloseUpEvent;

        /// <summary>
        /// Created on first use by TextCell and shared by every cell it is applied to.
        /// </summary>
        private FarPoint.Win.Spread.CellType.TextCellType _textCell;

        public event SpreadKeyEnterEventHandler SpreadKeyEnter
        {
            add
            {
                var prevHandler = SpreadKeyEnterEvent;
                SpreadKeyEnterEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SpreadKeyEnterEventHandler)System.Delegate.Combine(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SpreadKeyEnterEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
            remove
            {
                var prevHandler = SpreadKeyEnterEvent;
                SpreadKeyEnterEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SpreadKeyEnterEventHandler)System.Delegate.Remove(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SpreadKeyEnterEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
        }

        public event SpreadComboCloseUpEventHandler SpreadComboCloseUp
        {
            add
            {
                var prevHandler = SpreadComboCloseUpEvent;
                SpreadComboCloseUpEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SpreadComboCloseUpEventHandler)System.Delegate.Combine(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SpreadComboCloseUpEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
            remove
            {
                var prevHandler = SpreadComboCloseUpEvent;
                SpreadComboCloseUpEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SpreadComboCloseUpEventHandler)System.Delegate.Remove(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SpreadComboCloseUpEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
        }

        private FarPoint.Win.Spread.CellType.TextCellType TextCell
        {
            get
            {
                if (_textCell is null)
                    _textCell = new FarPoint.Win.Spread.CellType.TextCellType();
                return _textCell;
            }
        }

        /// <summary>
        /// Active sheet of the current grid; it needs Spread to be set, so it is read only from
        /// grid event handlers.
        /// </summary>
        private FarPoint.Win.Spread.SheetView Sv => Spread.Sheets[ActiveSheetIndex];
        /// <summary>
        /// hanBang is parsed with Conversions.ToBoolean, so it must be "True", "False" or numeric
        /// text; anything else throws InvalidCastException.
        /// </summary>
        public SpreadSearchEvent_YsCode(FarPoint.Win.Spread.FpSpread spread, int activeSheetIndex, int column, string ymd, string hanBang, string yuhyung = null)
        {
            Spread = spread;
            ActiveSheetIndex = activeSheetIndex;
            Column = column;
            Ymd = ymd;
            Yuhyung = yuhyung;
            HanBang = Conversions.ToBoolean(hanBang);
            return;
        }

        /// <summary>
        /// Setting Spread to null through the override unhooks all three grid handlers, while
        /// subscribers to this helper's own events stay attached.
        /// </summary>
        public override void Clear()
        {
            Spread = null;
            ActiveSheetIndex = 0;
            Column = 0;
            Ymd = null;
            Yuhyung = null;
            HanBang = false;
            return;
        }

        /// <summary>
        /// Moves all three handlers together from the previous grid to the new one; new delegate
        /// instances still detach the old ones because removal compares target and method.
        /// </summary>
        protected override FpSpread Spread
        {
            get => base.Spread;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var event_CellClick = new FarPoint.Win.Spread.CellClickEventHandler(Spread_CellClick);
                var event_ComboCloseUp = new FarPoint.Win.Spread.EditorNotifyEventHandler(ComboCloseUp);
                var event_DialogKey = new FarPoint.Win.Spread.DialogKeyEventHandler(DialogKeyEvent);

                var arg0 = base.Spread;
                if (arg0 is not null)
                {
                    arg0.CellClick -= event_CellClick;
                    arg0.ComboCloseUp -= event_ComboCloseUp;
                    arg0.DialogKey -= event_DialogKey;
                }

                base.Spread = value;

                var arg1 = base.Spread;
                if (arg1 is not null)
                {
                    arg1.CellClick += event_CellClick;
                    arg1.ComboCloseUp += event_ComboCloseUp;
                    arg1.DialogKey += event_DialogKey;
                }
            }
        }

        /// <summary>
        /// Null becomes an empty string, and MySqlHelper.EscapeString escapes quote and backslash
        /// characters, so the value can sit inside the single-quoted literals of the filters below.
        /// </summary>
        private static string SqlText(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        private void Spread_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Clicking the column sets the grid's ImeMode to Alpha and calls modCommon.HanOff;
            // DialogKeyEvent switches to Hangul only when a name search starts.
            if (e.ColumnHeader == false & e.Column == Column)
            {
                Spread.ImeMode = System.Windows.Forms.ImeMode.Alpha;
                modCommon.HanOff(Spread);
            }
        }

        private void ComboCloseUp(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            if (e.Column == Column)
            {
                // Resetting the cell to the shared text type means a combo placed by
                // YsCodeNameSeek lasts only until its list closes.
                Sv.Cells[e.Row, e.Column].CellType = TextCell;
                string sYSeop = Strings.Trim(Conversions.ToString(Sv.Cells[e.Row, e.Column].Value));
                var stData = YsCheck(sYSeop);

                if (Operators.CompareString(stData.Code, "", false) != 0)
                {
                    if (SpreadComboCloseUpEvent is not null)
                        SpreadComboCloseUpEvent(stData);
                }
            }
        }

        private void YsCodeNameSeek(string seekCode, int Row, ref string InCode)
        {
            // Ymd is compared as text with ys_jungji, so a row passes when ys_jungji sorts after
            // Ymd or is empty. Codes starting with ZZZ, and rows whose ys_hcode is 03 or 04 with
            // ys_mcode 90, are dropped. For an entry of ".abc" the caller passes "abc", giving
            // LIKE '%abc%'.
            List<YjModel> sb = YjData.GetList("ys_code, jk_kormyung", $@"AND ( ys_jungji > '{SqlText(Ymd)}' OR ys_jungji = '' )
                                      AND LEFT(ys_code, 3) <> 'ZZZ'
                                      AND NOT ((ys_hcode = '03' OR ys_hcode = '04') AND ys_mcode = '90')
                                      AND jk_kormyung LIKE '%{SqlText(seekCode)}%' 
                                      ORDER BY jk_kormyung", HanBang);

            if (sb.Count == 0) return;
            // A single hit is resolved at once and raised through SpreadComboCloseUp, the event a
            // combo choice also raises, without showing a list.
            if (sb.Count == 1)
            {
                var stData = YsCheck(sb[0].code);
                if (stData.Code != "")
                {
                    if (SpreadComboCloseUpEvent != null)
                        SpreadComboCloseUpEvent(stData);
                }
            }
            else
            {
                // Several hits become a combo with a code column and a name column, one row per
                // hit, in name order.
                var tController = new clsSpread.GcComboCellController(670, 300, 0, 0);
                tController.ColumnAdd("약수가코드", 70);
                tController.ColumnAdd("약수가명칭", 600);

                foreach (YjModel model in sb)
                {
                    tController.ItemsAdd(new object[] { model.code, model.kormyung }, default(Color), default(Color));
                }

                Sv.Cells[Row, Column].CellType = tController.gcComboCellType;
                // Sends Alt+Down through AutoIt to the focused window to open the new combo's
                // list; the choice then arrives in ComboCloseUp.
                AutoItX.Send("!{Down}");
            }
        }

        private void DialogKeyEvent(object sender, FarPoint.Win.Spread.DialogKeyEventArgs e)
        {
            var Sheet = Sv;
            // DialogKey is raised for the whole grid, so keys are handled only while the active
            // cell is in Column.
            if (Sheet.ActiveColumnIndex == Column)
            {
                int Row = Sheet.ActiveRowIndex;
                string sCode = Strings.Trim(Conversions.ToString(Sheet.Cells[Row, Column].Value));
                // A period or decimal key in an empty cell starts a name search, so the input
                // method switches to Hangul.
                if ((e.KeyCode == Keys.OemPeriod | e.KeyCode == Keys.Decimal) && Operators.CompareString(sCode, "", false) == 0)
                {
                    Spread.ImeMode = System.Windows.Forms.ImeMode.Hangul;
                    modCommon.HanOn(Spread);
                }

                if (e.KeyCode == Keys.Return)
                {
                    // Text starting with "." searches by the rest of the text, so ".abc" searches
                    // for "abc".
                    if (Operators.CompareString(Strings.Left(sCode, 1), ".", false) == 0)
                    {
                        YsCodeNameSeek(Strings.Mid(sCode, 2), Row, ref sCode);
                    }

                    else
                    {
                        // Other text is passed through modCommon.NumFormat and tried with McCheck
                        // first, which raises SpreadKeyEnter itself on a match. Only if McCheck
                        // returns false is YsCheck tried, and an unknown code empties the cell.
                        sCode = modCommon.NumFormat(sCode);
                        if (McCheck(sCode) == false)
                        {
                            var stData = YsCheck(sCode);
                            if (Operators.CompareString(stData.Code, "", false) == 0)
                            {
                                Sheet.Cells[Row, Column].Value = null;
                            }
                            else
                            {
                                if (SpreadKeyEnterEvent != null)
                                    SpreadKeyEnterEvent(stData);
                            }
                        }
                    }
                }

                Sheet = null;
            }
        }

        /// <summary>
        /// Returns true only for a row with this mc_code, mc_hmcode other than 97 and mc_jungji
        /// empty or after Ymd. If the first two mc_hmcode characters are not 99, a matching KtData
        /// entry must also exist. A blank code or no row returns false; a missing KtData entry also
        /// shows a message.
        /// </summary>
        private bool McCheck(string mcCode)
        {
            bool result;

            if (Operators.CompareString(Strings.Trim(mcCode), "", false) == 0)
            {
                result = false;
            }
            else
            {
                var data = McData.GetModel("mc_hmcode, mc_myung", $@"AND mc_code = '{SqlText(mcCode)}' 
                          AND mc_hmcode <> '97' 
                          AND ( mc_jungji = '' OR mc_jungji > '{SqlText(Ymd)}') ", HanBang);

                if (!data.hasData)
                {
                    result = false;
                }
                else
                {
                    string sName = data.myung;
                    string sHmCode = Strings.Left(data.hmcode, 2);
                    if (Operators.CompareString(Strings.Trim(sHmCode), "99", false) != 0)
                    {
                        // The key is 19 followed by the first two mc_hmcode characters, untrimmed:
                        // mc_hmcode "0512" gives kt_code '1905'.
                        string kitaSql = $"AND kt_code = '19{sHmCode}'";
                        if (!KtData.GetModel("kt_kita", kitaSql, HanBang).hasData)
                        {
                            modCommon.Msg(" 지원실 코드가 등록되지 않았습니다.!!", MessageBoxButtons.OK, 1, "");
                            result = false;
                            return result;
                        }
                    }

                    // Only these four fields are filled, and sprRow is the sheet's active row
                    // rather than a row passed in.
                    var stData = new Event_SpreadCodeSearch.DataStruct();
                    stData.sprRow = Sv.ActiveRowIndex;
                    stData.DataGubun = "묶음";
                    stData.Code = mcCode;
                    stData.Myung = sName;

                    if (SpreadKeyEnterEvent != null)
                        SpreadKeyEnterEvent(stData);
                    result = true;
                }
            }

            return result;
        }
    }
}

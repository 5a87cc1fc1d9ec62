/*
 * Searches one column of a FarPoint spread sheet for typed text from a small borderless popup, and
 * moves the spread's selection to the match. The caller sets Spread, SheetIdx and Column first.
 * Enter or the search button runs SpreadSeek, which on a hit selects and scrolls to the row,
 * raises CellSelected and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
	public partial class FrmSpreadSearch : Form
	{
		public FrmSpreadSearch()
		{
			Deactivate += new System.EventHandler(FrmSpreadSearch_Deactivate);
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(FrmSpreadSearch_FormClosed);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(FrmSpreadSearch_KeyDown);
			Paint += new System.Windows.Forms.PaintEventHandler(Form1_Paint);
			// Searches default to the row-by-row find mode; only onSelect makes SpreadSeek hide
			// the rows that don't match.
			sInfo = SelectInfo.onFocus;
			InitializeComponent();
		}

		private void FrmSpreadSearch_Deactivate(object sender, EventArgs e)
		{
			Close();
		}

		private void FrmSpreadSearch_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void FrmSpreadSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// KeyPreview is set in the designer, so Escape reaches this handler even while the
				// text box has focus; after closing, focus goes back to the spread.
				Close();
				Spread.Focus();
			}
		}

		private void Form1_Paint(object sender, PaintEventArgs e)
		{
			// With no window border, this draws a 2-pixel outline inset by one pixel so it stays
			// inside the client area.
			e.Graphics.DrawRectangle(new Pen(Brushes.DeepSkyBlue, 2), 1, 1, this.Width - 2, this.Height - 2);
		}

		private void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// Both entry points pass notSort true, so in onFocus mode the search wraps from
				// the active row instead of sorting the sheet.
				SpreadSeek(txtSearch.Text, true, false);
			}
		}

		private void ButtonX1_Click(object sender, EventArgs e)
		{
			SpreadSeek(txtSearch.Text, true, false);
		}

		#region " SelectedCell "

		private SelectedCellHandler CellSelectedEvent;

		public delegate void SelectedCellHandler(SelectedCellEventArgs e);

		public enum SelectInfo : int
		{
			onFocus = 0,
			onSelect = 1
		}
		internal FarPoint.Win.Spread.FpSpread Spread;
		internal int SheetIdx;
		internal int Column;
		internal SelectInfo sInfo = new SelectInfo();

		public event SelectedCellHandler CellSelected
		{
			add
			{
				var CellSelectedEvent_combiner = (SelectedCellHandler)System.Delegate.Combine(CellSelectedEvent, value);
				CellSelectedEvent = (SelectedCellHandler)CellSelectedEvent_combiner;
			}
			remove
			{
				var CellSelectedEvent_remover = (SelectedCellHandler)System.Delegate.Remove(CellSelectedEvent, value);
				CellSelectedEvent = (SelectedCellHandler)CellSelectedEvent_remover;
			}
		}

		#endregion

		private void SpreadSeek(string seekCode, bool notSort = false, bool notFocus = false)
		{
			Func<string, bool> isLike = (string value) =>
			{
				try
				{
					// Upper-casing both sides makes the binary Like compare ignore letter case,
					// and the asterisks let seekCode match anywhere in the value. Like wildcards
					// the user types stay active, and a pattern the operator rejects counts as no
					// match.
					if (LikeOperator.LikeString(Strings.UCase(value), "*" + Strings.UCase(seekCode) + "*", CompareMethod.Binary))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				catch (Exception)
				{
					return false;
				}
			};

			int i;
			var isFound = false;

			FarPoint.Win.Spread.SheetView activeSheet = Spread.Sheets[SheetIdx];

			if (sInfo == SelectInfo.onSelect)
			{
				if (activeSheet.RowCount > 0)
				{
					// 전체행  표시
					activeSheet.Rows[0, activeSheet.RowCount - 1].Visible = true;

					// Rows that don't match are hidden; the selection lands on the first row shown.
					for (i = 0; i <= activeSheet.RowCount - 1; i++)
					{
						string find_Value = (activeSheet.Cells[i, Column].Value + "").ToString();
						bool isVisible = isLike(find_Value);
						activeSheet.Rows[i].Visible = isVisible;
						if (isVisible == true)
						{
							isFound = true;
						}
					}
				}
				// Leaves i on the first visible row, or on the last row when no earlier row is
				// visible.
				i = 0;
				while (i < activeSheet.RowCount - 1 && !activeSheet.Rows[i].Visible) i++;
			}
			else
			{
				string find_Value;

				// 선택한 셀 Row  밑으로 검색
				if (notSort)
				{
					// Searches from the row after the active one to the last row holding data,
					// then wraps to rows 0 through the active row. With active row 5 the order is
					// 6 to last, then 0 to 5, so repeated searches step through the matches.
					for (i = activeSheet.ActiveRowIndex + 1; i <= activeSheet.GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data); i++)
					{
						find_Value = (activeSheet.Cells[i, Column].Value + "").ToString();
						isFound = isLike(find_Value);
						if (isFound)
						{
							break;
						}
					}

					if (isFound == false)
					{
						for (i = 0; i <= activeSheet.ActiveRowIndex; i++)
						{
							find_Value = (activeSheet.Cells[i, Column].Value + "").ToString();
							isFound = isLike(find_Value);
							if (isFound)
							{
								break;
							}
						}
					}
				}
				else
				{
					// Sorts ascending on the search column, then takes the first row whose value
					// begins with seekCode, compared without case; InStr returning 1 means the
					// match starts at the first character.
					activeSheet.SortRows(Column, true, false);

					var lastrow = activeSheet.GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data);

					for (i = 0; i <= lastrow; i++)
					{
						find_Value = (activeSheet.Cells[i, Column].Value + "").ToString();
						if (Strings.InStr(1, find_Value, seekCode, Microsoft.VisualBasic.CompareMethod.Text) == 1)
						{
							isFound = true;
							break;
						}
					}
				}
			}

			// When nothing matches, the popup stays open and the selection is unchanged.
			if (isFound == true)
			{
				var fpSpread = Spread;
				fpSpread.Sheets[SheetIdx].SetActiveCell(i, Column);
				fpSpread.Sheets[SheetIdx].AddSelection(i, Column, 1, 1);

				SelectedCellHandler CellSelectedEvent = this.CellSelectedEvent;
				if (CellSelectedEvent != null)
				{
					CellSelectedEvent(new SelectedCellEventArgs() { Row = i, Column = Column });
				}
				fpSpread.SetViewportTopRow(0, i);
				Close();
				if (notFocus == false)
				{
					fpSpread.Focus();
				}
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			SelectedCellHandler CellSelectedEvent = this.CellSelectedEvent;
			if (CellSelectedEvent != null)
			{
				// Listeners get row 0 and column 0 here, not a search result.
				CellSelectedEvent(new SelectedCellEventArgs() { Row = 0, Column = 0 });
			}

			Dispose();
		}

		private void FocusTimer_Tick(object sender, EventArgs e)
		{
			Spread.Focus();
			((System.Windows.Forms.Timer)sender).Stop();
			((System.Windows.Forms.Timer)sender).Enabled = false;
			sender = null;
		}
	}
}

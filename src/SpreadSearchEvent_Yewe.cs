/*
 * Lets a right click in one grid column fill the cell from an external search dialog. The Spread
 * override hooks CellClick. The handler late-binds a BrSearch call on an object returned by
 * modCommon.DllReflection, then writes one field of the returned text into the clicked cell. Clear
 * detaches the grid by setting Spread to null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dapper;
using FarPoint.Win.Spread;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static cspVarSetup.clsVarSetup;

namespace lanviNix
{
    public class SpreadSearchEvent_Yewe : SpreadSearchEvent
    {
        public SpreadSearchEvent_Yewe(FarPoint.Win.Spread.FpSpread spread, int activeSheetIndex, int column, bool hanBang)
        {
            Spread = spread;
            ActiveSheetIndex = activeSheetIndex;
            Column = column;
            HanBang = hanBang;
            return;
        }

        /// <summary>
        /// Each assignment moves the CellClick handler from the previous grid to the new one, so a
        /// cleared helper stops reacting.
        /// </summary>
        protected override FpSpread Spread
        {
            get => base.Spread;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var event_CellClick = new FarPoint.Win.Spread.CellClickEventHandler(Spread_CellClick);

                var arg0 = base.Spread;
                if (arg0 is not null)
                {
                    arg0.CellClick -= event_CellClick;
                }

                base.Spread = value;

                var arg1 = base.Spread;
                if (arg1 is not null)
                {
                    arg1.CellClick += event_CellClick;
                }
            }
        }

        private void Spread_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (!e.ColumnHeader && e.Column == Column)
            {
                var Sheet = Spread.Sheets[ActiveSheetIndex];
                if (e.Button == MouseButtons.Right)
                {
                    string sUidYeYak = "";
                    object seekInstance = RuntimeHelpers.GetObjectValue(modCommon.DllReflection("pelnodexSeek.dll", "clsSeek"));
                    var args = new object[] { modCommon.WSREC, modCommon.myCon, HanBang ? "H" : "Y", sUidYeYak, "03" };
                    // Marks which arguments may be copied back. The shared WSREC and myCon, and
                    // the result string at index 3, are read back only if their entry is still
                    // true after the call.
                    var copyBack = new bool[] { true, true, false, true, false };
                    NewLateBinding.LateCall(seekInstance, null, "BrSearch", args, null, null, copyBack, true);
                    if (copyBack[0])
                    {
                        modCommon.WSREC = (SuRec)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(SuRec));
                    }
                    if (copyBack[1])
                    {
                        modCommon.myCon = (MySqlConnection)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(MySqlConnection));
                    }
                    if (copyBack[3])
                    {
                        sUidYeYak = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[3]), typeof(string));
                    }
                    // The result is read as comma-separated fields, and the trimmed second field
                    // goes into the cell: "A1, B2" writes "B2". An empty result splits into one
                    // empty field and text without a comma gives only one field, so in both cases
                    // the cell is left unchanged.
                    string[] readSqlArray = Strings.Split(sUidYeYak, ",");
                    if (Operators.CompareString(Strings.Trim(readSqlArray[0]), "", false) != 0)
                    {
                        if (readSqlArray.Length > 1)
                        {
                            Sheet.Cells[e.Row, Column].Value = Strings.Trim(readSqlArray[1]);
                        }
                    }
                }
            }

        }

        public override void Clear()
        {
            Spread = null;
            ActiveSheetIndex = 0;
            Column = 0;
            HanBang = false;
        }
    }
}

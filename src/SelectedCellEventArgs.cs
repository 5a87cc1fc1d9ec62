/*
 * Event arguments carrying a row and a column index, with no range checks.
 */
using System;
namespace lanviNix;
public class SelectedCellEventArgs : EventArgs
{
    private int _Row;

    private int _Column;

    public int Row
    {
        get
        {
            return _Row;
        }
        set
        {
            _Row = value;
        }
    }

    public int Column
    {
        get
        {
            return _Column;
        }
        set
        {
            _Column = value;
        }
    }
}

/*
 * Holds one row of the programlog table as a plain property bag, with one property per pl_ column.
 * dataReadFromDr fills it from a DataRow read back from that table, and Initialize resets it for
 * reuse. programLoadProcedure.programLogTableInsert writes it out, taking the date from the server
 * rather than from logDate. No property validates or changes what it stores.
 */
using System.Data;

namespace lanviNix;

public class programLogModel
{
    /// <summary>
    /// Backs Auto, which is written unquoted to pl_auto; a new instance starts at 0.0.
    /// </summary>
    private double _Auto;

    /// <summary>
    /// Filled only by dataReadFromDr; the insert path never reads it.
    /// </summary>
    private string _logDate;

    private string _Gubun;

    private string _User;

    private string _Name;

    private string _Computer;

    /// <summary>
    /// Set by the insert overload from a lookup on the computer name, not from caller input.
    /// </summary>
    private string _computerIP;

    private string _Program;

    private string _subProgram;

    private string _Chart;

    private string _Reason;

    private string _Bigo;

    private string _Etc1;

    private string _Etc2;

    private string _Etc3;

    private string _Etc4;

    private string _Etc5;

    public double Auto
    {
        get
        {
            return _Auto;
        }

        set
        {
            _Auto = value;
        }
    }

    public string logDate
    {
        get
        {
            return _logDate;
        }

        set
        {
            _logDate = value;
        }
    }

    public string Gubun
    {
        get
        {
            return _Gubun;
        }

        set
        {
            _Gubun = value;
        }
    }

    public string User
    {
        get
        {
            return _User;
        }

        set
        {
            _User = value;
        }
    }

    public string Name
    {
        get
        {
            return _Name;
        }

        set
        {
            _Name = value;
        }
    }

    public string Computer
    {
        get
        {
            return _Computer;
        }

        set
        {
            _Computer = value;
        }
    }

    public string computerIP
    {
        get
        {
            return _computerIP;
        }

        set
        {
            _computerIP = value;
        }
    }

    public string Program
    {
        get
        {
            return _Program;
        }

        set
        {
            _Program = value;
        }
    }

    public string subProgram
    {
        get
        {
            return _subProgram;
        }

        set
        {
            _subProgram = value;
        }
    }

    public string Chart
    {
        get
        {
            return _Chart;
        }

        set
        {
            _Chart = value;
        }
    }

    public string Reason
    {
        get
        {
            return _Reason;
        }

        set
        {
            _Reason = value;
        }
    }

    public string Bigo
    {
        get
        {
            return _Bigo;
        }

        set
        {
            _Bigo = value;
        }
    }

    public string Etc1
    {
        get
        {
            return _Etc1;
        }

        set
        {
            _Etc1 = value;
        }
    }

    public string Etc2
    {
        get
        {
            return _Etc2;
        }

        set
        {
            _Etc2 = value;
        }
    }

    public string Etc3
    {
        get
        {
            return _Etc3;
        }

        set
        {
            _Etc3 = value;
        }
    }

    public string Etc4
    {
        get
        {
            return _Etc4;
        }

        set
        {
            _Etc4 = value;
        }
    }

    public string Etc5
    {
        get
        {
            return _Etc5;
        }

        set
        {
            _Etc5 = value;
        }
    }

    /// <summary>
    /// Returns every field to a known empty state so an instance can be reused between rows.
    /// Without it, a fresh instance holds null strings, which the insert writes as ''.
    /// </summary>
    public void Initialize()
    {
        Auto = 0.0;
        logDate = "";
        Gubun = "";
        User = "";
        Name = "";
        Computer = "";
        computerIP = "";
        Program = "";
        subProgram = "";
        Chart = "";
        Reason = "";
        Bigo = "";
        Etc1 = "";
        Etc2 = "";
        Etc3 = "";
        Etc4 = "";
        Etc5 = "";
    }

    /// <summary>
    /// Expects every listed pl_ column to exist in the row, since the DataRow indexer throws on an
    /// unknown column name. Columns are read in order and nothing is rolled back if one fails
    /// midway, so properties assigned earlier keep their new values.
    /// </summary>
    public void dataReadFromDr(DataRow dR)
    {
        Auto = Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(dR["pl_auto"]);
        // Concatenating with an empty string turns DBNull into "" and any other value into its
        // string form. Trim then strips surrounding spaces, so " abc " is stored as "abc".
        logDate = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_date"], "")));
        Gubun = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_gubun"], "")));
        User = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_user"], "")));
        // Name comes from pl_username and logDate from pl_date, the two columns whose names differ
        // from their property names.
        Name = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_username"], "")));
        Computer = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_computer"], "")));
        computerIP = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_computerip"], "")));
        Program = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_program"], "")));
        subProgram = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_subprogram"], "")));
        Chart = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_chart"], "")));
        Reason = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_reason"], "")));
        Bigo = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_bigo"], "")));
        // Etc1 through Etc5 map one-to-one to pl_etc1 through pl_etc5, in the same column order
        // the insert uses.
        Etc1 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_etc1"], "")));
        Etc2 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_etc2"], "")));
        Etc3 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_etc3"], "")));
        Etc4 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_etc4"], "")));
        Etc5 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(dR["pl_etc5"], "")));
    }
}

/*
 * Holds one row of a table whose columns carry the mra_ prefix as a struct of trimmed strings and
 * integers. The constructor reads each column through the local function gw, which yields null for
 * columns the row's table lacks. It turns text columns into never-null trimmed strings and numeric
 * ones into integers with Conversions.ToInteger. As a last step it renames a multiline TEXT type
 * to TEXTAREA.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix;

public struct MrAttrModel
{
    public string code;

    public string name;

    public string mrdcode;

    public string mrdname;

    public string lclass;

    public string mclass;

    public string sclass;

    public string essentiality;

    public string deficiency;

    public string fidelity;

    public string saving;

    public string symd;

    public string eymd;

    public string inquire;

    public string sqlscript;

    public string spname;

    public string sp;

    /// <summary>
    /// After construction holds TEXTAREA in place of a text type whose multiline flag is "1"; any
    /// other value keeps its stored casing, trimmed.
    /// </summary>
    public string type;

    public int length;

    public string basetext;

    public string button;

    /// <summary>
    /// Only the exact string "1" counts as set when type is rewritten.
    /// </summary>
    public string multiline;

    public int negdigit;

    public string textinput;

    public int width;

    public int height;

    public string username;

    public string etc1;

    public string etc2;

    public string etc3;

    public string etc4;

    public string etc5;

    /// <summary>
    /// Values are gathered in a local struct and assigned to this at the end; the type rewrite
    /// needs both type and multiline already read, so it comes after every column.
    /// </summary>
    public MrAttrModel(DataRow dRc)
    {
        MrAttrModel mrAttrModel = default(MrAttrModel);
        // Concatenating with "" maps null and DBNull to an empty string, so Trim never receives
        // null and no string field ends up null.
        mrAttrModel.code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_code"), (object)"")));
        mrAttrModel.name = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_name"), (object)"")));
        mrAttrModel.mrdcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_mrdcode"), (object)"")));
        mrAttrModel.mrdname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_mrdname"), (object)"")));
        mrAttrModel.lclass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_lclass"), (object)"")));
        mrAttrModel.mclass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_mclass"), (object)"")));
        mrAttrModel.sclass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_sclass"), (object)"")));
        mrAttrModel.essentiality = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_essentiality"), (object)"")));
        mrAttrModel.deficiency = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_deficiency"), (object)"")));
        mrAttrModel.fidelity = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_fidelity"), (object)"")));
        mrAttrModel.saving = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_saving"), (object)"")));
        mrAttrModel.symd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_symd"), (object)"")));
        mrAttrModel.eymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_eymd"), (object)"")));
        mrAttrModel.inquire = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_inquire"), (object)"")));
        mrAttrModel.sqlscript = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_sqlscript"), (object)"")));
        mrAttrModel.spname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_spname"), (object)"")));
        mrAttrModel.sp = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_sp"), (object)"")));
        mrAttrModel.type = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_type"), (object)"")));
        // A missing column gives 0 here, as ToInteger converts null to 0; a DBNull value in an
        // existing column throws InvalidCastException, and text such as "40" is parsed to 40.
        mrAttrModel.length = Conversions.ToInteger(gw("mra_length"));
        mrAttrModel.basetext = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_basetext"), (object)"")));
        mrAttrModel.button = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_button"), (object)"")));
        mrAttrModel.multiline = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_multiline"), (object)"")));
        mrAttrModel.negdigit = Conversions.ToInteger(gw("mra_negdigit"));
        mrAttrModel.textinput = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_textinput"), (object)"")));
        mrAttrModel.width = Conversions.ToInteger(gw("mra_width"));
        mrAttrModel.height = Conversions.ToInteger(gw("mra_height"));
        mrAttrModel.username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_username"), (object)"")));
        mrAttrModel.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_etc1"), (object)"")));
        mrAttrModel.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_etc2"), (object)"")));
        mrAttrModel.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_etc3"), (object)"")));
        mrAttrModel.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_etc4"), (object)"")));
        mrAttrModel.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mra_etc5"), (object)"")));
        // CompareString with false compares case-sensitively, so type is upper-cased for the test
        // only: a stored " Text " trimmed to "Text" with multiline "1" becomes TEXTAREA, while
        // with multiline "Y" it stays "Text".
        mrAttrModel.type = ((Operators.CompareString(mrAttrModel.type?.ToUpper(), "TEXT", false) == 0 && Operators.CompareString(mrAttrModel.multiline, "1", false) == 0) ? "TEXTAREA" : mrAttrModel.type);
        this = mrAttrModel;
        // Checks that the column exists first so a row from a narrower SELECT still builds a
        // model; when it exists, the value comes from the row's Item indexer called by name
        // through late binding.
        object? gw(object colNm)
        {
            if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
            {
                return null;
            }
            object obj = colNm;
            object[] array = new object[1] { obj };
            bool[] array2 = new bool[1] { true };
            object? result = NewLateBinding.LateGet((object)dRc, (Type)null, "Item", array, (string[])null, (Type[])null, array2);
            // Writes the argument back to colNm as VB does for ByRef arguments; colNm is not read
            // again, so the caller sees no change.
            if (array2[0])
            {
                colNm = RuntimeHelpers.GetObjectValue(array[0]);
            }
            return result;
        }
    }
}

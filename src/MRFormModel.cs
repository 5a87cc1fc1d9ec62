/*
 * Holds one row of the mrform table as a struct of trimmed strings, integers and optional byte
 * arrays. The constructor reads each mrf_ column through the local function gw. gw returns null
 * for a column the row's table lacks, so a row from a SELECT naming fewer columns still builds a
 * model. Text columns go through VB concatenation with an empty string and Trim, so none is null,
 * and integer columns go through Conversions.ToInteger. A constructed model has hasData set, while
 * default(MRFormModel), which MRFormData.GetModel returns when nothing matches, leaves it false.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix;

public struct MRFormModel
{
    public string code;

    public string name;

    public string formName;

    public string lClass;

    public string mClass;

    public string sClass;

    public string kind;

    public string part;

    public string eSign;

    public string essentiality;

    public string deficiency;

    public string fidelity;

    public string allUse;

    public string notInquire;

    public string input;

    public string inscribeauth;

    public string inquireauth;

    public string symd;

    public string eymd;

    /// <summary>
    /// Left null when the column is absent or holds DBNull; otherwise the column value must be a
    /// byte array or the cast in the constructor throws.
    /// </summary>
    public byte[]? image;

    public byte[]? @file;

    public string html;

    public string xml;

    public string form;

    public string userName;

    public string orientation;

    public string header;

    public string footer;

    /// <summary>
    /// Integer fields read 0 when their column is absent, since Conversions.ToInteger turns null
    /// into 0; a DBNull value in a present column throws InvalidCastException, and text such as
    /// "15" is parsed to 15.
    /// </summary>
    public int margin_bottom;

    public int margin_left;

    public int margin_right;

    public int margin_top;

    public int zoom;

    public string toFit;

    public string efGubun;

    public string oneDayOverlab;

    public string yuhyoGubun;

    public int yuhyoValue;

    public string notSmartPrint;

    public string etc1;

    public string etc2;

    public string etc3;

    public string etc4;

    public string etc5;

    public string etc6;

    public string etc7;

    public string etc8;

    public string etc9;

    public string etc10;

    /// <summary>
    /// True for any model built from a DataRow and false in default(MRFormModel), so callers can
    /// tell a found row from GetModel's empty result.
    /// </summary>
    public bool hasData;

    /// <summary>
    /// Fields are filled on a local copy and assigned to this in one statement at the end, which
    /// sets every field at once, including the byte arrays left null.
    /// </summary>
    public MRFormModel(DataRow dRc)
    {
        MRFormModel mRFormModel = default(MRFormModel);
        // ConcatenateObject with "" turns null (absent column) and DBNull into an empty string and
        // any other value into its text, so a stored " F01 " becomes "F01" after Trim.
        mRFormModel.code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_code"), (object)"")));
        mRFormModel.name = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_name"), (object)"")));
        mRFormModel.formName = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_formName"), (object)"")));
        mRFormModel.lClass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_lClass"), (object)"")));
        mRFormModel.mClass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_mClass"), (object)"")));
        mRFormModel.sClass = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_sClass"), (object)"")));
        mRFormModel.kind = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_kind"), (object)"")));
        mRFormModel.part = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_part"), (object)"")));
        mRFormModel.eSign = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_eSign"), (object)"")));
        mRFormModel.essentiality = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_essentiality"), (object)"")));
        mRFormModel.deficiency = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_deficiency"), (object)"")));
        mRFormModel.fidelity = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_fidelity"), (object)"")));
        mRFormModel.allUse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_allUse"), (object)"")));
        mRFormModel.notInquire = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_notInquire"), (object)"")));
        mRFormModel.input = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_input"), (object)"")));
        mRFormModel.inscribeauth = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_inscribeauth"), (object)"")));
        mRFormModel.inquireauth = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_inquireauth"), (object)"")));
        mRFormModel.symd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_symd"), (object)"")));
        mRFormModel.eymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_eymd"), (object)"")));
        // A missing column makes gw return null, IsDBNull(null) is false, and the cast below then
        // stores null; gw is called a second time inside the branch.
        if (!Information.IsDBNull(RuntimeHelpers.GetObjectValue(gw("mrf_image"))))
        {
            mRFormModel.image = (byte[]?)gw("mrf_image");
        }
        if (!Information.IsDBNull(RuntimeHelpers.GetObjectValue(gw("mrf_file"))))
        {
            mRFormModel.@file = (byte[]?)gw("mrf_file");
        }
        mRFormModel.html = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_html"), (object)"")));
        mRFormModel.xml = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_xml"), (object)"")));
        mRFormModel.form = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_form"), (object)"")));
        mRFormModel.userName = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_userName"), (object)"")));
        mRFormModel.orientation = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_orientation"), (object)"")));
        mRFormModel.header = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_header"), (object)"")));
        mRFormModel.footer = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_footer"), (object)"")));
        mRFormModel.margin_bottom = Conversions.ToInteger(gw("mrf_margin_bottom"));
        mRFormModel.margin_left = Conversions.ToInteger(gw("mrf_margin_left"));
        mRFormModel.margin_right = Conversions.ToInteger(gw("mrf_margin_right"));
        mRFormModel.margin_top = Conversions.ToInteger(gw("mrf_margin_top"));
        mRFormModel.zoom = Conversions.ToInteger(gw("mrf_zoom"));
        mRFormModel.toFit = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_toFit"), (object)"")));
        mRFormModel.efGubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_efGubun"), (object)"")));
        mRFormModel.oneDayOverlab = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_oneDayOverlab"), (object)"")));
        mRFormModel.yuhyoGubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_yuhyoGubun"), (object)"")));
        mRFormModel.yuhyoValue = Conversions.ToInteger(gw("mrf_yuhyoValue"));
        mRFormModel.notSmartPrint = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_notSmartPrint"), (object)"")));
        mRFormModel.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc1"), (object)"")));
        mRFormModel.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc2"), (object)"")));
        mRFormModel.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc3"), (object)"")));
        mRFormModel.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc4"), (object)"")));
        mRFormModel.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc5"), (object)"")));
        mRFormModel.etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc6"), (object)"")));
        mRFormModel.etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc7"), (object)"")));
        mRFormModel.etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc8"), (object)"")));
        mRFormModel.etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc9"), (object)"")));
        mRFormModel.etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(gw("mrf_etc10"), (object)"")));
        // Set only after every column has been converted without throwing.
        mRFormModel.hasData = true;
        this = mRFormModel;
        // Returns null without touching the row when the table lacks the column, so absent columns
        // never throw; otherwise it reads the row's Item indexer by name through late binding.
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
            // Copies the argument back into colNm as VB does for ByRef arguments; only the local
            // parameter changes, not the caller's value.
            if (array2[0])
            {
                colNm = RuntimeHelpers.GetObjectValue(array[0]);
            }
            return result;
        }
    }
}

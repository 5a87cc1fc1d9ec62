/*
 * Copies one row of an operation-detail table into a struct of flat fields, matching columns by
 * their os_-prefixed names. Columns the row's table lacks are tolerated: strings become empty and
 * trimmed, numbers become 0, and the signature bytes become null. Nothing is read from the
 * database here; the caller supplies the DataRow, and the struct keeps no link to it after
 * construction.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix;

public struct OperationSubModel
{
    public long auto;
    public long opauto;
    public string opname;
    public string surgeon;
    public string asst1;
    public string asst2;
    public string anesthetist;
    public string anestheMethod;
    public string scrubnurse;
    public string circnurse;
    public string drains;
    public string spongeCount;
    public int biopsy;
    public string arriveDate;
    public string startDate;
    public string endDate;
    public string anestheDate;
    public string anestheEndDate;
    public string healingDate;
    public string preDiagnosis;
    public string postDiagnosis;
    public string opFinding;
    public string procedure;
    public byte[] sign;
    public string signUser;
    public string signName;
    public string signDate;
    /// <summary>
    /// Not assigned by the DataRow constructor, so a freshly built model always has this false
    /// until a caller sets it.
    /// </summary>
    public bool isSigned;


    public OperationSubModel(DataRow dRc)
    {
        // Zeroes every field first, so any field the constructor never assigns (such as isSigned)
        // still starts at a defined default.
        this = default;

        // Looks a column up by name and yields null instead of throwing when the row's table has
        // no such column, so one struct works with partial SELECT lists.
        object? GetValue(object? colNm)
        {
            if (!dRc.Table.Columns.Contains(colNm.ToString())) 
                return null;

            return dRc[colNm.ToString()];
        }

        // Maps DBNull to null and casts anything else to a byte array, so a non-binary value in
        // the column would throw InvalidCastException here.
        Func<object, Byte[]> GetBytes = data =>
        {
            if (!Information.IsDBNull(data))
                return (Byte[])data;
            
            return null;
        };


        // A missing column gives null, which VB conversion turns into 0.
        auto = Conversions.ToLong(GetValue("os_auto"));
        opauto = Conversions.ToLong(GetValue("os_opauto"));
        // Concatenating with "" turns null and DBNull into an empty string before trimming, e.g. a
        // null opname becomes "" and "  Appendectomy " becomes "Appendectomy"; every string field
        // below follows this pattern.
        opname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_opname"), "")));
        surgeon = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_surgeon"), "")));
        asst1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_asst1"), "")));
        asst2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_asst2"), "")));
        anesthetist = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_anesthetist"), "")));
        anestheMethod = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_anestheMethod"), "")));
        scrubnurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_scrubnurse"), "")));
        circnurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_circnurse"), "")));
        drains = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_drains"), "")));
        spongeCount = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_spongeCount"), "")));
        // Numeric like auto and opauto, so a missing column gives 0 rather than an empty string.
        biopsy = Conversions.ToInteger(GetValue("os_biopsy"));
        arriveDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_arriveDate"), "")));
        startDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_startDate"), "")));
        endDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_endDate"), "")));
        anestheDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_anestheDate"), "")));
        anestheEndDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_anestheEndDate"), "")));
        healingDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_healingDate"), "")));
        preDiagnosis = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_preDiagnosis"), "")));
        postDiagnosis = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_postDiagnosis"), "")));
        opFinding = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_opFinding"), "")));
        procedure = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_procedure"), "")));
        // Binary column, so it skips the string pattern; a missing or DBNull signature leaves sign
        // null.
        sign = GetBytes(GetValue("os_sign"));
        signUser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_signUser"), "")));
        signName = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_signName"), "")));
        signDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(GetValue("os_signDate"), "")));
    }

}

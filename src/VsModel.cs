/*
 * Maps one database row with vs_-prefixed columns into a flat value struct, and compares two such
 * structs. The constructor looks up each column by name, so a row from any SELECT can be passed
 * in, and columns absent from the row still leave every field set. Text columns become trimmed
 * strings, vs_auto becomes a long, and three binary columns stay byte arrays. IsEqaul compares two
 * instances through their Json.NET text, so it covers every public field, array contents included.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;

namespace lanviNix
{
    /// <summary>
    /// A value type: copying it copies the fields, but the byte array fields in both copies still
    /// refer to the same arrays, so changing bytes in one copy shows in the other.
    /// </summary>
    public struct VsModel
    {
        public long auto         ;
        public string saup        ;
        public string chart       ;
        public string ibymd   ;
        public string ymd              ;
        public string time             ;
        public string teymd       ;
        public string yuhyung    ;
        public string bscode  ;
        public string jinchal    ;
        public string suname     ;
        public string jumin          ;
        public string nurse         ;
        public string weymd   ;
        public string hulap1    ;
        public string hulap2    ;
        public string maekbak    ;
        public string cheon      ;
        public string hohup      ;
        public string weight    ;
        public string height    ;
        public string bmi             ;
        public string intake       ;
        public string urine        ;
        public string stools        ;
        public string fluids        ;
        public string blood       ;
        public string aspiration  ;
        public string drainage   ;
        public string vomitus   ;
        public string username   ;
        public string glucose    ;
        public string spo2        ;
        public string etc1           ;
        public string etc2           ;
        public string etc3           ;
        public string etc4           ;
        public string etc5           ;
        public string dc             ;
        public string indate        ;
        public string update        ;
        public string dcdate      ;
        public string upuser        ;
        public string dcuser        ;
        /// <summary>
        /// insign, upsign and dcsign are the only fields that can be null after construction; a
        /// missing column or a database null both leave them null.
        /// </summary>
        public byte[] insign       ;
        public byte[] upsign      ;
        public byte[] dcsign       ;
        /// <summary>
        /// incert, upcert and dccert are text, unlike the arrays above, so a missing or null cell
        /// gives an empty string rather than null.
        /// </summary>
        public string incert        ;
        public string upcert        ;
        public string dccert        ;
        public string etc6           ;
        public string etc7           ;
        public string etc8           ;
        public string etc9           ;
        public string etc10          ;
        public string shift          ;

        /// <summary>
        /// Lookups go by column name, so the row's column order and any extra columns have no
        /// effect.
        /// </summary>
        public VsModel(DataRow dRc)
        {
            // Returns the cell, or null when the row's table lacks the column, so a partial SELECT
            // does not throw on the fields it left out.
            Func<String , object> clm = (String colNm) =>
             {
                 if (dRc.Table.Columns.Contains(colNm) == false)
                    return null;
                 else
                     return dRc[colNm];
             };

            // Turns DBNull into a plain null; only the byte array fields use it, because DBNull
            // cannot be cast to byte[].
            Func<object, object> dbWrkQ = (object data) =>
             {
                 if (Information.IsDBNull(data))
                     return null;
                 else
                     return data;
             };

            // Not passed through dbWrkQ; a missing column gives null, which Conversions.ToLong
            // turns into 0.
            this.auto = Conversions.ToLong(clm("vs_auto"));
            // Pattern for every text field: concatenating the cell with an empty string through
            // the Visual Basic runtime turns null or DBNull into an empty string, which is then
            // trimmed. A cell holding "A1  " becomes "A1", and a missing column becomes "".
            this.saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_saup"), "")));
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_chart"), "")));
            this.ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_ibymd"), "")));
            this.ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_ymd"), "")));
            this.time = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_time"), "")));
            this.teymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_teymd"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_yuhyung"), "")));
            this.bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_bscode"), "")));
            this.jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_jinchal"), "")));
            this.suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_suname"), "")));
            this.jumin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_jumin"), "")));
            this.nurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_nurse"), "")));
            this.weymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_weymd"), "")));
            this.hulap1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_hulap1"), "")));
            this.hulap2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_hulap2"), "")));
            this.maekbak = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_maekbak"), "")));
            this.cheon = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_cheon"), "")));
            this.hohup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_hohup"), "")));
            this.weight = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_weight"), "")));
            this.height = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_height"), "")));
            this.bmi = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_bmi"), "")));
            this.intake = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_intake"), "")));
            this.urine = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_urine"), "")));
            this.stools = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_stools"), "")));
            this.fluids = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_fluids"), "")));
            this.blood = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_blood"), "")));
            this.aspiration = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_aspiration"), "")));
            this.drainage = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_drainage"), "")));
            this.vomitus = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_vomitus"), "")));
            this.username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_username"), "")));
            this.glucose = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_glucose"), "")));
            this.spo2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_spo2"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc5"), "")));
            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_dc"), "")));
            // Date columns are not parsed; they keep whatever text the Visual Basic runtime
            // produces when converting the cell to string.
            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_indate"), "")));
            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_update"), "")));
            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_dcdate"), "")));
            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_upuser"), "")));
            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_dcuser"), "")));
            // A direct cast: null passes through, but a non-null cell of any type other than
            // byte[] throws InvalidCastException here.
            this.insign = (byte[])dbWrkQ(clm("vs_insign"));
            this.upsign = (byte[])dbWrkQ(clm("vs_upsign"));
            this.dcsign = (byte[])dbWrkQ(clm("vs_dcsign"));
            this.incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_incert"), "")));
            this.upcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_upcert"), "")));
            this.dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_dccert"), "")));
            this.etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc6"), "")));
            this.etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc7"), "")));
            this.etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc8"), "")));
            this.etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc9"), "")));
            this.etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_etc10"), "")));
            this.shift = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(clm("vs_shift"), "")));
        }

        /// <summary>
        /// Serializes both structs with Json.NET and compares the texts case-sensitively;
        /// CompareString returns 0 only when they match. Byte arrays are written as Base64, so
        /// distinct arrays with equal bytes compare equal, while a null array and an empty one do
        /// not. Strings differing only in case, such as "a" and "A", make the structs unequal.
        /// </summary>
        public static bool IsEqaul(VsModel beforeVs, VsModel afterVs) => Operators.CompareString(JsonConvert.SerializeObject(beforeVs), JsonConvert.SerializeObject(afterVs), false) == 0;
    }
}

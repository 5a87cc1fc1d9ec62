/*
 * Copies one DataRow, whose columns are named in_ followed by a field name, into a flat value type
 * of numeric ids, text fields, a hundred var slots and further string fields. The constructor
 * reads every column through one local helper that turns a missing column or a DBNull cell into
 * null. From that null, the three Int64 fields and dup end up as 0, and every string field ends up
 * as an empty string, with leading and trailing spaces trimmed. Vars later reads var1 to var100
 * back by name through lanviNix.CsReflection and returns them as an array in that order. For that
 * to work, the field names, the column names and the loop bound of 100 must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using lanviNix;

namespace lanviNix
{
    /// <summary>
    /// As a struct of 130 fields, every assignment, return or by-value argument copies all of them.
    /// A default(OpticInputModel) leaves every string field null, while the DataRow constructor
    /// leaves none null, so code receiving this type cannot assume non-null strings unless it knows
    /// which way the value was built.
    /// </summary>
    public struct OpticInputModel
    {
        /// <summary>
        /// Filled with Conversions.ToLong from in_auto, in_owauto and in_inauto. A missing column
        /// or a DBNull cell gives 0, so a stored 0 and an absent value look the same here.
        /// </summary>
        public Int64 auto;
        public Int64 owauto;
        public Int64 inauto;

        /// <summary>
        /// Each of these strings, like every other string field, is read from the column with the
        /// same name plus the in_ prefix. Each holds trimmed text, or an empty string when the cell
        /// is missing or DBNull.
        /// </summary>
        public string gubun;
        public string header;
        public string chart;
        public string ymd;
        public string time;
        /// <summary>
        /// Read with Conversions.ToInteger, so a missing or DBNull in_dup becomes 0. A cell that
        /// cannot be converted to Int32, such as non-numeric text or a number outside its range,
        /// makes the constructor throw instead.
        /// </summary>
        public int dup;
        public string dc;
        public string rl;
        public string section;
        public string user;

        /// <summary>
        /// These names must stay exactly var1 to var100. Vars builds each name as "var" plus a
        /// number from 1 to 100 and looks it up by that string, so renaming one breaks its lookup.
        /// A field added past var100 would never show up in Vars.
        /// </summary>
        public string var1;
        public string var2;
        public string var3;
        public string var4;
        public string var5;
        public string var6;
        public string var7;
        public string var8;
        public string var9;
        public string var10;
        public string var11;
        public string var12;
        public string var13;
        public string var14;
        public string var15;
        public string var16;
        public string var17;
        public string var18;
        public string var19;
        public string var20;
        public string var21;
        public string var22;
        public string var23;
        public string var24;
        public string var25;
        public string var26;
        public string var27;
        public string var28;
        public string var29;
        public string var30;
        public string var31;
        public string var32;
        public string var33;
        public string var34;
        public string var35;
        public string var36;
        public string var37;
        public string var38;
        public string var39;
        public string var40;
        public string var41;
        public string var42;
        public string var43;
        public string var44;
        public string var45;
        public string var46;
        public string var47;
        public string var48;
        public string var49;
        public string var50;
        public string var51;
        public string var52;
        public string var53;
        public string var54;
        public string var55;
        public string var56;
        public string var57;
        public string var58;
        public string var59;
        public string var60;
        public string var61;
        public string var62;
        public string var63;
        public string var64;
        public string var65;
        public string var66;
        public string var67;
        public string var68;
        public string var69;
        public string var70;
        public string var71;
        public string var72;
        public string var73;
        public string var74;
        public string var75;
        public string var76;
        public string var77;
        public string var78;
        public string var79;
        public string var80;
        public string var81;
        public string var82;
        public string var83;
        public string var84;
        public string var85;
        public string var86;
        public string var87;
        public string var88;
        public string var89;
        public string var90;
        public string var91;
        public string var92;
        public string var93;
        public string var94;
        public string var95;
        public string var96;
        public string var97;
        public string var98;
        public string var99;
        public string var100;

        /// <summary>
        /// Read as trimmed text like the fields above, even where a column holds dates. A date cell
        /// is turned into its string form here, so callers that need a date must parse it again.
        /// </summary>
        public string inuser;
        public string indate;
        public string upuser;
        public string update;
        public string dcuser;
        public string dcdate;

        /// <summary>
        /// etc1 to etc10 are plain trimmed strings read from in_etc1 to in_etc10. Nothing in this
        /// type looks them up by name, unlike the var slots.
        /// </summary>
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
        /// The last field; the constructor reads it from in_trust with the same null-to-empty and
        /// trim handling as the other strings.
        /// </summary>
        public string trust;

        /// <summary>
        /// Builds a new 100-element array on every read, so changing an element never writes back
        /// to the fields. Each element is fetched by name through
        /// lanviNix.CsReflection.GetStructValue rather than by direct field access, which costs 100
        /// lookups per read. Callers reading it in a loop may want to keep the result.
        /// </summary>
        public string[] Vars
        {
            get
            {
                var res = new List<string>();
                var i = 1;
                // The do-while runs its body before testing, with i going 1, 2 and so on up to 100
                // inclusive, so exactly 100 values are added. Index 0 holds var1 and index 99
                // holds var100; for example, Vars[4] comes from the name "var5".
                do
                {
                    // RuntimeHelpers.GetObjectValue returns a copy when the fetched object is a
                    // boxed value type and the same reference otherwise. Conversions.ToString then
                    // turns that object into the string added to the list.
                    var a = RuntimeHelpers.GetObjectValue(lanviNix.CsReflection.GetStructValue<OpticInputModel>(this, $"var{i}")); res.Add(Conversions.ToString(a));
                    i += 1;
                } while (i <= 100);

                // ToArray copies the list, so each caller gets its own array, independent of other
                // reads.
                return res.ToArray();
            }
        }

        /// <summary>
        /// dRc must not be null, because the first helper call reads dRc.Table. Columns missing
        /// from the table are allowed, so a row that carries only some in_ columns still builds a
        /// model. Fields without a column take 0 or an empty string instead of causing an error.
        /// </summary>
        public OpticInputModel(DataRow dRc)
        {
            // The helper captures only dRc, not this, because a lambda inside a struct constructor
            // may not capture this; every field assignment therefore stays outside it. It returns
            // null for a missing column or a DBNull cell, and the raw cell object otherwise. Its
            // parameter is typed object and cast to string, so a non-string name would throw at
            // the cast.
            var colExistsOrReturnEmpty = new Func<object, object>(colNm =>
            {
                if (!dRc.Table.Columns.Contains((string)colNm))
                    return null;
                // The row is indexed twice by the same name, once for the DBNull test and once for
                // the value. Only a DBNull cell is mapped to null; any other cell object is passed
                // through unchanged for the caller to convert.
                return dRc[(string)colNm] is DBNull ? null : dRc[(string)colNm];
            });
            // No assignment in this constructor reads another field, so their order does not
            // matter. A row missing in_auto leaves auto at 0, just as a DBNull cell would, while a
            // cell holding 42 gives 42.
            this.auto = Conversions.ToLong(colExistsOrReturnEmpty("in_auto"));

            this.owauto = Conversions.ToLong(colExistsOrReturnEmpty("in_owauto"));

            this.inauto = Conversions.ToLong(colExistsOrReturnEmpty("in_inauto"));

            // Operators.ConcatenateObject with "" turns a null from the helper into an empty
            // string and any other value into its string form. Strings.Trim then strips leading
            // and trailing spaces; for example, " A1 " becomes "A1" and a missing in_gubun column
            // becomes "".
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_gubun"), "")));

            this.header = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_header"), "")));

            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_chart"), "")));

            this.ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_ymd"), "")));

            this.time = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_time"), "")));

            this.dup = Conversions.ToInteger(colExistsOrReturnEmpty("in_dup"));

            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_dc"), "")));

            this.rl = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_rl"), "")));

            this.section = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_section"), "")));

            this.user = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_user"), "")));

            // var1 to var100 are filled one by one from in_var1 to in_var100. They use the same
            // null-to-empty and trim steps as the other strings, so each slot is non-null once the
            // constructor ends.
            this.var1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var1"), "")));

            this.var2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var2"), "")));

            this.var3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var3"), "")));

            this.var4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var4"), "")));

            this.var5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var5"), "")));

            this.var6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var6"), "")));

            this.var7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var7"), "")));

            this.var8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var8"), "")));

            this.var9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var9"), "")));

            this.var10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var10"), "")));

            this.var11 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var11"), "")));

            this.var12 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var12"), "")));

            this.var13 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var13"), "")));

            this.var14 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var14"), "")));

            this.var15 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var15"), "")));

            this.var16 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var16"), "")));

            this.var17 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var17"), "")));

            this.var18 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var18"), "")));

            this.var19 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var19"), "")));

            this.var20 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var20"), "")));

            this.var21 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var21"), "")));

            this.var22 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var22"), "")));

            this.var23 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var23"), "")));

            this.var24 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var24"), "")));

            this.var25 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var25"), "")));

            this.var26 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var26"), "")));

            this.var27 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var27"), "")));

            this.var28 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var28"), "")));

            this.var29 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var29"), "")));

            this.var30 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var30"), "")));
            // A non-string cell is converted to text before trimming. For example, a numeric
            // in_var31 cell holding 7 is stored as "7", so numeric var slots have to be parsed
            // again by whoever reads them.
            this.var31 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var31"), "")));
            this.var32 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var32"), "")));
            this.var33 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var33"), "")));
            this.var34 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var34"), "")));
            this.var35 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var35"), "")));
            this.var36 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var36"), "")));
            this.var37 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var37"), "")));
            this.var38 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var38"), "")));
            this.var39 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var39"), "")));
            this.var40 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var40"), "")));

            // Each slot is read independently of the others. For example, a table with only
            // in_var1 to in_var40 leaves var41 to var100 as empty strings, which then appear in
            // Vars as 60 empty entries instead of being left out.
            this.var41 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var41"), "")));
            this.var42 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var42"), "")));
            this.var43 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var43"), "")));
            this.var44 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var44"), "")));
            this.var45 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var45"), "")));
            this.var46 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var46"), "")));
            this.var47 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var47"), "")));
            this.var48 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var48"), "")));
            this.var49 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var49"), "")));
            this.var50 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var50"), "")));

            this.var51 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var51"), "")));
            this.var52 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var52"), "")));
            this.var53 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var53"), "")));
            this.var54 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var54"), "")));
            this.var55 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var55"), "")));
            this.var56 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var56"), "")));
            this.var57 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var57"), "")));
            this.var58 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var58"), "")));
            this.var59 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var59"), "")));
            this.var60 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var60"), "")));

            this.var61 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var61"), "")));
            this.var62 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var62"), "")));
            this.var63 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var63"), "")));
            this.var64 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var64"), "")));
            this.var65 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var65"), "")));
            this.var66 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var66"), "")));
            this.var67 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var67"), "")));
            this.var68 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var68"), "")));
            this.var69 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var69"), "")));
            this.var70 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var70"), "")));

            this.var71 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var71"), "")));
            this.var72 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var72"), "")));
            this.var73 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var73"), "")));
            this.var74 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var74"), "")));
            this.var75 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var75"), "")));
            this.var76 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var76"), "")));
            this.var77 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var77"), "")));
            this.var78 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var78"), "")));
            this.var79 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var79"), "")));
            this.var80 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var80"), "")));

            this.var81 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var81"), "")));
            this.var82 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var82"), "")));
            this.var83 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var83"), "")));
            this.var84 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var84"), "")));
            this.var85 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var85"), "")));
            this.var86 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var86"), "")));
            this.var87 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var87"), "")));
            this.var88 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var88"), "")));
            this.var89 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var89"), "")));
            this.var90 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var90"), "")));

            this.var91 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var91"), "")));
            this.var92 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var92"), "")));
            this.var93 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var93"), "")));
            this.var94 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var94"), "")));
            this.var95 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var95"), "")));
            this.var96 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var96"), "")));
            this.var97 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var97"), "")));
            this.var98 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var98"), "")));
            this.var99 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var99"), "")));
            // in_var100 is the last var column read, matching the loop bound in Vars. Adding slots
            // means changing the fields, these assignments and that bound together.
            this.var100 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_var100"), "")));

            // indate, update and dcdate pass through the same string conversion as the user
            // fields. Any date or time in them is therefore kept as text, not as a DateTime.
            this.inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_inuser"), "")));

            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_indate"), "")));

            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_upuser"), "")));

            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_update"), "")));

            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_dcuser"), "")));

            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_dcdate"), "")));

            // The etc slots follow the same pattern. A table without in_etc columns leaves all ten
            // of them as empty strings, not null.
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc1"), "")));

            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc2"), "")));

            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc3"), "")));

            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc4"), "")));

            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc5"), "")));

            this.etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc6"), "")));

            this.etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc7"), "")));

            this.etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc8"), "")));

            this.etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc9"), "")));

            this.etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_etc10"), "")));

            // trust is the last field assigned, so once this line runs every field of the struct
            // has been set from the row. None is left at its default.
            this.trust = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colExistsOrReturnEmpty("in_trust"), "")));

        }
    }

}

/*
 * Turns one DataRow into a flat NMessage2Model value whose fields mirror columns named with the
 * msg2_ prefix; for example, field etc7 reads column msg2_etc7. The single constructor does all
 * the work. A local lookup fetches each column, and each result is either trimmed into a string or
 * converted to a double. Missing columns and database nulls are tolerated, so a row carrying only
 * some of the columns still builds. The type has no other behavior beyond its public fields.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Because this is a struct, default(NMessage2Model) has every string field null and both
    /// numbers at 0, whereas a value built by the constructor never has null strings; code that
    /// compares fields against empty text should know which of the two it holds.
    /// </summary>
    public struct NMessage2Model
    {
        /// <summary>
        /// Each field name with msg2_ in front is the column it is read from, and the fields are
        /// declared in the same order the constructor fills them.
        /// </summary>
        public string yoyangkiho;
        public string ymd;
        public string jumin;
        public string suname;
        public string saup;
        public string jinchal;
        public string yuhyung;
        public string jongbl;
        public string type;
        public string chymd;
        public string piboname;
        public string saupkiho;
        public string sisulkiho;
        public string resymd;
        public string specialcode;
        /// <summary>
        /// dmdrest and pregrest are the only non-string fields; they go through a numeric
        /// conversion instead of the trim used for all the others.
        /// </summary>
        public double dmdrest;
        public string ykiho1;
        public string ykiho2;
        public string ykiho3;
        public string ykiho4;
        public string ymyung1;
        public string ymyung2;
        public string ymyung3;
        public string ymyung4;
        public string dprtyn;
        public string obstymd;
        public string requestyn;
        public string clientinfo;
        public string clientjumin;
        public string date;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string baby;
        public string motherjumin;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string pregyn;
        public double pregrest;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;
        public string resdate;
        public string etc16;
        public string etc17;
        public string etc18;
        public string etc19;
        public string etc20;
        public string etc21;
        public string etc22;
        public string etc23;
        public string etc24;
        public string etc25;
        public string etc26;
        public string etc27;
        public string etc28;
        public string etc29;
        public string etc30;
        public string enctype;
        public string etc31;
        public string etc32;
        public string etc33;
        public string etc34;
        public string etc35;
        public string etc36;
        public string etc37;
        public string etc38;
        public string etc39;
        public string etc40;

        /// <summary>
        /// The row is only read. A row whose table lacks a column leaves that field at its empty or
        /// zero value rather than throwing.
        /// </summary>
        public NMessage2Model(DataRow dRc)
        {
            // Returns the cell's value, or null when the table has no such column or the cell
            // holds DBNull; checking Contains first is what keeps a missing column from making the
            // row indexer throw.
            object colVal(string colNm) { return (dRc.Table.Columns.Contains(colNm)) ? ((dRc[colNm] is DBNull) ? null : dRc[colNm]) : null; }
            // Concatenating with "" turns the null from colVal into an empty string and turns
            // non-string cells into their ToString text, so Trim always receives a string; for
            // example, a null cell yields "" and a cell holding " A1 " yields "A1". The same
            // pattern repeats for every string field below.
            this.yoyangkiho = Strings.Trim(colVal("msg2_yoyangkiho") + "");
            this.ymd = Strings.Trim(colVal("msg2_ymd") + "");
            this.jumin = Strings.Trim(colVal("msg2_jumin") + "");
            this.suname = Strings.Trim(colVal("msg2_suname") + "");
            this.saup = Strings.Trim(colVal("msg2_saup") + "");
            this.jinchal = Strings.Trim(colVal("msg2_jinchal") + "");
            this.yuhyung = Strings.Trim(colVal("msg2_yuhyung") + "");
            this.jongbl = Strings.Trim(colVal("msg2_jongbl") + "");
            this.type = Strings.Trim(colVal("msg2_type") + "");
            this.chymd = Strings.Trim(colVal("msg2_chymd") + "");
            this.piboname = Strings.Trim(colVal("msg2_piboname") + "");
            this.saupkiho = Strings.Trim(colVal("msg2_saupkiho") + "");
            this.sisulkiho = Strings.Trim(colVal("msg2_sisulkiho") + "");
            this.resymd = Strings.Trim(colVal("msg2_resymd") + "");
            this.specialcode = Strings.Trim(colVal("msg2_specialcode") + "");
            this.dmdrest = Conversions.ToDouble(colVal("msg2_dmdrest"));
            this.ykiho1 = Strings.Trim(colVal("msg2_ykiho1") + "");
            this.ykiho2 = Strings.Trim(colVal("msg2_ykiho2") + "");
            this.ykiho3 = Strings.Trim(colVal("msg2_ykiho3") + "");
            this.ykiho4 = Strings.Trim(colVal("msg2_ykiho4") + "");
            this.ymyung1 = Strings.Trim(colVal("msg2_ymyung1") + "");
            this.ymyung2 = Strings.Trim(colVal("msg2_ymyung2") + "");
            this.ymyung3 = Strings.Trim(colVal("msg2_ymyung3") + "");
            this.ymyung4 = Strings.Trim(colVal("msg2_ymyung4") + "");
            this.dprtyn = Strings.Trim(colVal("msg2_dprtyn") + "");
            this.obstymd = Strings.Trim(colVal("msg2_obstymd") + "");
            this.requestyn = Strings.Trim(colVal("msg2_requestyn") + "");
            this.clientinfo = Strings.Trim(colVal("msg2_clientinfo") + "");
            this.clientjumin = Strings.Trim(colVal("msg2_clientjumin") + "");
            this.date = Strings.Trim(colVal("msg2_date") + "");
            this.etc1 = Strings.Trim(colVal("msg2_etc1") + "");
            this.etc2 = Strings.Trim(colVal("msg2_etc2") + "");
            this.etc3 = Strings.Trim(colVal("msg2_etc3") + "");
            this.etc4 = Strings.Trim(colVal("msg2_etc4") + "");
            this.etc5 = Strings.Trim(colVal("msg2_etc5") + "");
            this.baby = Strings.Trim(colVal("msg2_baby") + "");
            this.motherjumin = Strings.Trim(colVal("msg2_motherjumin") + "");
            this.etc6 = Strings.Trim(colVal("msg2_etc6") + "");
            this.etc7 = Strings.Trim(colVal("msg2_etc7") + "");
            this.etc8 = Strings.Trim(colVal("msg2_etc8") + "");
            this.etc9 = Strings.Trim(colVal("msg2_etc9") + "");
            this.etc10 = Strings.Trim(colVal("msg2_etc10") + "");
            this.pregyn = Strings.Trim(colVal("msg2_pregyn") + "");
            // Same conversion as dmdrest: an absent or null cell gives 0, and text that is not
            // numeric throws.
            this.pregrest = Conversions.ToDouble(colVal("msg2_pregrest"));
            this.etc11 = Strings.Trim(colVal("msg2_etc11") + "");
            this.etc12 = Strings.Trim(colVal("msg2_etc12") + "");
            this.etc13 = Strings.Trim(colVal("msg2_etc13") + "");
            this.etc14 = Strings.Trim(colVal("msg2_etc14") + "");
            this.etc15 = Strings.Trim(colVal("msg2_etc15") + "");
            this.resdate = Strings.Trim(colVal("msg2_resdate") + "");
            this.etc16 = Strings.Trim(colVal("msg2_etc16") + "");
            this.etc17 = Strings.Trim(colVal("msg2_etc17") + "");
            this.etc18 = Strings.Trim(colVal("msg2_etc18") + "");
            this.etc19 = Strings.Trim(colVal("msg2_etc19") + "");
            this.etc20 = Strings.Trim(colVal("msg2_etc20") + "");
            this.etc21 = Strings.Trim(colVal("msg2_etc21") + "");
            this.etc22 = Strings.Trim(colVal("msg2_etc22") + "");
            this.etc23 = Strings.Trim(colVal("msg2_etc23") + "");
            this.etc24 = Strings.Trim(colVal("msg2_etc24") + "");
            this.etc25 = Strings.Trim(colVal("msg2_etc25") + "");
            this.etc26 = Strings.Trim(colVal("msg2_etc26") + "");
            this.etc27 = Strings.Trim(colVal("msg2_etc27") + "");
            this.etc28 = Strings.Trim(colVal("msg2_etc28") + "");
            this.etc29 = Strings.Trim(colVal("msg2_etc29") + "");
            this.etc30 = Strings.Trim(colVal("msg2_etc30") + "");
            this.enctype = Strings.Trim(colVal("msg2_enctype") + "");
            this.etc31 = Strings.Trim(colVal("msg2_etc31") + "");
            this.etc32 = Strings.Trim(colVal("msg2_etc32") + "");
            this.etc33 = Strings.Trim(colVal("msg2_etc33") + "");
            this.etc34 = Strings.Trim(colVal("msg2_etc34") + "");
            this.etc35 = Strings.Trim(colVal("msg2_etc35") + "");
            this.etc36 = Strings.Trim(colVal("msg2_etc36") + "");
            this.etc37 = Strings.Trim(colVal("msg2_etc37") + "");
            this.etc38 = Strings.Trim(colVal("msg2_etc38") + "");
            this.etc39 = Strings.Trim(colVal("msg2_etc39") + "");
            // etc40 is the last column read; adding a field takes a declaration above plus an
            // assignment here with its msg2_ column name, since the declaration alone triggers no
            // column lookup.
            this.etc40 = Strings.Trim(colVal("msg2_etc40") + "");
        }
    }
}

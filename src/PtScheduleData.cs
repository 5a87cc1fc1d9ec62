/*
 * Reads rows from the ptschedule table and turns each row into a PtScheduleModel value. GetList
 * builds a SELECT from column and condition text given by the caller, runs it through
 * modCommon.My_SELECT, converts every returned row and disposes the table. GetModel calls GetList
 * and keeps only the first result. The model's constructor reads ps_-prefixed columns with
 * null-tolerant helpers: absent columns are skipped, text becomes trimmed non-null strings,
 * numbers go through Visual Basic conversions, and signature bytes become null on DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Holds only static helpers and keeps no state, so each call runs its own query.
    /// </summary>
    public class PtScheduleData
    {
        /// <summary>
        /// Returns the first row in the order the query yields, so putting ORDER BY in whereQuery
        /// decides which row that is; with no rows it returns default. In a default model every
        /// string is null, while a converted row never has null strings, so for example chart ==
        /// null marks "not found".
        /// </summary>
        public static PtScheduleModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var iList = GetList(fromQuery, whereQuery);
            if (iList.Count <= 0) return default;
            return iList[0];
        }

        /// <summary>
        /// fromQuery is inserted verbatim after SELECT and whereQuery verbatim after "WHERE 1 = 1
        /// ", so whereQuery must continue that clause. For example, "AND ps_chart = '123' ORDER BY
        /// ps_ymd" produces "... WHERE 1 = 1 AND ps_chart = '123' ORDER BY ps_ymd".
        /// </summary>
        public static List<PtScheduleModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var iList = new List<PtScheduleModel>();
            // The constant condition 1 = 1 lets optional text be appended with a leading AND
            // without checking whether it is the first condition; a null or empty whereQuery
            // selects every row.
            string query = $@"
    SELECT {fromQuery} FROM ptschedule
WHERE 1 = 1 ";

            if (!string.IsNullOrEmpty(whereQuery)) query += whereQuery;

            DataTable SetTable = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

            // With a narrowed fromQuery such as "ps_auto, ps_chart", each model gets only auto and
            // chart set; its other strings become "", its numbers 0 and its arrays null, because
            // the constructor skips columns the table lacks.
            if (SetTable.Rows.Count > 0) foreach (DataRow dRc in SetTable.Rows)
                {
                    iList.Add(new PtScheduleModel(dRc));
                }

            // Each model already holds its own field values taken from the rows, so the table is
            // disposed before the list is returned.
            SetTable.Dispose();
            return iList;
        }
    }

    /// <summary>
    /// Unlike PtProgressModel, this model uses double for the auto-type numbers and int for dup,
    /// and it adds an ad group (addate, aduser, adsign, adcert) beside the in, up and dc groups.
    /// </summary>
    public struct PtScheduleModel
    {
        public double auto;
        public double ioauto;
        public double iolauto;
        public string saup;
        public string weibgu;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string ymd;
        public string center;
        public string centername;
        public string bcode;
        public string baseetc;
        public int dup;
        public string etcname;
        public string @base;
        public string basename;
        public string @operator;
        public string opername;
        public string stime;
        public string etime;
        public string added;
        public string chk;
        public string suname;
        public string sex;
        public string age;
        public string bscode;
        public double jyauto;
        public string yscode;
        public string ysmyung;
        public double ilto;
        public string chamgo;
        public string dc;
        public string indate;
        public string update;
        public string addate;
        public string dcdate;
        public string inuser;
        public string upuser;
        public string aduser;
        public string dcuser;
        public byte[] insign;
        public byte[] upsign;
        public byte[] adsign;
        public byte[] dcsign;
        public string incert;
        public string upcert;
        public string adcert;
        public string dccert;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;


        public PtScheduleModel(DataRow dRc)
        {
            // Assigning default gives every field 0 or null, which meets the C# rule that a struct
            // constructor assigns all fields.
            this = default(PtScheduleModel);

            // Returns null instead of throwing when the column is absent from the row's table; a
            // present column returns its raw value, which may be DBNull.
            Func<object, object> FnVal = new Func<object, object>((colNm) =>
            {
                if (dRc.Table.Columns.Contains(colNm.ToString())) return dRc[colNm.ToString()];
                return null;
            });
            // Turns DBNull into null; a null from FnVal for a missing column also comes back as
            // null, because IsDBNull(null) is false.
            Func<object, object> FnImage = new Func<object, object>((data) =>
            {
                if (Information.IsDBNull(data) == false) return data;
                return null;
            });

            this.auto = Conversions.ToDouble(FnVal("ps_auto"));
            this.ioauto = Conversions.ToDouble(FnVal("ps_ioauto"));
            this.iolauto = Conversions.ToDouble(FnVal("ps_iolauto"));
            // Joining with "" turns null or DBNull into an empty string and numbers into text, and
            // Trim then removes outer spaces, so "  A1 " becomes "A1".
            this.saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_saup"), "")));
            this.weibgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_weibgu"), "")));
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_chart"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_yuhyung"), "")));
            this.jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_jinchal"), "")));
            this.ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_ymd"), "")));
            this.center = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_center"), "")));
            this.centername = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_centername"), "")));
            this.bcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_bcode"), "")));
            this.baseetc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_baseetc"), "")));
            // ToInteger rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. It throws on
            // DBNull and on values outside the Int32 range.
            this.dup = Conversions.ToInteger(FnVal("ps_dup"));
            this.etcname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etcname"), "")));
            this.@base = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_base"), "")));
            this.basename = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_basename"), "")));
            this.@operator = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_operator"), "")));
            this.opername = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_opername"), "")));
            this.stime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_stime"), "")));
            this.etime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etime"), "")));
            this.added = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_added"), "")));
            this.chk = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_chk"), "")));
            this.suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_suname"), "")));
            this.sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_sex"), "")));
            this.age = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_age"), "")));
            this.bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_bscode"), "")));
            this.jyauto = Conversions.ToDouble(FnVal("ps_jyauto"));
            this.yscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_yscode"), "")));
            this.ysmyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_ysmyung"), "")));
            this.ilto = Conversions.ToDouble(FnVal("ps_ilto"));
            this.chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_chamgo"), "")));
            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_dc"), "")));
            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_indate"), "")));
            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_update"), "")));
            this.addate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_addate"), "")));
            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_dcdate"), "")));
            this.inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_inuser"), "")));
            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_upuser"), "")));
            this.aduser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_aduser"), "")));
            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_dcuser"), "")));
            // A value that is not DBNull must be a byte array, or this cast throws
            // InvalidCastException.
            this.insign = (byte[])FnImage(FnVal("ps_insign"));
            this.upsign = (byte[])FnImage(FnVal("ps_upsign"));
            this.adsign = (byte[])FnImage(FnVal("ps_adsign"));
            this.dcsign = (byte[])FnImage(FnVal("ps_dcsign"));
            this.incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_incert"), "")));
            this.upcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_upcert"), "")));
            this.adcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_adcert"), "")));
            this.dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_dccert"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("ps_etc5"), "")));
        }
    }
}

/*
 * Copies one database row into a flat value type whose fields each come from a column named with
 * an efl_ prefix. The constructor reads every column through a local lookup that treats a missing
 * column and a DBNull value alike as null, so rows from queries that select only some columns
 * still build.
 */
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    

    public struct EMRFieldListModel
    {
        public int auto;
        public int ecfauto;
        public string mrfcode;
        public string efgubun;
        public string fieldname;
        public string fieldvalue;
        public string ymd;
        public string eymd;
        public string saup;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string weibgu;
        public string ibymd;
        public string sex;
        public string nai;
        public string bscode;

        public EMRFieldListModel(DataRow dRc)
        {
            // Turns DBNull into plain null so the conversions below see a single empty case.
            object ColNull(object data) => Information.IsDBNull(data) ? null : data;

            object GetDataValue(object colNm)
            {
                // A column absent from the row's table yields null instead of throwing an
                // exception.
                if (!dRc.Table.Columns.Contains(colNm.ToString()))
                    return null;
                else
                    return ColNull(dRc[colNm.ToString()]);
            }

            // A null converts to 0, so a missing or null key reads as zero. Text that is not
            // numeric makes ToInteger throw.
            this.auto = Conversions.ToInteger(GetDataValue("efl_auto"));
            this.ecfauto = Conversions.ToInteger(GetDataValue("efl_ecfauto"));
            // Adding "" turns a null into an empty string, so no text field is ever null. A
            // non-string value such as 7 becomes "7" before trimming.
            this.mrfcode = Strings.Trim(Conversions.ToString(GetDataValue("efl_mrfcode") + ""));
            this.efgubun = Strings.Trim(Conversions.ToString(GetDataValue("efl_efgubun") + ""));
            this.fieldname = Strings.Trim(Conversions.ToString(GetDataValue("efl_fieldname") + ""));
            this.fieldvalue = Strings.Trim(Conversions.ToString(GetDataValue("efl_fieldvalue") + ""));
            this.ymd = Strings.Trim(Conversions.ToString(GetDataValue("efl_ymd") + ""));
            this.eymd = Strings.Trim(Conversions.ToString(GetDataValue("efl_eymd") + ""));
            this.saup = Strings.Trim(Conversions.ToString(GetDataValue("efl_saup") + ""));
            this.chart = Strings.Trim(Conversions.ToString(GetDataValue("efl_chart") + ""));
            this.yuhyung = Strings.Trim(Conversions.ToString(GetDataValue("efl_yuhyung") + ""));
            this.jinchal = Strings.Trim(Conversions.ToString(GetDataValue("efl_jinchal") + ""));
            this.weibgu = Strings.Trim(Conversions.ToString(GetDataValue("efl_weibgu") + ""));
            this.ibymd = Strings.Trim(Conversions.ToString(GetDataValue("efl_ibymd") + ""));
            this.sex = Strings.Trim(Conversions.ToString(GetDataValue("efl_sex") + ""));
            this.nai = Strings.Trim(Conversions.ToString(GetDataValue("efl_nai") + ""));
            this.bscode = Strings.Trim(Conversions.ToString(GetDataValue("efl_bscode") + ""));
        }
    }
}

/*
 * Fills six properties either from a DataRow, read by fixed tp_ column names, or from an
 * IDataReader passed to SetProperties.
 */
using System;
using System.Data;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class TabletPatientModel
    {
        public long Auto { get; set; }
        public string Chart { get; set; }
        public string Ymd { get; set; }
        public string Kind { get; set; }
        public string Inuser { get; set; }
        public string Update { get; set; }

        public TabletPatientModel(DataRow dRc)
        {
            // Returns null instead of throwing when the row's table lacks the column, so a partial
            // SELECT column list still builds the object.
            Func<string, object> dGet = colNm =>
            {
                if (!dRc.Table.Columns.Contains(colNm))
                    // 해당 컬럼이 없으면 NULL 처리...
                    return null;

                return dRc[colNm];
            };
            
            Auto = Conversions.ToLong(dGet("tp_auto"));
            // Appending "" turns null and DBNull into an empty string before trimming, so a
            // missing or NULL tp_chart becomes "" rather than null.
            Chart = Strings.Trim(Conversions.ToString(dGet("tp_chart") + ""));
            Ymd = Strings.Trim(Conversions.ToString(dGet("tp_ymd") + ""));
            Kind = Strings.Trim(Conversions.ToString(dGet("tp_kind") + ""));
            Inuser = Strings.Trim(Conversions.ToString(dGet("tp_inuser") + ""));
            Update = Strings.Trim(Conversions.ToString(dGet("tp_update") + ""));
        }

        public TabletPatientModel(IDataReader dr)
        {
            dr.SetProperties(this);
        }

    }
}

/*
 * Copies one database row into a flat value type, reading each field from the column whose name is
 * the field name prefixed with "fc_". A column the row's table lacks is tolerated rather than
 * treated as an error. The constructor holds all the logic: numeric and date columns go through
 * the Visual Basic conversion helpers, and every other column becomes a trimmed string.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// Being a struct, assigning or passing it copies all fields. The parameterless default leaves
    /// every string null and every number zero, not the empty strings the row constructor produces.
    /// </summary>
    public struct FirstChartModel
    {
        public int logauto;
        public DateTime logdatetime;
        public string loggubun;
        public string loguser;
        public string logcomputer;
        public string logsign;
        /// <summary>
        /// auto is the only double; like logauto it comes from a Visual Basic conversion, so an
        /// absent fc_auto column gives 0.
        /// </summary>
        public double auto;
        public string saup;
        public string chart;
        public string suname;
        public string weibgu;
        public string yuhyung;
        public string jinchal;
        public string fymd;
        public string time;
        public string sex;
        public string age;
        public string cc;
        public string pi;
        public string phx;
        public string shx;
        public string fhx;
        public string ros;
        public string plan;
        public string inuser;
        public string indate;
        public string insign;
        public string upuser;
        public string update;
        public string upsign;
        public string dcuser;
        public string dcdate;
        public string dcsign;
        public string dc;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        /// <summary>
        /// A struct constructor must assign every field before returning, so each column is read
        /// even when the row does not carry it.
        /// </summary>
        public FirstChartModel(DataRow dRc)
        {
            // Yields null when the table has no column of that name, so a SELECT with a narrow
            // column list still builds a model instead of failing on the row indexer.
            Func<string, object> data = (colNm) => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;

            // An absent column hands null to Conversions.ToInteger, which converts it to 0.
            logauto = Conversions.ToInteger(data("fc_logauto"));
            logdatetime = Conversions.ToDate(data("fc_logdatetime"));
            // Appending string.Empty turns both null (absent column) and DBNull into "" before
            // trimming, so string fields are never null after this constructor; for example, a
            // stored " A1 " becomes "A1".
            loggubun = Strings.Trim(data("fc_loggubun") + string.Empty);
            loguser = Strings.Trim(data("fc_loguser") + string.Empty);
            logcomputer = Strings.Trim(data("fc_logcomputer") + string.Empty);
            logsign = Strings.Trim(data("fc_logsign") + string.Empty);
            auto = Conversions.ToDouble(data("fc_auto"));
            saup = Strings.Trim(data("fc_saup") + string.Empty);
            chart = Strings.Trim(data("fc_chart") + string.Empty);
            suname = Strings.Trim(data("fc_suname") + string.Empty);
            weibgu = Strings.Trim(data("fc_weibgu") + string.Empty);
            yuhyung = Strings.Trim(data("fc_yuhyung") + string.Empty);
            jinchal = Strings.Trim(data("fc_jinchal") + string.Empty);
            fymd = Strings.Trim(data("fc_fymd") + string.Empty);
            time = Strings.Trim(data("fc_time") + string.Empty);
            sex = Strings.Trim(data("fc_sex") + string.Empty);
            age = Strings.Trim(data("fc_age") + string.Empty);
            cc = Strings.Trim(data("fc_cc") + string.Empty);
            pi = Strings.Trim(data("fc_pi") + string.Empty);
            phx = Strings.Trim(data("fc_phx") + string.Empty);
            shx = Strings.Trim(data("fc_shx") + string.Empty);
            fhx = Strings.Trim(data("fc_fhx") + string.Empty);
            ros = Strings.Trim(data("fc_ros") + string.Empty);
            plan = Strings.Trim(data("fc_plan") + string.Empty);
            inuser = Strings.Trim(data("fc_inuser") + string.Empty);
            indate = Strings.Trim(data("fc_indate") + string.Empty);
            insign = Strings.Trim(data("fc_insign") + string.Empty);
            upuser = Strings.Trim(data("fc_upuser") + string.Empty);
            update = Strings.Trim(data("fc_update") + string.Empty);
            upsign = Strings.Trim(data("fc_upsign") + string.Empty);
            dcuser = Strings.Trim(data("fc_dcuser") + string.Empty);
            dcdate = Strings.Trim(data("fc_dcdate") + string.Empty);
            dcsign = Strings.Trim(data("fc_dcsign") + string.Empty);
            dc = Strings.Trim(data("fc_dc") + string.Empty);
            etc1 = Strings.Trim(data("fc_etc1") + string.Empty);
            etc2 = Strings.Trim(data("fc_etc2") + string.Empty);
            etc3 = Strings.Trim(data("fc_etc3") + string.Empty);
            etc4 = Strings.Trim(data("fc_etc4") + string.Empty);
            etc5 = Strings.Trim(data("fc_etc5") + string.Empty);
        }
    }
}

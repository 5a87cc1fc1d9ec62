/*
 * Holds one row of an emrf form table or of its log table. The constructor reads each column
 * through a lookup that gives null for columns the query did not return. It trims text fields,
 * turns DBNull blobs into null and sets hasData, which stays false in the default model returned
 * when no row matched.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public struct EMRF_Model
    {
        public string mrfCode;
        public Int64 logauto;
        public DateTime logdatetime;
        public string loggubun;
        public string loguser;
        public string logcomputer;
        public string logsign;
        public Int64 ecfAuto;
        public string dup;
        public string saup;
        public string chart;
        public string ymd;
        public string status;
        public byte[] image;
        public byte[] file;
        public string html;
        public string xml;
        public string userName;
        public byte[] sign;
        public string insertDate;
        public string updateDate;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string yeonNo;
        public bool hasData;

        public EMRF_Model(DataRow dRc)
        {
            this = default;
            System.Func<object, object> emptyToNull = data => Information.IsDBNull(data) ? null : data;

            // An absent column gives null instead of throwing, for example the log fields on a
            // live-table read or any column left out of a narrow fromQuery.
            System.Func<string, object> n = (colNm) =>
            {
                if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                    return null;
                return dRc[colNm];
            };

            // A null from an absent column converts to 0 here and to the default DateTime on the
            // next line.
            logauto = Conversions.ToLong(n("emrf_logauto"));
            logdatetime = Conversions.ToDate(n("emrf_logdatetime"));
            // Appending "" turns null or DBNull into an empty string before trimming, so these
            // fields are never null.
            loggubun = Strings.Trim(Conversions.ToString(n("emrf_loggubun") + ""));
            loguser = Strings.Trim(Conversions.ToString(n("emrf_loguser") + ""));
            logcomputer = Strings.Trim(Conversions.ToString(n("emrf_logcomputer") + ""));
            logsign = Strings.Trim(Conversions.ToString(n("emrf_logsign") + ""));
            ecfAuto = Conversions.ToLong(n("emrf_ecfauto"));
            // dup skips the "" guard and the trimming, so it stays null when the column is absent.
            dup = Conversions.ToString(n("emrf_dup"));
            saup = Strings.Trim(Conversions.ToString(n("emrf_saup") + ""));
            chart = Strings.Trim(Conversions.ToString(n("emrf_chart") + ""));
            ymd = Strings.Trim(Conversions.ToString(n("emrf_ymd") + ""));
            status = Strings.Trim(Conversions.ToString(n("emrf_status") + ""));
            // emptyToNull maps DBNull to null so the byte[] cast does not fail on a NULL column.
            image = (byte[])emptyToNull(n("emrf_image"));
            file = (byte[])emptyToNull(n("emrf_file"));
            html = Strings.Trim(Conversions.ToString(n("emrf_html") + ""));
            xml = Strings.Trim(Conversions.ToString(n("emrf_xml") + ""));
            userName = Strings.Trim(Conversions.ToString(n("emrf_username") + ""));
            sign = (byte[])emptyToNull(n("emrf_sign"));
            insertDate = Strings.Trim(Conversions.ToString(n("emrf_insertdate") + ""));
            updateDate = Strings.Trim(Conversions.ToString(n("emrf_updatedate") + ""));
            etc1 = Strings.Trim(Conversions.ToString(n("emrf_etc1") + ""));
            etc2 = Strings.Trim(Conversions.ToString(n("emrf_etc2") + ""));
            etc3 = Strings.Trim(Conversions.ToString(n("emrf_etc3") + ""));
            etc4 = Strings.Trim(Conversions.ToString(n("emrf_etc4") + ""));
            etc5 = Strings.Trim(Conversions.ToString(n("emrf_etc5") + ""));
            // This column is named yeonno without the emrf_ prefix, so the field is filled only
            // when the query returns a column by that name.
            yeonNo = Strings.Trim(Conversions.ToString(n("yeonno") + ""));
            hasData = true;
        }
    }
}

/*
 * Holds one row of the ich table as a struct and offers two static lookups on that table. The
 * DataRow constructor copies the ch_-prefixed columns into the fields of the same name, trimming
 * text and tolerating absent columns. GetYuhyung reads the ch_yuhyung value in force on a given
 * date for a chart and ibymd. GetSpecificDatePeriod joins back-to-back periods whose ch_etc4 is
 * '3' into one date range. Both lookups build SQL with values quoted through SqlText.Escape and
 * read through modCommon.MyReader on the shared modCommon.myCon connection.
 */
using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    /// <summary>
    /// A value type: assigning or passing an IchModel copies all its fields, but the three byte[]
    /// fields still point at the same arrays.
    /// </summary>
    public struct IchModel
    {
        public long auto;
        public long itauto;
        public string chart;
        public string ibymd;
        public string saup;
        public string yuhyung;
        public string startymd;
        public string endymd;
        public string jabo;
        public string kwamok;
        public string gubun;
        public int toyakilsu;
        public string tetime;
        public string simchk;
        public string etc1;
        public string etc2;
        public string sang;
        public double bonkumak;
        public string etc3;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string dc;
        public string indate;
        public string update;
        public string dcdate;
        public string inuser;
        public string upuser;
        public string dcuser;
        /// <summary>
        /// insign, upsign and dcsign are null when their column is absent or holds DBNull, unlike
        /// the text fields, which get an empty string for an absent column.
        /// </summary>
        public byte[] insign;
        public byte[] upsign;
        public byte[] dcsign;
        public string incert;
        public string upcert;
        public string dccert;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;

        public IchModel(System.Data.DataRow dRc)
        {
            // colName returns null instead of throwing when the row's table lacks a column, so the
            // same constructor works on SELECTs that fetch only some of the ch_ columns.
            Func<string, object> colName = new Func<string, object>(colNm => { return !dRc.Table.Columns.Contains(colNm) ? null : dRc[colNm]; });
            // Nz maps DBNull to null so that the byte[] casts below succeed on empty blob columns.
            Func<object, object> Nz = new Func<object, object>((object data) => { return Information.IsDBNull(data) ? null : data; });

            // A missing column yields null, which Conversions.ToLong turns into 0; toyakilsu and
            // bonkumak get 0 the same way.
            this.auto = Conversions.ToLong(colName("ch_auto"));
            this.itauto = Conversions.ToLong(colName("ch_itauto"));
            // Concatenating with "" turns a null from a missing column into an empty string before
            // the trim, and every text field below follows this pattern.
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_chart"), "")));
            this.ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_ibymd"), "")));
            this.saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_saup"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_yuhyung"), "")));
            this.startymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_startymd"), "")));
            this.endymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_endymd"), "")));
            this.jabo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_jabo"), "")));
            this.kwamok = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_kwamok"), "")));
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_gubun"), "")));
            this.toyakilsu = Conversions.ToInteger(colName("ch_toyakilsu"));
            this.tetime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_tetime"), "")));
            this.simchk = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_simchk"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc2"), "")));
            this.sang = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_sang"), "")));
            this.bonkumak = Conversions.ToDouble(colName("ch_bonkumak"));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc5"), "")));
            this.etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc6"), "")));
            this.etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc7"), "")));
            this.etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc8"), "")));
            this.etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc9"), "")));
            this.etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc10"), "")));
            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dc"), "")));
            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_indate"), "")));
            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_update"), "")));
            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dcdate"), "")));
            this.inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_inuser"), "")));
            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_upuser"), "")));
            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dcuser"), "")));
            this.insign = (byte[])Nz(colName("ch_insign"));
            this.upsign = (byte[])Nz(colName("ch_upsign"));
            this.dcsign = (byte[])Nz(colName("ch_dcsign"));
            this.incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_incert"), "")));
            this.upcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_upcert"), "")));
            this.dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dccert"), "")));
            this.etc11 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc11"), "")));
            this.etc12 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc12"), "")));
            this.etc13 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc13"), "")));
            this.etc14 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc14"), "")));
            this.etc15 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc15"), "")));
        }

        /// <summary>
        /// Returns the trimmed ch_yuhyung of the first row the reader yields whose period covers
        /// ymd, or "" when no row does. An empty ch_endymd counts as open-ended. The dates are
        /// compared as strings, so they order correctly only when all are in the same fixed-width
        /// form. Example: a row starting '20240101' with end '' matches ymd '20240315'; one ending
        /// '20240301' does not.
        /// </summary>
        public static string GetYuhyung(string chart, string ibymd, string ymd)
        {
            string ReturnValue;
            string Sql = "";

            // ch_jabo < '1' is a string comparison. The query has no ORDER BY, so when several
            // rows match, the database decides which row comes first.
            Sql = string.Format(@"
SELECT ch_yuhyung FROM ich
WHERE ch_chart = '{0}'
AND ch_ibymd = '{1}'
AND ch_startymd <= '{2}'
AND (ch_endymd = '' OR ch_endymd >= '{3}')
AND ch_jabo < '1' ", SqlText.Escape(chart), SqlText.Escape(ibymd), SqlText.Escape(ymd), SqlText.Escape(ymd));

            using (MySql.Data.MySqlClient.MySqlDataReader dR = modCommon.MyReader(modCommon.myCon, Sql, modCommon.WSREC.DBDir))
            {
                if (dR.Read())
                {
                    ReturnValue = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dR["ch_yuhyung"], "")));
                }
                else
                {
                    ReturnValue = "";
                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// Walks the chart's ch_etc4 '3' periods for the given ch_etc9 from the latest start to the
        /// earliest. It extends the newest period backwards over each period that ends exactly one
        /// day before the current start. The end date always comes from the newest row.
        /// </summary>
        public static (DateTime startYmd, DateTime endYmd) GetSpecificDatePeriod(string chart, string ibYmd, string Etc9)
        {
            // Result starts with a null startymd, which CompareString treats as equal to "", so
            // the first row read is taken whole.
            IchModel Result = new IchModel();

            string Sql = $@"
SELECT ch_startymd, ch_endymd FROM ich
WHERE ch_chart = '{SqlText.Escape(chart)}'
AND ch_ibymd = '{SqlText.Escape(ibYmd)}'
AND ch_jabo < '1'
AND ch_etc4 = '3'
AND ch_etc9 = '{SqlText.Escape(Etc9)}'
ORDER BY ch_startymd DESC ";

            using (MySql.Data.MySqlClient.MySqlDataReader dR = modCommon.MyReader(modCommon.myCon, Sql, modCommon.WSREC.DBDir))
            {
                while (dR.Read())
                {
                    IchModel iR = new IchModel();
                    iR.startymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dR["ch_startymd"], "")));
                    iR.endymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dR["ch_endymd"], "")));

                    if (Operators.CompareString(Result.startymd, "", false) == 0)
                    {
                        Result = iR;
                    }
                    else
                    {
                        // Example: Result is 20240310–20240320 and the next row is
                        // 20240301–20240309. 20240310 minus one day is 20240309, which equals the
                        // row's end, so the start becomes 20240301 and the next comparison uses
                        // that start.
                        DateTime prevStartYmd = modCommon.getDate(Result.startymd);
                        DateTime ymd = modCommon.getDate(iR.endymd);

                        // A row that leaves a gap or overlaps is skipped, but later rows are still
                        // compared with the unchanged start, so an earlier row can still join if
                        // it ends the day before that start.
                        if (Operators.CompareString($"{prevStartYmd.AddDays(-1):yyyyMMdd}", $"{ymd:yyyyMMdd}", false) == 0)
                        {
                            Result.startymd = iR.startymd;
                        }
                    }
                }
            }

            return (modCommon.getDate(Result.startymd), modCommon.getDate(Result.endymd));
        }
    }
}

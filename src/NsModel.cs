/*
 * Copies one DataRow whose columns carry the ns_ prefix into a struct with one public field per
 * column. The constructor reads each column by name through small lambdas that accept absent
 * columns and database nulls, so a row from a query that selected only some columns still yields a
 * model, with the missing fields left empty. Text fields end up trimmed and never null, numeric
 * fields fall back to zero, and the three signature columns become byte arrays or null.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// 종합간호기록지
    /// </summary>
    public struct NsModel
    {
        // 기본 필드
        public long logauto;         // ns_logauto
        public string logdate;        // ns_logdate
        public string logindex;       // ns_logindex
        public long auto;           // ns_auto
        public string saup;           // ns_saup
        public string chart;          // ns_chart
        public string ibymd;          // ns_ibymd
        public string ymd;            // ns_ymd
        public int dup;            // ns_dup
        public string time;           // ns_time
        public string teymd;          // ns_teymd
        public string yuhyung;        // ns_yuhyung
        public string bscode;         // ns_bscode
        public string jinchal;        // ns_jinchal
        public string suname;         // ns_suname
        public string jumin;          // ns_jumin
        public string nurse;          // ns_nurse
        public string weymd;          // ns_weymd
        public string neyong1;        // ns_neyong1
        public string neyong2;        // ns_neyong2
        public string username;       // ns_username
        public long ntpsauto;       // ns_ntpsauto
        public string etc1;           // ns_etc1
        public string etc2;           // ns_etc2
        public string etc3;           // ns_etc3
        public string etc4;           // ns_etc4
        public string etc5;           // ns_etc5
        public string dc;             // ns_dc
        public string neyong1rtf;     // ns_neyong1rtf
        public string neyong2rtf;     // ns_neyong2rtf
        public string indate;         // ns_indate
        public string update;         // ns_update
        public string dcdate;         // ns_dcdate
        public string upuser;         // ns_upuser
        public string dcuser;         // ns_dcuser
        public byte[] insign;          // ns_insign
        public byte[] upsign;          // ns_upsign
        public byte[] dcsign;          // ns_dcsign
        public string incert;         // ns_incert
        public string upcert;         // ns_upcert
        public string dccert;         // ns_dccert
        public string etc6;           // ns_etc6
        public string etc7;           // ns_etc7
        public string etc8;           // ns_etc8
        public string etc9;           // ns_etc9
        public string etc10;          // ns_etc10
        public string shift;          // ns_shift

        /// <summary>
        /// DataRow로부터 모델을 생성
        /// </summary>
        public NsModel(System.Data.DataRow dRc)
        {
            // Zeroing the whole struct first makes every field definitely assigned before the
            // per-column reads run. A field left out of the assignments below would keep its
            // default, which is null for strings and arrays and 0 for numbers, not the empty
            // string the other text fields get.
            this = new NsModel();

            // Returns null both when the row's table has no column of that name and when the
            // column holds DBNull, so every reader below sees a single no-value case. Example: if
            // the query selected only ns_chart, getVal("ns_auto") is null and auto becomes 0.
            Func<object, object> getVal = colNm =>
            {
                if (!dRc.Table.Columns.Contains(colNm?.ToString()))
                    return null;
                return Information.IsDBNull(dRc[Conversions.ToString(colNm)]) ? null : dRc[Conversions.ToString(colNm)];
            };

            // Concatenating with an empty string turns null into "" before trimming, so string
            // fields are never null; "  A12 " becomes "A12".
            Func<object, string> getStr = colNm => Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getVal(colNm), "")));

            // Because getVal has already mapped DBNull to null, a missing or null signature
            // arrives here as null and stays null; any non-null value must be a byte[] or the cast
            // throws.
            Func<object, byte[]> getByte = data => Information.IsDBNull(data) ? null : (byte[])data;

            // Conversions.ToLong treats null as 0, but a column holding text that is not a number
            // throws instead of defaulting.
            logauto = Conversions.ToLong(getVal("ns_logauto"));
            logdate = getStr("ns_logdate");
            logindex = getStr("ns_logindex");
            auto = Conversions.ToLong(getVal("ns_auto"));
            saup = getStr("ns_saup");
            chart = getStr("ns_chart");
            ibymd = getStr("ns_ibymd");
            ymd = getStr("ns_ymd");
            // As with the other numeric fields, a missing or null dup becomes 0, which cannot be
            // told apart from a stored zero.
            dup = Conversions.ToInteger(getVal("ns_dup"));
            time = getStr("ns_time");
            teymd = getStr("ns_teymd");
            yuhyung = getStr("ns_yuhyung");
            bscode = getStr("ns_bscode");
            jinchal = getStr("ns_jinchal");
            suname = getStr("ns_suname");
            jumin = getStr("ns_jumin");
            nurse = getStr("ns_nurse");
            weymd = getStr("ns_weymd");
            neyong1 = getStr("ns_neyong1");
            neyong2 = getStr("ns_neyong2");
            username = getStr("ns_username");
            ntpsauto = Conversions.ToLong(getVal("ns_ntpsauto"));
            etc1 = getStr("ns_etc1");
            etc2 = getStr("ns_etc2");
            etc3 = getStr("ns_etc3");
            etc4 = getStr("ns_etc4");
            etc5 = getStr("ns_etc5");
            dc = getStr("ns_dc");
            neyong1rtf = getStr("ns_neyong1rtf");
            neyong2rtf = getStr("ns_neyong2rtf");
            indate = getStr("ns_indate");
            update = getStr("ns_update");
            dcdate = getStr("ns_dcdate");
            upuser = getStr("ns_upuser");
            dcuser = getStr("ns_dcuser");
            // The signature columns are the only fields kept as raw bytes, with no trimming or
            // conversion; a row without them leaves the arrays null.
            insign = getByte(getVal("ns_insign"));
            upsign = getByte(getVal("ns_upsign"));
            dcsign = getByte(getVal("ns_dcsign"));
            incert = getStr("ns_incert");
            upcert = getStr("ns_upcert");
            dccert = getStr("ns_dccert");
            etc6 = getStr("ns_etc6");
            etc7 = getStr("ns_etc7");
            etc8 = getStr("ns_etc8");
            etc9 = getStr("ns_etc9");
            etc10 = getStr("ns_etc10");
            shift = getStr("ns_shift");
        }
    }
}

/*
 * Reads rows of a lab-result table, whose name the caller passes in, into LaModel values. GetList
 * builds a SELECT from the caller's column list, the table name and an optional condition
 * fragment. It runs the query through My_SELECT on myCon and WSREC.DBDir and turns each DataRow
 * into an LaModel; GetModel keeps only the first of these. A column left out of the select list
 * leaves its field at 0, an empty string or null instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    /// <summary>
    /// 임상병리 결과테이블 Data
    /// </summary>
    public class LaData
    {
        public LaData() { }
        /// <summary>
        /// Returns the first row GetList finds, or default(LaModel) when nothing matches. That
        /// default has null strings and zero numbers, while a parsed row turns absent text columns
        /// into empty strings, so a null key marks the no-row case.
        /// </summary>
        public static LaModel GetModel(string laTbl, string fromQuery = "*", string whereQuery = null)
        {
            List<LaModel> lst = GetList(laTbl, fromQuery, whereQuery);
            return (lst.Count > 0) ? lst[0] : new LaModel();
        }
        public static List<LaModel> GetList(string laTbl, string fromQuery = "*", string whereQuery = null)
        {
            List<LaModel> lst = new List<LaModel>();

            // The fixed WHERE 1 = 1 lets a condition be appended verbatim, so whereQuery has to
            // begin with AND, ORDER BY or similar. For example " AND la_dup = 0" gives WHERE 1 = 1
            // AND la_dup = 0, and a null whereQuery returns every row of laTbl.
            string sql = $@"
    SELECT {fromQuery} FROM {laTbl}
WHERE 1 = 1 ";
            if (whereQuery != null) { sql += whereQuery; }

            // Every row is copied into a struct before the DataTable is disposed, so the returned
            // list does not depend on the table.
            var dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    lst.Add(new LaModel(dRc));
                }
            }
            dt.Dispose();

            return lst;
        }

    }

    /// <summary>
    /// 임상병리 결과테이블 구조체
    /// </summary>
    public struct LaModel
    {
        public long auto;
        public long gdauto;
        public long chauto;
        public long jyauto;
        public string key;
        public int dup;
        public string barno;
        public string yscode;
        public string subcode;
        public string submyung;
        public string chk;
        public string beginymd;
        public string finishymd;
        public string values;
        public string jungsang;
        public string chamgo;
        public string abnormal;
        public string danwi;
        public int equipno;
        public string equipcomputer;
        public int equiplink;
        public string midcode;
        public string sampletype;
        public string labs;
        public string linkno;
        public string bartype;
        public string username;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string dc;     // 부서테이블의 index
        public string indate;
        public string acdate;
        public string opdate;
        public string acuser;
        public string opuser;
        public byte[] acsign;
        public byte[] opsign;
        public string accert;
        public string opcert;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        /// <summary>
        /// Fills each field from dRc by looking up the column name with the la_ prefix. A missing
        /// column gives null, which Conversions turns into 0 for the numeric fields and the + ""
        /// concatenation turns into an empty string before trimming.
        /// </summary>
        public LaModel(DataRow dRc)
        {
            dynamic data(dynamic colNm)
            {
                return (dRc.Table.Columns.Contains(colNm)) ? dRc[colNm] : null;
            };

            // Keeps a binary column's value as it is but maps DBNull to null, so an empty
            // signature field holds null rather than DBNull. A missing column also ends up null.
            dynamic Binary2Byte(dynamic obj)
            {
                return (Information.IsDBNull(obj)) ? null : obj;
            };

            // Numeric ids are converted with VB rules, so a textual value such as "12" becomes 12.
            this.auto        = Conversions.ToLong(data("la_auto"));
            this.gdauto      = Conversions.ToLong(data("la_gdauto"));
            this.chauto      = Conversions.ToLong(data("la_chauto"));
            this.jyauto      = Conversions.ToLong(data("la_jyauto"));
            // Appending "" turns null or DBNull into an empty string and any other value into its
            // string form, so Strings.Trim receives text; " A01 " becomes "A01".
            this.key         = Strings.Trim(data("la_key") + "");
            this.dup         = Conversions.ToInteger(data("la_dup"));
            this.barno       = Strings.Trim(data("la_barno") + "");
            this.yscode      = Strings.Trim(data("la_yscode") + "");
            this.subcode     = Strings.Trim(data("la_subcode") + "");
            this.submyung    = Strings.Trim(data("la_submyung") + "");
            this.chk         = Strings.Trim(data("la_chk") + "");
            this.beginymd    = Strings.Trim(data("la_beginymd") + "");
            this.finishymd   = Strings.Trim(data("la_finishymd") + "");
            this.values      = Strings.Trim(data("la_values") + "");
            this.jungsang    = Strings.Trim(data("la_jungsang") + "");
            this.chamgo      = Strings.Trim(data("la_chamgo") + "");
            this.abnormal    = Strings.Trim(data("la_abnormal") + "");
            this.danwi       = Strings.Trim(data("la_danwi") + "");
            this.equipno     = Conversions.ToInteger(data("la_equipno"));
            this.equipcomputer = Strings.Trim(data("la_equipcomputer") + "");
            this.equiplink   = Conversions.ToInteger(data("la_equiplink"));
            this.midcode     = Strings.Trim(data("la_midcode") + "");
            this.sampletype  = Strings.Trim(data("la_sampletype") + "");
            this.labs        = Strings.Trim(data("la_labs") + "");
            this.linkno      = Strings.Trim(data("la_linkno") + "");
            this.bartype     = Strings.Trim(data("la_bartype") + "");
            this.username    = Strings.Trim(data("la_username") + "");
            this.etc1        = Strings.Trim(data("la_etc1") + "");
            this.etc2        = Strings.Trim(data("la_etc2") + "");
            this.etc3        = Strings.Trim(data("la_etc3") + "");
            this.etc4        = Strings.Trim(data("la_etc4") + "");
            this.etc5        = Strings.Trim(data("la_etc5") + "");
            this.dc          = Strings.Trim(data("la_dc") + "");
            this.indate      = Strings.Trim(data("la_indate") + "");
            this.acdate      = Strings.Trim(data("la_acdate") + "");
            this.opdate      = Strings.Trim(data("la_opdate") + "");
            this.acuser      = Strings.Trim(data("la_acuser") + "");
            this.opuser      = Strings.Trim(data("la_opuser") + "");
            // acsign and opsign stay byte arrays or null and are not trimmed or converted like the
            // text columns.
            this.acsign      = Binary2Byte(data("la_acsign"));
            this.opsign      = Binary2Byte(data("la_opsign"));
            this.accert      = Strings.Trim(data("la_accert") + "");
            this.opcert      = Strings.Trim(data("la_opcert") + "");
            this.etc6        = Strings.Trim(data("la_etc6") + "");
            this.etc7        = Strings.Trim(data("la_etc7") + "");
            this.etc8        = Strings.Trim(data("la_etc8") + "");
            this.etc9        = Strings.Trim(data("la_etc9") + "");
            this.etc10       = Strings.Trim(data("la_etc10") + "");
        }
    }
}

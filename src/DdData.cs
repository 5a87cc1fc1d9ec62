/*
 * Reads rows from a caller-named table through modCommon.My_SELECT and turns each row into a
 * DdModel value. GetList builds the SELECT text, runs it, copies every row into a model and
 * disposes the DataTable. GetModel is a thin wrapper that keeps only the first model. DdModel
 * reads each dd_-prefixed column by name, so a query that selects only some columns still yields a
 * model: absent or NULL text columns become empty strings, and absent or NULL numeric columns
 * become 0.
 */
using ConvenientLib.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class DdData
    {
        public DdData()
        {
        }

        /// <summary>
        /// Runs the same query as GetList and returns only its first model. When nothing matches it
        /// returns a default DdModel, whose string fields are null rather than the empty strings a
        /// real row would give, so callers that test for emptiness must handle both.
        /// </summary>
        public static DdModel GetModel(string ddTbl, bool hanbang, string fromQuery = "*", string whereQuery = null)
        {
            var allList = GetList(ddTbl, fromQuery, whereQuery);
            if (allList.Count > 0)
            {
                return allList[0];
            }
            else
            {
                return new DdModel();
            }
        }

        /// <summary>
        /// fromQuery is inserted as the column list and ddTbl as the table name, both as given. The
        /// fixed "WHERE 1 = 1" lets whereQuery start directly with "AND ...".
        /// </summary>
        public static List<DdModel> GetList(string ddTbl, string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<DdModel>();

            string sql = $@"
SELECT {fromQuery} FROM {ddTbl}
WHERE 1 = 1 ";

            // whereQuery is appended verbatim after the trailing space, so it must be complete SQL
            // such as "AND dd_code = 'X'". Nothing here escapes it.
            if (whereQuery != null)
            {
                sql += whereQuery;
            }
            var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new DdModel(row));
                }
            }

            // The rows have already been copied into DdModel values, so the table is no longer
            // needed once the loop ends.
            dt.Dispose();

            return list;
        }
    }


    /// <summary>
    /// A value type holding one row. Assigning or returning it copies every field.
    /// </summary>
    public struct DdModel
    {
        public DdModel(DataRow dRc)
        {
            // Returns null both when the column was not selected and when its value is DBNull, so
            // the callers below treat the two cases the same.
            object getColValue(object colNm)
            {
                if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                {
                    return null;
                }

                return Convert.IsDBNull(dRc[Conversions.ToString(colNm)]) ? null : dRc[Conversions.ToString(colNm)];
            }

            // Adding "" turns a null from getColValue into an empty string before ToString and
            // Trim. A missing dd_saup column therefore gives saup == "" and never null.
            this.saup = Strings.Trim(Conversions.ToString(getColValue("dd_saup") + ""));
            this.weibgu = Strings.Trim(Conversions.ToString(getColValue("dd_weibgu") + ""));
            this.chart = Strings.Trim(Conversions.ToString(getColValue("dd_chart") + ""));
            this.yuhyung = Strings.Trim(Conversions.ToString(getColValue("dd_yuhyung") + ""));
            this.jinchal = Strings.Trim(Conversions.ToString(getColValue("dd_jinchal") + ""));
            this.ymd = Strings.Trim(Conversions.ToString(getColValue("dd_ymd") + ""));
            this.ibymd = Strings.Trim(Conversions.ToString(getColValue("dd_ibymd") + ""));
            // Numeric fields skip the +"" step, so a missing column or a NULL value maps to 0 here.
            this.dup = Conversions.ToInteger(getColValue("dd_dup"));
            this.chojae = Strings.Trim(Conversions.ToString(getColValue("dd_chojae") + ""));
            this.gubun = Strings.Trim(Conversions.ToString(getColValue("dd_gubun") + ""));
            this.code = Strings.Trim(Conversions.ToString(getColValue("dd_code") + ""));
            this.myung = Strings.Trim(Conversions.ToString(getColValue("dd_myung") + ""));
            this.ilto = Strings.Trim(Conversions.ToString(getColValue("dd_ilto") + ""));
            this.haesu = Strings.Trim(Conversions.ToString(getColValue("dd_haesu") + ""));
            this.chongto = Strings.Trim(Conversions.ToString(getColValue("dd_chongto") + ""));
            this.yongbup = Strings.Trim(Conversions.ToString(getColValue("dd_yongbup") + ""));
            this.gupyeo = Strings.Trim(Conversions.ToString(getColValue("dd_gupyeo") + ""));
            this.yewe = Strings.Trim(Conversions.ToString(getColValue("dd_yewe") + ""));
            this.gyobu = Strings.Trim(Conversions.ToString(getColValue("dd_gyobu") + ""));
            this.username = Strings.Trim(Conversions.ToString(getColValue("dd_username") + ""));
            this.chamgo = Strings.Trim(Conversions.ToString(getColValue("dd_chamgo") + ""));
            this.hcode = Strings.Trim(Conversions.ToString(getColValue("dd_hcode") + ""));
            this.mcode = Strings.Trim(Conversions.ToString(getColValue("dd_mcode") + ""));
            // Same rule as dup but widened to long. A NULL or unselected dd_seq or dd_mcseq yields
            // 0.
            this.seq = Conversions.ToLong(getColValue("dd_seq"));
            this.mcseq = Conversions.ToLong(getColValue("dd_mcseq"));
            this.etc1 = Strings.Trim(Conversions.ToString(getColValue("dd_etc1") + ""));
            this.etc2 = Strings.Trim(Conversions.ToString(getColValue("dd_etc2") + ""));
            this.etc3 = Strings.Trim(Conversions.ToString(getColValue("dd_etc3") + ""));
            this.etc4 = Strings.Trim(Conversions.ToString(getColValue("dd_etc4") + ""));
            this.etc5 = Strings.Trim(Conversions.ToString(getColValue("dd_etc5") + ""));
            this.basis = Strings.Trim(Conversions.ToString(getColValue("dd_basis") + ""));
            this.secode = Strings.Trim(Conversions.ToString(getColValue("dd_secode") + ""));
            this.chim = Strings.Trim(Conversions.ToString(getColValue("dd_chim") + ""));
            this.hyul1 = Strings.Trim(Conversions.ToString(getColValue("dd_hyul1") + ""));
            this.hyul2 = Strings.Trim(Conversions.ToString(getColValue("dd_hyul2") + ""));
            this.hyul3 = Strings.Trim(Conversions.ToString(getColValue("dd_hyul3") + ""));
        }

        public string saup;

        public string weibgu;

        public string chart;

        public string yuhyung;

        public string jinchal;

        public string ymd;

        public string ibymd;

        public int dup;

        public string chojae;

        public string gubun;

        public string code;

        public string myung;

        public string ilto;

        public string haesu;

        public string chongto;

        public string yongbup;

        public string gupyeo;

        public string yewe;

        public string gyobu;

        public string username;

        public string chamgo;

        public string hcode;

        public string mcode;

        public long seq;

        public long mcseq;

        public string etc1;

        public string etc2;

        public string etc3;

        public string etc4;

        public string etc5;

        public string basis;

        public string secode;

        public string chim;

        public string hyul1;

        public string hyul2;

        public string hyul3;
    }
}

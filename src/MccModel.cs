/*
 * Loads code rows from mcc or hmcc, and in the same way from mce or hmce, into MccModel and
 * MceModel values. Each GetList builds a SELECT from the caller's column list and an optional
 * condition, runs it through My_SELECT and wraps each DataRow in a model. GetModel returns the
 * first model, or a default struct when there are no rows.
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
    /// MCC약속코드 Data
    /// </summary>
    public class MccData
    {
        public MccData() { }
        public static MccModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<MccModel> lst = GetList(fromQuery, whereQuery, hanbang);
            return (lst.Count > 0) ? lst[0] : new MccModel();
        }
        public static List<MccModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<MccModel> lst = new List<MccModel>();

            // hanbang only chooses the table: true reads hmcc and false reads mcc, and MccModel
            // reads the same cc_ columns either way.
            string sql = $@"
    SELECT {fromQuery} FROM {((hanbang) ? "hmcc" : "mcc")}
WHERE 1 = 1 ";
            if (whereQuery != null) { sql += whereQuery; }

            var dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    lst.Add(new MccModel(dRc));
                }
            }
            dt.Dispose();

            return lst;
        }
    }

    /// <summary>
    /// MCC약속코드 구조체
    /// </summary>
    public struct MccModel
    {
        public string mccode;       //  약속코드
        public string gubun;         // 구분
        public int dup;                // 중복번호
        public string myung;         // 약속코드 명칭
        /// <summary>
        /// Reads the cc_ columns by name; a column absent from the result gives an empty string, or
        /// 0 for dup.
        /// </summary>
        public MccModel(DataRow dRc)
        {
            dynamic data(dynamic colNm)
            {
                return (dRc.Table.Columns.Contains(colNm)) ? dRc[colNm] : null;
            };

            this.mccode = Strings.Trim(data("cc_mccode") + "");
            this.gubun = Strings.Trim(data("cc_gubun") + "");
            this.dup = Conversions.ToInteger(data("cc_dup"));
            this.myung = Strings.Trim(data("cc_myung") + "");
        }
    }

    /// <summary>
    /// MCE 약속코드 Data
    /// </summary>
    public class MceData
    {
        public MceData() { }
        public static MceModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<MceModel> lst = GetList(fromQuery, whereQuery, hanbang);
            return (lst.Count > 0) ? lst[0] : new MceModel();
        }
        /// <summary>
        /// Works like MccData.GetList but picks between hmce and mce. whereQuery is appended after
        /// WHERE 1 = 1, so it has to begin with a keyword such as AND.
        /// </summary>
        public static List<MceModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<MceModel> lst = new List<MceModel>();

            string sql = $@"
    SELECT {fromQuery} FROM {((hanbang) ? "hmce" : "mce")}
WHERE 1 = 1 ";
            if (whereQuery != null) { sql += whereQuery; }

            var dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    lst.Add(new MceModel(dRc));
                }
            }
            dt.Dispose();

            return lst;
        }
    }
}

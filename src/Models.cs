/*
 * Defines row models for two code tables. KtModel copies kt_ columns from a DataRow, and
 * LabBaseData queries the labbase table and wraps each row in a LabBaseModel. GetModel returns the
 * first of these models. Columns missing from a row leave fields empty or 0 rather than throwing.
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
    /// Mab 검체안내지 고객정보테이블
    /// </summary>
    public struct KtModel
    {
        public string code;
        public string myung;
        public string kita;
        public string username;

        /// <summary>
        /// Set to true only by the DataRow constructor, so a default KtModel reports false and can
        /// be told apart from one built from a row, even an all-blank row.
        /// </summary>
        public bool hasData;
        public KtModel(DataRow dRc)
        {
            dynamic data(dynamic colNm)
            {
                return (dRc.Table.Columns.Contains(colNm)) ? dRc[colNm] : null;
            };

            this.code = Strings.Trim(data("kt_code") + "");
            this.myung = Strings.Trim(data("kt_myung") + "");
            this.kita = Strings.Trim(data("kt_kita") + "");
            this.username = Strings.Trim(data("kt_username") + "");

            hasData = true;
        }
    }

    /// <summary>
    /// 임상병리 코드 테이블
    /// </summary>
    public class LabBaseData
    {
        public LabBaseData() { }
        /// <summary>
        /// Gives default(LabBaseModel), with null strings, when the query returns no rows.
        /// </summary>
        public static LabBaseModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<LabBaseModel> lst = GetList(fromQuery, whereQuery);
            return (lst.Count > 0) ? lst[0] : new LabBaseModel();
        }
        public static List<LabBaseModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<LabBaseModel> lst = new List<LabBaseModel>();

            // Selecting only some columns is allowed and LabBaseModel leaves the rest empty; for
            // example fromQuery "lb_code, lb_myung" yields models whose dup is 0 and whose other
            // strings are empty.
            string sql = $@"
    SELECT {fromQuery} FROM labbase
WHERE 1 = 1 ";
            if (whereQuery != null) { sql += whereQuery; }

            var dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    lst.Add(new LabBaseModel(dRc));
                }
            }
            dt.Dispose();

            return lst;
        }
    }


    public struct LabBaseModel
    {
        public string index;
        public string gubun;
        public string code;
        public string subcode;
        public int dup;
        public string myung;
        public string chamgo;
        public string enable;
        public string etc1;
        public string etc2;
        public string etc3;
        /// <summary>
        /// index is read as trimmed text, not a number; dup is the only field converted
        /// numerically.
        /// </summary>
        public LabBaseModel(DataRow dRc)
        {
            dynamic data(dynamic colNm)
            {
                return (dRc.Table.Columns.Contains(colNm)) ? dRc[colNm] : null;
            };

            this.index = Strings.Trim(data("lb_index") + "");
            this.gubun = Strings.Trim(data("lb_gubun") + "");
            this.code = Strings.Trim(data("lb_code") + "");
            this.subcode = Strings.Trim(data("lb_subcode") + "");
            this.dup = Conversions.ToInteger(data("lb_dup"));
            this.myung = Strings.Trim(data("lb_myung") + "");
            this.chamgo = Strings.Trim(data("lb_chamgo") + "");
            this.enable = Strings.Trim(data("lb_enable") + "");
            this.etc1 = Strings.Trim(data("lb_etc1") + "");
            this.etc2 = Strings.Trim(data("lb_etc2") + "");
            this.etc3 = Strings.Trim(data("lb_etc3") + "");
        }
    }
}

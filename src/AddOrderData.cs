/*
 * Reads rows of the addorder table and turns each into an AddOrderModel value. GetList builds the
 * SELECT text from a caller-supplied column list and an optional raw fragment, runs it through
 * My_SELECT on myCon and WSREC.DBDir, and wraps every returned DataRow in the struct's
 * constructor. GetModel is GetList cut down to its first row. The constructor tolerates columns
 * left out of the select list, so a narrow fromQuery still yields a usable model whose unselected
 * fields come out as 0 or an empty string.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using cspRepositories;
using System;
using static lanviNix.modCommon;
using Microsoft.Extensions.DependencyInjection;
namespace lanviNix
{
    #region AddOrderData
    public class AddOrderData
    {
        /// <summary>
        /// Runs the same query as GetList and keeps only the first row. If several rows match, the
        /// rest are discarded, so an ORDER BY in whereQuery decides which one comes back.
        /// </summary>
        public static AddOrderModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<AddOrderModel> list = GetList(fromQuery, whereQuery);

            if (list.Count > 0)
            {
                return list[0];
            }
            // With no rows this returns default(AddOrderModel): auto is 0 and every string field
            // is null. A model built from a row never has null strings, so callers can tell the
            // two apart.
            return default(AddOrderModel);
        }

        public static List<AddOrderModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<AddOrderModel> list = new List<AddOrderModel>();
            // The constant "WHERE 1 = 1" lets whereQuery be appended as-is. It must therefore
            // start with its own connector, such as " AND ad_chart = ..." or " ORDER BY ...".
            // fromQuery is placed verbatim between SELECT and FROM, so "*" or a comma list of ad_
            // columns both work.
            string sqlStr = $@"
    SELECT {fromQuery} FROM addorder
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sqlStr += whereQuery;
            }

            DataTable dt = My_SELECT(myCon, sqlStr, WSREC.DBDir);

            // An empty table skips the loop, so GetList returns an empty list rather than null.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    list.Add(new AddOrderModel(item));
                }
            }
            // Each model has already copied its converted values out of its row, so disposing the
            // table leaves the returned list intact.
            dt.Dispose();
            return list;
        }
    }

    #endregion
    #region AddOrderModel
    /// <summary>
    /// Holds one addorder row with the "ad_" prefix removed from each column name. auto is the only
    /// numeric field, and all the others are trimmed strings.
    /// </summary>
    public struct AddOrderModel
    {
        public long auto;
        public string index;
        public string chart;
        public string ymd;
        public string bscode;
        public string jinchal;
        public string chk;
        public string time;
        public string suname;
        public string username;
        public string message;
        public string dc;
        public string indate;
        public string dcdate;
        public string dcuser;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public AddOrderModel(DataRow dRc) : this()
        {
            DataRow data = dRc;
            // Looks up a column by name and yields null when the table lacks it. Indexing a
            // missing column would otherwise throw, and this check lets a partial select list be
            // passed in.
            Func<object,object > resultValue = (colNm) =>
            {
                if (!data.Table.Columns.Contains(Convert.ToString(colNm))) return null;
                return data[Convert.ToString(colNm)];
            };

            // Maps a database NULL (DBNull) to a plain null so that the string conversion below
            // treats it like an absent column.
            Func<object,object> tempData = (value) =>
            {
                if (!Microsoft.VisualBasic.Information.IsDBNull(value)) return value;
                return null;
            };

            var _auto = resultValue("ad_auto");
            var _index = resultValue("ad_index");
            var _chart = resultValue("ad_chart");
            var _ymd = resultValue("ad_ymd");
            var _bscode = resultValue("ad_bscode");
            var _jinchal = resultValue("ad_jinchal");
            var _chk = resultValue("ad_chk");
            var _time = resultValue("ad_time");
            var _suname = resultValue("ad_suname");
            var _username = resultValue("ad_username");
            var _message = resultValue("ad_message");
            var _dc = resultValue("ad_dc");
            var _indate = resultValue("ad_indate");
            var _dcdate = resultValue("ad_dcdate");
            var _dcuser = resultValue("ad_dcuser");
            var _etc1 = resultValue("ad_etc1");
            var _etc2 = resultValue("ad_etc2");
            var _etc3 = resultValue("ad_etc3");
            var _etc4 = resultValue("ad_etc4");
            var _etc5 = resultValue("ad_etc5");

            // ad_auto is converted without the DBNull filter. A missing column gives null, which
            // ToLong turns into 0.
            auto = Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(_auto);
            // Each string field follows the same pattern: DBNull becomes null, VB concatenation
            // with "" turns null into "" and any other value into its text, and Trim strips
            // surrounding spaces. For example, a stored " 12 " becomes "12", and a NULL or
            // unselected column becomes "".
            index = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_index), "")));
            chart = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_chart), "")));
            ymd = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_ymd), "")));
            bscode = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_bscode), "")));
            jinchal = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_jinchal), "")));
            chk = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_chk), "")));
            time = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_time), "")));
            suname = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_suname), "")));
            username = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_username), "")));
            message = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_message), "")));
            dc = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_dc), "")));
            indate = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_indate), "")));
            dcdate = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_dcdate), "")));
            dcuser = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_dcuser), "")));
            etc1 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_etc1), "")));
            etc2 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_etc2), "")));
            etc3 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_etc3), "")));
            etc4 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_etc4), "")));
            etc5 = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(tempData(_etc5), "")));

        }
    }
    #endregion
}

/*
 * Looks up a single mrattr row as an MrAttrModel, either by a condition the caller supplies or by
 * the name stored in a spreadsheet cell's Tag. GetModelFromSpreadTag passes the trimmed tag to
 * GetModel as an mra_name filter and selects four columns.
 */
using System;
using System.Data;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class MrAttrData
    {
        public MrAttrData()
        {
        }

        public static MrAttrModel GetModel(string fromQuery = " * ", string whereQuery = null)
        {
            MrAttrModel data;
            data = default;
            string selectQuery;
            DataTable dt;

            selectQuery = $@"
        SELECT {fromQuery} FROM mrattr
WHERE 1 = 1 ";

            if (whereQuery is not null)
                selectQuery += whereQuery;

            dt = modCommon.My_SELECT(modCommon.myCon, selectQuery, "emr");
            if (dt.Rows.Count > 0)
            {
                // Only the first row is mapped, and when there are no rows the default model is
                // returned.
                data = new MrAttrModel(dt.Rows[0]);
            }

            dt.Dispose();

            return data;
        }

        public static MrAttrModel GetModelFromSpreadTag(FpSpread spr, int row, int col)
        {
            MrAttrModel mrAttrModel;
            var name = Strings.Trim(Conversions.ToString(spr.ActiveSheet.Cells[row, col].Tag));
            // Strings.Trim turns a null tag into "", so a null or blank tag skips the query and
            // returns the default model.
            if (name == "")
                mrAttrModel = default;
            else
                mrAttrModel = GetModel("mra_code, mra_name, mra_type, mra_multiline", $"AND mra_name = '{modCommon.SqlStr(name)}'");

            return mrAttrModel;
        }
    }
}

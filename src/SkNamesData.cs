/*
 * Queries the sknames table and shapes the results for lookups and for a grid combo box. GetList
 * and GetModel take a column list and an AND-prefixed filter. GetList_Search matches words against
 * both names and keeps the newest unexpired version of each code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GrapeCity.Win.Spread.InputMan.CellType;
using Microsoft.VisualBasic;

namespace lanviNix
{
    // ReSharper disable once InconsistentNaming
    public class SkNamesData
    {
        public SkNamesData()
        {
        }

        public static SkNamesModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            // With no match this returns default, whose string fields are null and whose ilyun is
            // 0.
            return list.Count > 0 ? list[0] : default;
        }

        public static List<SkNamesModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<SkNamesModel>();
            string sql = $@"
    SELECT {fromQuery} FROM sknames
WHERE 1 = 1 ";

            if (whereQuery is not null)
            {
                sql += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new SkNamesModel(dr));
                }
            }

            dt.Dispose();
            return list;
        }
        public static List<SkNamesModel> GetList_Search(string ymd, string myung, string fromQuery = "*")
        {
            // A blank or all-space name returns an empty list without querying.
            string[] searchMyung = Strings.Split(myung, " ").Where(x => (x != "")).ToArray();
            if (searchMyung.Length == 0)
            {
                return new();
            }
            // Every word must appear in either name: "ab cd" becomes the Korean-or-English LIKE
            // pair for ab AND the same pair for cd.
            string searchStr = string.Join(" AND ", searchMyung.Select(x => $"(skn_kormyung LIKE '%{modCommon.SqlStr(x)}%' OR skn_engmyung LIKE '%{modCommon.SqlStr(x)}%')"));
            searchStr = $"({searchStr})";
            string sql = $@"
SELECT {fromQuery} FROM sknames
WHERE skn_ymd <= '{modCommon.SqlStr(ymd)}'
AND {searchStr}
ORDER BY skn_code, skn_ymd DESC";
            var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            var list = new List<SkNamesModel>();
            if (dt.Rows.Count > 0)
            {
                string maxCode = "";
                foreach (DataRow dr in dt.Rows)
                {
                    var data = new SkNamesModel(dr);
                    // Each row costs one more SkData query. The sk record's etc1 is read as a
                    // yyyyMMdd end date.
                    var getModel = SkData.GetModel("sk", "*", $"AND sk_code= '{modCommon.SqlStr(data.code)}' AND sk_ymd <= '{DateTime.Now.ToString("yyyyMMdd")}' ORDER BY sk_code ASC, sk_ymd DESC");

                    string vEndDate = getModel.etc1;

                    DateTime chk = DateTime.Now;
                    // A row is dropped when its end date is set and not after today. Because rows
                    // are ordered by code and then newest skn_ymd, only the first kept row for
                    // each code is added.
                    if (!string.IsNullOrEmpty(vEndDate) && string.CompareOrdinal(vEndDate, chk.ToString("yyyyMMdd")) <= 0)
                    {

                    }
                    else
                    {
                        if (maxCode != (data.code))
                        {
                            list.Add(new SkNamesModel(dr));
                        }

                        maxCode = data.code;
                    }
                }
            }

            dt.Dispose();
            return list;
        }

        public static GcComboBoxCellType GetComboCell_FromList(List<SkNamesModel> skNamesList)
        {
            if (skNamesList.Count == 0)
            {
                return null;
            }
            // Builds a 400 by 400 dropdown with a code column and a name column. The name is the
            // English one only when Setup84 is 'Y'.
            var cell = new clsSpread.GcComboCellController(400, 400);
            cell.ColumnAdd("코드", 50);
            cell.ColumnAdd("명칭", 350);
            foreach (var sk in skNamesList)
            {
                cell.ItemsAdd(new object[] { sk.code, modCommon.WSREC.Setup84 == "Y" ? sk.engmyung : sk.kormyung });
            }

            return cell.gcComboCellType;
        }
    }
}

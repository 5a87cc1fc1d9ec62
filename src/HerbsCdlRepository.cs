/*
 * Manages herbscdl rows, the lines belonging to one hc_code, keyed by the hcl_auto column. Save
 * writes the key back onto the model for use in the log condition, and rows can be deleted either
 * by a list of models or by parent code.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class HerbsCdlRepository
    {
        const string table = "herbscdl";

        public HerbsCdlRepository() { }

        /// <summary>
        /// Lines come back ordered by hcl_dup.
        /// </summary>
        public static List<HerbsCdlModel> GetList(string hcCode)
        {
            string str = $@"
SELECT * FROM {table}
WHERE hcl_hccode = '{SqlText.Escape(hcCode)}'
ORDER BY hcl_dup ";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<HerbsCdlModel> herbsCdlList = new List<HerbsCdlModel>();
                while (MYReader2.Read())
                    herbsCdlList.Add(new HerbsCdlModel(MYReader2));
                return herbsCdlList;
            }
        }

        public static void Save(HerbsCdlModel hcl, string userId)
        {
            // A positive Auto marks an existing row; a new row goes in with hcl_auto = 0.
            SaveLogKind saveLogKind = hcl.Auto > 0 ? SaveLogKind.Update : SaveLogKind.Insert;
            string str = $@"
INSERT {table} SET 
  hcl_auto = {hcl.Auto}
, hcl_hccode = '{SqlText.Escape(hcl.HcCode)}'
, hcl_ycode = '{SqlText.Escape(hcl.YCode)}'
, hcl_sungbun = '{SqlText.Escape(hcl.Sungbun)}'
, hcl_gagam = '{SqlText.Escape(hcl.Gagam)}'
, hcl_amount = {hcl.Amount}
, hcl_dup = {hcl.Dup}
ON DUPLICATE KEY UPDATE
hcl_auto = VALUES(hcl_auto)
,hcl_hccode = VALUES(hcl_hccode)
,hcl_ycode = VALUES(hcl_ycode)
,hcl_sungbun = VALUES(hcl_sungbun)
,hcl_amount = VALUES(hcl_amount)
,hcl_gagam = VALUES(hcl_gagam)
,hcl_dup = VALUES(hcl_dup) ";

            // The value the ref overload leaves in auto is copied back to the model, so the log
            // condition and later saves use it.
            long auto = hcl.Auto;
            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir, ref auto);
            hcl.Auto = auto;
            CsLog.Save(modCommon.WSREC.DBDir, table, saveLogKind, userId, $"AND hcl_auto = {hcl.Auto}");
        }

        public static void Delete(List<HerbsCdlModel> hcls, string userId)
        {
            // An empty list returns early, which also avoids building an empty IN () list.
            if (hcls.Count == 0)
                return;

            // Auto values are numbers, so they are joined without quotes or escaping, e.g. 3,7,12.
            string ids = string.Join(",", hcls.Select(x => x.Auto));

            CsLog.Save(modCommon.WSREC.DBDir, table, SaveLogKind.Delete, userId, $"AND hcl_auto IN ({ids})");

            string str = $@"
DELETE FROM {table}
WHERE hcl_auto IN ({ids})";

            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
        }

        public static void Delete(string hcCode, string userId)
        {
            // A null or empty code runs nothing and writes no log.
            if (!string.IsNullOrEmpty(hcCode))
            {
                CsLog.Save(modCommon.WSREC.DBDir, table, SaveLogKind.Delete, userId, $"AND hcl_hccode = '{SqlText.Escape(hcCode)}'");

                string str = $@"
DELETE FROM {table}
WHERE hcl_hccode = '{SqlText.Escape(hcCode)}' ";

                modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
            }
        }
    }
}

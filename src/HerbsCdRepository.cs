/*
 * Loads, saves and deletes herbscd records, found either by hc_code or by hc_ycode, and logs each
 * write through CsLog.Save with a condition on hc_code.
 */
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class HerbsCdRepository
    {
        private const string table = "herbscd";

        public HerbsCdRepository() { }

        /// <summary>
        /// Returns the first row with this hc_ycode, or null when none exists.
        /// </summary>
        public static HerbsCdModel GetDataFromYCode(string code)
        {
            string str = $@"
SELECT * FROM {table}
WHERE hc_ycode = '{SqlText.Escape(code)}' ";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read() ? new HerbsCdModel(MYReader2) : null;
        }

        /// <summary>
        /// Same lookup keyed on hc_code, the column the save, existence check and delete below all
        /// use.
        /// </summary>
        public static HerbsCdModel GetDataFromCode(string ysCode)
        {
            string str = $@"
SELECT * FROM {table}
WHERE hc_code = '{SqlText.Escape(ysCode)}' ";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read() ? new HerbsCdModel(MYReader2) : null;
        }

        public static void Save(HerbsCdModel hc, string userId)
        {
            // Checked before the upsert so the log records Insert only when the code was new.
            SaveLogKind saveLogKind = CodeExists(hc.Code) ? SaveLogKind.Update : SaveLogKind.Insert;
            // On a duplicate key every column is overwritten with the model's values; the subject
            // code and name are written as literals rather than VALUES(), giving the same values.
            string str = $@"
INSERT {table} SET 
  hc_code = '{SqlText.Escape(hc.Code)}'
, hc_ycode = '{SqlText.Escape(hc.YCode)}'
, hc_name = '{SqlText.Escape(hc.Name)}'
, hc_category = '{SqlText.Escape(hc.Category)}'
, hc_disease = '{SqlText.Escape(hc.Disease)}'
, hc_subjectcode = '{SqlText.Escape(hc.subjectCode)}'
, hc_subjectname = '{SqlText.Escape(hc.subjectName)}'
, hc_pack = {hc.Pack}
, hc_packs = {hc.Packs}
, hc_packcc = {hc.Packcc}
, hc_chongto = {hc.Chongto}
, hc_jungji = '{SqlText.Escape(hc.Jungji)}'
ON DUPLICATE KEY UPDATE
  hc_code = VALUES(hc_code)
, hc_ycode = VALUES(hc_ycode)
, hc_name = VALUES(hc_name)
, hc_category = VALUES(hc_category)
, hc_disease = VALUES(hc_disease)
, hc_subjectcode = '{SqlText.Escape(hc.subjectCode)}'
, hc_subjectname = '{SqlText.Escape(hc.subjectName)}'
, hc_pack = VALUES(hc_pack)
, hc_packs = VALUES(hc_packs)
, hc_packcc = VALUES(hc_packcc)
, hc_chongto = VALUES(hc_chongto)
, hc_jungji = VALUES(hc_jungji) ";

            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
            CsLog.Save(modCommon.WSREC.DBDir, table, saveLogKind, userId, $"AND hc_code = '{SqlText.Escape(hc.Code)}'");
        }

        public static bool CodeExists(string code)
        {
            string str = $@"
SELECT 1 FROM {table}
WHERE hc_code = '{SqlText.Escape(code)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read();
        }

        public static void Delete(string code, string userId)
        {
            // Logged before the DELETE so the log runs while the row is still present.
            CsLog.Save(modCommon.WSREC.DBDir, table, SaveLogKind.Delete, userId, $"AND hc_code = '{SqlText.Escape(code)}'");
            string str = $@"
DELETE FROM {table}
WHERE hc_code = '{SqlText.Escape(code)}'";
            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
        }
    }
}

/*
 * Reads and writes the emrformlist table, where rows are grouped by efl_index. Rows for one index
 * can be read, all deleted at once, or written one at a time with REPLACE INTO. GetAll reads every
 * row without a filter. Reads build one EmrFormListModel per row from the open reader.
 */
using System;
using System.Collections.Generic;

using ConvenientLib.Common.Utils;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class EmrFormListRepository
    {
        public EmrFormListRepository()
        {
        }

        /// <summary>
        /// 결과 저장, list_emr1.frm, frmEmrFormList
        /// </summary>
        /// <returns></returns>
        public static List<EmrFormListModel> GetAllByIndex(string index)
        {
            // Only efl_code and efl_name are selected, so the reader passed to the model has just
            // these two columns.
            string sql = $@"
SELECT efl_code, efl_name FROM emrformlist
WHERE efl_index = '{MySqlHelper.EscapeString(index + "")}' ";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                // The list is created before reading, so no match returns an empty list, not null.
                List<EmrFormListModel> list = new List<EmrFormListModel>();
                while (reader.Read())
                {
                    EmrFormListModel efl = new EmrFormListModel(reader);
                    list.Add(efl);
                }
                return list;
            }
        }

        /// <summary>
        /// 결과 저장, list_emr1.frm, frmEmrFormList
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool DeleteAllByIndex(string index)
        {
            // Errors are logged and reported as false, so the caller must check the return value.
            // Save, by contrast, lets exceptions propagate.
            try
            {
                string sql = $@"
DELETE FROM emrformlist
WHERE efl_index = '{MySqlHelper.EscapeString(index + "")}'";
                modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            }
            catch (Exception ex)
            {
                LogUtils.Save(ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 결과 저장, list_emr1.frm, frmEmrFormList
        /// </summary>
        /// <param name="efl"></param>
        public static void Save(EmrFormListModel efl)
        {
            // REPLACE INTO overwrites any existing row with the same key instead of failing on a
            // duplicate. Every value is escaped and quoted as text.
            var query = $@"
REPLACE INTO emrformlist(
  efl_index, efl_code, efl_name, efl_essentiality, efl_deficiency,
  efl_fidelity, efl_etc1, efl_etc2, efl_etc3, efl_etc4, 
  efl_etc5
) VALUES (
  '{MySqlHelper.EscapeString(efl.Index + "")}', '{MySqlHelper.EscapeString(efl.Code + "")}', '{MySqlHelper.EscapeString(efl.Name + "")}', '{MySqlHelper.EscapeString(efl.Essentiality + "")}', '{MySqlHelper.EscapeString(efl.Deficiency + "")}', 
  '{MySqlHelper.EscapeString(efl.Fidelity + "")}', '{MySqlHelper.EscapeString(efl.Etc1 + "")}', '{MySqlHelper.EscapeString(efl.Etc2 + "")}', '{MySqlHelper.EscapeString(efl.Etc3 + "")}', '{MySqlHelper.EscapeString(efl.Etc4 + "")}',
  '{MySqlHelper.EscapeString(efl.Etc5 + "")}'
) ";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        public static List<EmrFormListModel> GetAll()
        {
            // No WHERE or ORDER BY, so rows for all indexes come back in the server's order.
            string sql = $@" SELECT * FROM emrformlist ";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                List<EmrFormListModel> emrList = new List<EmrFormListModel>();
                while (reader.Read())
                {
                    var efl = new EmrFormListModel(reader);
                    emrList.Add(efl);
                }
                return emrList;
            }
        }
    }
}

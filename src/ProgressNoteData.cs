/*
 * Reads progress notes from the progressnote table, or from progressnotelog when isLog is true,
 * and maps each row to a ProgressNoteModel. GetModel forwards isLog, so both methods read the same
 * table.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class ProgressNoteData
    {
        public static ProgressNoteModel GetModel(
            string fromQuery = "*", 
            string whereQuery = null, 
            bool isLog = false)
        {
            List<ProgressNoteModel> dataList = GetList(fromQuery, whereQuery, isLog);

            if (dataList.Count > 0)
            {
                return dataList[0];
            }
            // An empty result gives default(ProgressNoteModel) rather than null.
            return new ProgressNoteModel();
        }

        public static List<ProgressNoteModel> GetList(
            string fromQuery = "*", 
            string whereQuery = null,
            bool isLog = false)
        {
            List<ProgressNoteModel> ret = new List<ProgressNoteModel>();

            // isLog only appends the suffix log to the table name. whereQuery follows WHERE 1 = 1
            // unchanged and so should start with AND.
            string sql = $@"
    SELECT {fromQuery} FROM progressnote{(isLog?"log":"")}
WHERE 1 = 1 ";

            if (!(whereQuery is null))
            {
                sql += whereQuery;
            }

            var dataTable = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    ret.Add(new ProgressNoteModel(dataRow));
                }
            }
            dataTable.Dispose();

            return ret;
        }
    }
}

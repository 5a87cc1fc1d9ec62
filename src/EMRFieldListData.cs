/*
 * Deletes emrfieldlist rows by efl_ecfauto and/or a raw trailing where fragment. With both
 * arguments null, no condition is added.
 */
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class EMRFieldListData
    {
        public EMRFieldListData() { }

        public static void Delete(string ecfAuto = null, string whereQuery = null)
        {
            string sql = $@"
DELETE FROM emrfieldlist
WHERE 1=1 ";
            if (ecfAuto != null) sql += $@"
AND efl_ecfauto = '{modCommon.SqlStr(ecfAuto, 0)}'";

            if (whereQuery != null) sql += whereQuery;

            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr");
        }
    }
}

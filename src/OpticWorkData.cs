/*
 * Reads, inserts, stamps and deletes optic_work rows through the shared modCommon helpers, and
 * maps the rows to OpticWorkModel. GetModel and OpticWorkExists both go through the SELECT that
 * GetList builds. Insert and OpticWorkExists escape string values with Literal before quoting them
 * into SQL, while the ow_auto key is written as a bare number.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class OpticWorkData
    {
        public static OpticWorkModel GetModel(
            string fromQuery = "*", 
            string whereQuery = null)
        {
            // With no match the caller gets a default struct: auto is 0 and every string is null,
            // not empty.
            List<OpticWorkModel> dataList = GetList(fromQuery, whereQuery);

            if (dataList.Count > 0)
            {
                return dataList[0];
            }
            return new OpticWorkModel();
        }

        public static List<OpticWorkModel> GetList(
            string fromQuery = "*", 
            string whereQuery = null)
        {
            List<OpticWorkModel> ret = new List<OpticWorkModel>();

            // The constant WHERE 1 = 1 lets whereQuery be appended as is, so it has to start with
            // AND or another clause that can follow a condition.
            string sql = $@"
    SELECT {fromQuery} FROM optic_work
WHERE 1 = 1 ";

            if (!(whereQuery is null))
            {
                sql += whereQuery;
            }

            DataTable dataTable = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    ret.Add(new OpticWorkModel(dataRow));
                }
            }

            dataTable.Dispose();

            return ret;
        }

        public static void UpdateStateToDate(long auto)
        {
            string sql = $@"
UPDATE optic_work SET
  ow_state = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
WHERE ow_auto = {auto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static bool OpticWorkExists(string gubun, string chart, string ymd)
        {
            // Selecting the constant 1 leaves every ow_ column absent, so the models are empty and
            // only the count matters. Rows written by Insert get ow_dc '0' and are counted here.
            return GetList(
                fromQuery: "1", 
                whereQuery: $"AND ow_gubun = '{Literal(gubun)}' AND ow_chart = '{Literal(chart)}' AND ow_ymd = '{Literal(ymd)}' AND ow_dc <> '1' ")
                .Count > 0;
        }

        private static string Literal(string value)
        {
            // Null stays null and is interpolated as nothing, so the SQL receives ''.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static long Insert(OpticWorkModel ow)
        {
            string sql = $@"
INSERT optic_work SET 
  ow_auto = {ow.auto}
, ow_gubun = '{Literal(ow.gubun)}'
, ow_state = '0'
, ow_ymd = '{Literal(ow.ymd)}'
, ow_chart = '{Literal(ow.chart)}'
, ow_suname = '{Literal(ow.suname)}'
, ow_sex = '{Literal(ow.sex)}'
, ow_age = '{Literal(ow.age)}'
, ow_birthday = '{Literal(ow.birthday)}'
, ow_jinchal = '{Literal(ow.jinchal)}'
, ow_bscode = '{Literal(ow.bscode)}'
, ow_dc = '0'
, ow_inuser = '{Literal(ow.inuser)}'
, ow_indate = DATE_FORMAT(now(), '%Y%m%d%H%i%s') ";

            // ow is a struct passed by value, so whatever My_EXECUTE stores through ref lands only
            // in this local copy. Callers must use the returned value.
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir, ref ow.auto);

            return ow.auto;
        }

        public static void Delete(OpticWorkModel ow)
        {
            string sql = $@"
DELETE FROM optic_work
WHERE ow_auto = {ow.auto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            // 하위 데이터 삭제
            OpticInputData.Delete(ow.auto);
        }

    }
}

/*
 * Soft-deletes and reads vs rows through modCommon helpers on the shared connection. Deletes never
 * remove rows: after a CsLog entry with the same filter they set vs_dc to '1' and stamp the time,
 * the constructor's userId and an EMR sign key. With the parameterless constructor userId stays
 * null.
 */
using ConvenientLib.Common.Sqls;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class VsRepository
    {
        private readonly string userId;

        public VsRepository()
        {
        }

        public VsRepository(string userId)
        {
            this.userId = userId;
        }

        /// <summary>
        /// 간호기록지 삭제하기
        /// </summary>
        public void DeleteOne(long auto, string emrSignAuto)
        {
            CsLog.Save(modCommon.WSREC.DBDir, "vs", SaveLogKind.Delete, userId, $"AND vs_auto = {auto}");

            // The database clock supplies vs_dcdate as a 14-digit yyyyMMddHHmmss string.
            var sql = $@"
UPDATE vs SET 
  vs_dc ='1' 
, vs_dcdate = DATE_FORMAT(Now(), '%Y%m%d%H%i%s')
, vs_dcuser = '{Escape(userId)}' 
, vs_dcsign = '{Escape(emrSignAuto)}'
WHERE vs_auto = {auto} ";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// 간호기록지 내역 삭제하기
        /// </summary>
        public void Delete(string chart, string ibymd, string ymd, string emrSignAuto)
        {
            // One filter serves both the log entry and the UPDATE, so both cover the same chart,
            // ibymd and ymd, skipping rows already marked '1'.
            var warning = $@"
AND vs_chart = '{Escape(chart)}'
AND vs_ibymd = '{Escape(ibymd)}'
AND vs_ymd = '{Escape(ymd)}'
AND vs_dc <> '1' ";
            CsLog.Save(modCommon.WSREC.DBDir, "vs", SaveLogKind.Delete, userId, warning);

            // WHERE 1=1 lets the filter, which starts with AND, be appended as is.
            var sql = $@"
UPDATE vs SET 
  vs_dc ='1'
, vs_dcdate = DATE_FORMAT(Now(), '%Y%m%d%H%i%s') 
, vs_dcuser = '{Escape(userId)}'
, vs_dcsign = '{Escape(emrSignAuto)}'
WHERE 1=1 {warning}";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }
        /// <summary>
        /// 간호기록지 비교하기
        /// </summary>
        public VsModel GetModelToCompare(long auto)
        {
            var sql = $@"
SELECT vs_saup, vs_chart, vs_ibymd, vs_ymd, vs_time, vs_teymd, vs_yuhyung, vs_bscode, vs_jinchal, vs_suname, vs_jumin, vs_nurse, vs_weymd, vs_hulap1, vs_hulap2, vs_maekbak, vs_cheon, vs_hohup, vs_weight, vs_height, vs_bmi, vs_intake, vs_urine, vs_stools, vs_fluids, vs_blood, vs_aspiration, vs_drainage, vs_vomitus, vs_username, vs_glucose, vs_spo2, vs_etc1, vs_etc2, vs_etc3, vs_etc4, vs_etc5, vs_dc, vs_etc6, vs_etc7, vs_etc8, vs_etc9, vs_etc10, vs_shift FROM vs
WHERE vs_auto = {auto}";
            using (var r = modCommon.My_Reader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                // With no matching row an empty VsModel is returned, not null.
                var vs = new VsModel();

                if (r.Read())
                {
                    // Fills vs from the current row; passed by ref so the filled value is what
                    // gets returned.
                    DataReaderEx.SetFieldsFromStruct(ref vs, r);
                }

                return vs;
            };
        }

        private static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
    }
}

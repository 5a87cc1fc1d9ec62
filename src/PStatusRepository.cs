/*
 * Reads and updates pstatus rows in the WSREC.DBDir database. GetLatestAuto finds the ps_auto key
 * of the newest open row for a chart. UpdateStatus uses such a key to write a PsStatus value and
 * edit stamps to that one row.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix {
    public class PStatusRepository {
        public PStatusRepository() {
        }
        /// <summary>
        /// Stored in ps_status as the enum's integer written as text, so Complete is '0' and
        /// CancelCompletion is '1'.
        /// </summary>
        public enum PsStatus {
            Complete,
            CancelCompletion
        }
        /// <summary>
        /// Looks only at rows for the chart whose ps_index is '0000', leaving out rows whose
        /// ps_status or ps_dc is '1'. It returns the ps_auto of the newest by ps_sdate, or 0 when
        /// none matches.
        /// </summary>
        public static long GetLatestAuto(string chart) {
            long returnValue;
            var query =
                @"
SELECT ps_auto FROM pstatus 
WHERE ps_index = '0000' 
AND ps_chart = @chart 
AND ps_status <> '1' 
AND ps_dc <> '1' 
ORDER BY ps_sdate DESC ";
            modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
            var cmd = new MySqlCommand(query, modCommon.myCon);
            cmd.Parameters.AddWithValue("@chart", chart ?? "");
            using (var dr = cmd.ExecuteReader()) {
                returnValue = Conversions.ToLong(dr.Read() ? dr["ps_auto"] : 0);
            }

            return returnValue;
        }
        /// <summary>
        /// ps_edate takes today's date from the client clock while ps_update takes the server's
        /// now() as yyyyMMddHHmmss, so the two stamps can disagree if the clocks differ.
        /// </summary>
        public static void UpdateStatus(long psAuto, string userId, PsStatus status) {
            var query =
                $@"
UPDATE pstatus SET 
  ps_status = @status
, ps_edate = '{DateTime.Today:yyyyMMdd}'
, ps_update = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, ps_upuser = @userId 
WHERE ps_auto = @psAuto ";
            modCommon.DpExecute(modCommon.myCon, query,
                                new {status = ((int)status).ToString(), userId = userId ?? "", psAuto},
                                modCommon.WSREC.DBDir);
        }
    }
}

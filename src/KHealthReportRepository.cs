/*
 * Stores report results in the khealth_report table of the WSREC.DBDir database, keyed by
 * organizationId, patientId and accessionNumber. Save first checks for that key with Exists, then
 * either updates part of the existing row or writes a complete new row.
 */
using MySql.Data.MySqlClient;

namespace lanviNix {
    public class KHealthReportRepository {
        private const string TABLE = "khealth_report";

        /// <summary>
        /// Accepts any object and escapes its ToString text, so null becomes an empty literal and
        /// non-string fields become their text form.
        /// </summary>
        private static string Escape(object value) {
            return MySqlHelper.EscapeString(value?.ToString() ?? "");
        }

        public static bool Exists(string yoyangkiho, string chart, string accessionNumber) {
            var sql = $@"
SELECT 1 FROM {TABLE}
WHERE organizationId = '{Escape(yoyangkiho)}'
AND patientId = '{Escape(chart)}'
AND accessionNumber = '{Escape(accessionNumber)}'";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir)) {
                return reader.Read();
            }
        }

        /// <summary>
        /// For an existing key, only doctor, date, time, status and conclusion are replaced.
        /// completeYn is reset to empty and updateDtime is set to the current time as
        /// yyyyMMddHHmmss. finding, impression, recommendation, studyInstanceUID and sendDtime keep
        /// their stored values. Returns true after either statement has been sent.
        /// </summary>
        public static bool Save(KHealthReportModel kr) {
            var exists = Exists(kr.OrganizationId, kr.PatientId, kr.AccessionNumber);
            if (exists) {
                var sql = $@"
UPDATE {TABLE} SET 
  reportDoctor='{Escape(kr.ReportDoctor)}'  
, reportDate='{Escape(kr.ReportDate)}'
, reportTime='{Escape(kr.ReportTime)}'
, reportStatus='{Escape(kr.ReportStatus)}'
, conclusion='{Escape(kr.Conclusion)}'
, completeYn=''
, updateDtime=DATE_FORMAT(NOW(), '%Y%m%d%H%i%s')
WHERE organizationId='{Escape(kr.OrganizationId)}'
AND patientId='{Escape(kr.PatientId)}'
AND accessionNumber='{Escape(kr.AccessionNumber)}' ";
                modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            } else {
                // A new row gets createDtime and updateDtime from the same server-side NOW()
                // format, while completeYn and sendDtime come from the model.
                var sql = $@"
REPLACE INTO {TABLE}(
  organizationId, patientId, accessionNumber, reportDoctor, reportDate, 
  reportTime, reportStatus, finding, impression, recommendation, 
  conclusion, studyInstanceUID, completeYn, sendDtime, createDtime, 
  updateDtime
) VALUES(
  '{Escape(kr.OrganizationId)}', '{Escape(kr.PatientId)}', '{Escape(kr.AccessionNumber)}', '{Escape(kr.ReportDoctor)}', '{Escape(kr.ReportDate)}',
  '{Escape(kr.ReportTime)}', '{Escape(kr.ReportStatus)}', '{Escape(kr.Finding)}', '{Escape(kr.Impression)}', '{Escape(kr.Recommendation)}', 
  '{Escape(kr.Conclusion)}', '{Escape(kr.StudyInstanceUID)}', '{Escape(kr.CompleteYn)}', '{Escape(kr.SendDtime)}', DATE_FORMAT(NOW(), '%Y%m%d%H%i%s'),
  DATE_FORMAT(NOW(), '%Y%m%d%H%i%s')
) ";
                modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            }
            return true;
        }
    }
}

/*
 * Queries and signs individual therapy records in psysingletherapy. GetBatchSignQuery builds the
 * SELECT text either for one group by ps_pgauto or for a date range. The date-range form adds an
 * optional gubun filter and a signed or unsigned filter. The private Query method runs the text on
 * the WSREC.DBDir database, and UpdateDoctorSign writes a sign reference into ps_etc7, which the
 * queries use to tell signed rows from unsigned ones.
 */
using System.Collections.Generic;
using System.Linq;
using lanviNix;

namespace lanviNix {
    public class PsySingleTherapyRepository {
        public PsySingleTherapyRepository() {
        }

        /// <summary>
        /// A positive pgAuto replaces the date, gubun and signed filters entirely. With pgAuto 0,
        /// isSigned true keeps rows whose ps_etc7 is non-empty, while false keeps rows where it is
        /// empty or NULL, so every row falls on exactly one side.
        /// </summary>
        private static string GetBatchSignQuery(string sYmd, string eYmd, string[] gubuns, bool isSigned, long pgAuto) {
            var query = @"
SELECT ps_auto, ps_pgauto, ps_dup, ps_ymd, ps_chart, ps_suname, ps_gubun, ps_yscode, ps_ysmyung,
       ps_program, ps_theme, ps_content, ps_etc7
FROM psysingletherapy
WHERE ps_cancel <> '1' ";
            if (pgAuto > 0) {
                query += @"
AND ps_pgauto = @pgAuto";
            } else {
                query += @"
AND ps_ymd >= @sYmd
AND ps_ymd <= @eYmd";
                if (gubuns is { Length: > 0 }) {
                    // Dapper expands an array bound to an IN parameter into a list of values,
                    // which is why the text has no parentheses here.
                    query += @"
AND ps_gubun IN @gubuns";
                }

                if (isSigned) {
                    query += @"
AND ps_etc7 <> ''";
                } else {
                    query += @"
AND IFNULL(ps_etc7, '') = ''";
                }
            }
            // Appended after both branches, so cancelled rows and gubun 'NN100' are left out in
            // the pgAuto case too.
            query += " AND ps_gubun NOT IN ('NN100') ";
            return query;
        }
        
        // The ps_* columns fill the model through its reader constructor; Dapper has no map for them.
        private static List<PsySingleTherapyModel> Query(string query, object param) {
            modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
            var list = new List<PsySingleTherapyModel>();
            using (var dr = Dapper.SqlMapper.ExecuteReader(modCommon.myCon, query, param))
                while (dr.Read()) list.Add(new PsySingleTherapyModel(dr));
            return list;
        }

        public static List<PsySingleTherapyModel> GetBatchSignList(long pgAuto, bool isSigned) {
            var query = GetBatchSignQuery(null, null, null, isSigned, pgAuto);
            // Only pgAuto is bound because the pgAuto form of the query references no other
            // parameter.
            return Query(query, new {pgAuto});
        }

        public static List<PsySingleTherapyModel> GetBatchSignList(string sYmd, string eYmd, string[] gubuns,
                                                                   bool isSigned) {
            var query = GetBatchSignQuery(sYmd, eYmd, gubuns, isSigned, 0);
            // Null dates become empty strings, and gubuns is referenced only when it holds at
            // least one value.
            return Query(query, new {sYmd = sYmd ?? "", eYmd = eYmd ?? "", gubuns});
        }

        /// <summary>
        /// Filling ps_etc7 makes the row count as signed for GetBatchSignList; ps_update gets the
        /// server time as yyyyMMddHHmmss.
        /// </summary>
        public static void UpdateDoctorSign(double auto, string emrDocSignAuto, string userId) {
            var query = @"
UPDATE psysingletherapy SET
  ps_etc7 = @emrDocSignAuto
, ps_updateuser = @userId
, ps_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
WHERE ps_auto = @auto";
            modCommon.DpExecute(modCommon.myCon, query,
                                new {emrDocSignAuto = emrDocSignAuto ?? "", userId = userId ?? "", auto},
                                modCommon.WSREC.DBDir);
        }
    }
}

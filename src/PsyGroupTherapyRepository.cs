/*
 * Reads pages of group therapy history for one pg_gubun value and fills in each entry's doctor
 * name. The gubun is fixed when the repository is constructed. Rows with pg_cancel '1' are
 * skipped, and results come newest date first, then by pg_auto.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using lanviNix;
using MySql.Data.MySqlClient;

namespace lanviNix {
    public class PsyGroupTherapyRepository {
        private readonly string _pgGubun;

        public PsyGroupTherapyRepository(string pgGubun) {
            _pgGubun = pgGubun;
        }

        /// <summary>
        /// limitIndex is the row offset and limitCount the page size for MySQL's LIMIT offset,
        /// count; for example, (20, 10) returns rows 21 to 30.
        /// </summary>
        public List<PsyGroupTherapyModel> GetHistories(int limitIndex, int limitCount) {
            var query = $@"
SELECT pg_auto, pg_ymd, pg_theme, pg_place, pg_host, pg_assistant, pg_jinchal, pg_etc1, pg_etc2
FROM psygrouptherapy
WHERE pg_gubun = @pgGubun
AND pg_cancel <> '1' 
ORDER BY pg_ymd DESC, pg_auto
LIMIT {limitIndex}, {limitCount}";
            // The pg_* columns fill the model through its reader constructor; Dapper has no map for them.
            modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
            var list = new List<PsyGroupTherapyModel>();
            using (var dr = Dapper.SqlMapper.ExecuteReader(modCommon.myCon, query, new {pgGubun = _pgGubun ?? ""}))
                while (dr.Read()) list.Add(new PsyGroupTherapyModel(dr));

            // One DoctorData.Find instance serves every row, and each row's doctor code and date
            // are passed to it to get the myung value.
            var finder = new DoctorData.Find(DoctorFindType.Myung);
            foreach (var model in list) {
                    model.JinchalMyung = finder.GetDoctorModel(model.Jinchal, model.Ymd).myung;
                }

            return list;
        }
    }
}

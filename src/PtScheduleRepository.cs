/*
 * Loads ptschedule rows for a date range as PtScheduleModel2 objects, skipping rows whose ps_dc is
 * '1'.
 */
using System.Collections.Generic;
using lanviNix;
using ConvenientLib.Common;

namespace lanviNix {
    public class PtScheduleRepository {
        public PtScheduleRepository() {
        }
        // The model's properties carry no column names: ps_stime maps to Stime by dropping the prefix.
        static PtScheduleRepository() {
            // The map is registered once for the whole process, before the class is first used. A
            // column without an underscore maps by its full name, because IndexOf returns -1 and
            // Substring(0) keeps the whole name. Matching ignores case.
            Dapper.SqlMapper.SetTypeMap(typeof(PtScheduleModel2), new Dapper.CustomPropertyTypeMap(typeof(PtScheduleModel2),
                (t, col) => t.GetProperty(col.Substring(col.IndexOf('_') + 1), System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)));
        }
        /// <summary>
        /// BETWEEN is inclusive at both ends, and null bounds are sent as empty strings.
        /// </summary>
        public static List<PtScheduleModel2> GetByYmdRange(string sYmd, string eYmd) {
            return (List<PtScheduleModel2>)modCommon.DpQuery<PtScheduleModel2>(
                modCommon.myCon,
                @"
SELECT * FROM ptschedule
WHERE (ps_ymd BETWEEN @sYmd AND @eYmd) 
AND ps_dc <> '1' ", new {sYmd = sYmd ?? "", eYmd = eYmd ?? ""}, modCommon.WSREC.DBDir);
        }
    }
}

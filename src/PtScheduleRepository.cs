using System.Collections.Generic;
using lanviNix;
using ConvenientLib.Common;

namespace lanviNix {
    public class PtScheduleRepository {
        public PtScheduleRepository() {
        }
        public static List<PtScheduleModel2> GetByYmdRange(string sYmd, string eYmd) {
            // BETWEEN includes both ends; cancelled rows (ps_dc '1') are excluded.
            return (List<PtScheduleModel2>)modCommon.DpQuery<PtScheduleModel2>(
                modCommon.myCon,
                @"
SELECT * FROM ptschedule
WHERE (ps_ymd BETWEEN @sYmd AND @eYmd) 
AND ps_dc <> '1' ", new {sYmd = sYmd ?? "", eYmd = eYmd ?? ""}, modCommon.WSREC.DBDir);
        }
    }
}

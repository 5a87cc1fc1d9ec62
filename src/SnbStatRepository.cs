/*
 * Clears and bulk-writes snb_stat rows in the consultdb database, one year at a time. DeleteByYear
 * removes a year's rows through modCommon.My_EXECUTE. SaveAll writes a whole collection with one
 * Dapper Execute call, which runs the REPLACE once per element. Calling DeleteByYear first leaves
 * only the newly saved rows for that year, when every model carries that year. SaveAll alone
 * replaces only rows whose keys clash and leaves the rest in place. Both methods name consultdb
 * directly rather than WSREC.DBDir.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Dapper;
using ConvenientLib.Common.Utils;
using lanviNix;

namespace lanviNix
{
    public class SnbStatRepository
    {
        public SnbStatRepository()
        {
        }

        /// <summary>
        /// 년도에 해당하는 SnbStat 모든 데이터 제거
        /// </summary>
        public static void DeleteByYear(int year)
        {
            // year is an int, so formatting it into the statement yields only digits and needs no
            // quoting or escaping.
            string sql = string.Format(@"
DELETE FROM snb_stat
WHERE ss_year = {0}", (object)year);

            modCommon.My_EXECUTE(modCommon.myCon, sql, "consultdb");
        }

        /// <summary>
        /// SnbStat 모든 데이터 일괄 저장
        /// </summary>
        public static void SaveAll(IEnumerable<SnbStatModel> ssCollection)
        {
            // Each @name binds from the matching property of each SnbStatModel. The twelve
            // numbered groups of symd, eymd, cost, chamgo, snymd, snkumak, dckumak and mikumak map
            // to properties with the suffixes 1 through 12. REPLACE makes a row whose key already
            // exists overwrite the stored one instead of failing.
            string query = @"
REPLACE INTO snb_stat
(
    ss_auto, ss_chart, ss_sex, ss_yuhyung, ss_yuhyungname,
    ss_jongbl, ss_jongblname, ss_jinchal, ss_doctor, ss_dong,
    ss_sil, ss_ibymd, ss_teymd, ss_guardianname1, ss_guardiantel1,
    ss_guardianname2, ss_guardiantel2, ss_snkind, ss_yjcost, ss_chamgo,
    ss_prevyearmicost, ss_year, ss_symd1, ss_eymd1, ss_cost1, ss_chamgo1,
    ss_snymd1, ss_snkumak1, ss_dckumak1, ss_mikumak1, ss_symd2, ss_eymd2,
    ss_cost2, ss_chamgo2, ss_snymd2, ss_snkumak2, ss_dckumak2, ss_mikumak2,
    ss_symd3, ss_eymd3, ss_cost3, ss_chamgo3, ss_snymd3, ss_snkumak3,
    ss_dckumak3, ss_mikumak3, ss_symd4, ss_eymd4, ss_cost4, ss_chamgo4,
    ss_snymd4, ss_snkumak4, ss_dckumak4, ss_mikumak4, ss_symd5, ss_eymd5,
    ss_cost5, ss_chamgo5, ss_snymd5, ss_snkumak5, ss_dckumak5, ss_mikumak5,
    ss_symd6, ss_eymd6, ss_cost6, ss_chamgo6, ss_snymd6, ss_snkumak6,
    ss_dckumak6, ss_mikumak6, ss_symd7, ss_eymd7, ss_cost7, ss_chamgo7,
    ss_snymd7, ss_snkumak7, ss_dckumak7, ss_mikumak7, ss_symd8, ss_eymd8,
    ss_cost8, ss_chamgo8, ss_snymd8, ss_snkumak8, ss_dckumak8, ss_mikumak8,
    ss_symd9, ss_eymd9, ss_cost9, ss_chamgo9, ss_snymd9, ss_snkumak9,
    ss_dckumak9, ss_mikumak9, ss_symd10, ss_eymd10, ss_cost10, ss_chamgo10,
    ss_snymd10, ss_snkumak10, ss_dckumak10, ss_mikumak10, ss_symd11,
    ss_eymd11, ss_cost11, ss_chamgo11, ss_snymd11, ss_snkumak11,
    ss_dckumak11, ss_mikumak11, ss_symd12, ss_eymd12, ss_cost12,
    ss_chamgo12, ss_snymd12, ss_snkumak12, ss_dckumak12, ss_mikumak12,
    ss_nowmiymd, ss_nowmisymd, ss_nowmicost
)
VALUES 
(
    @auto, @chart, @sex, @yuhyung, @yuhyungname,
    @jongbl, @jongblname, @jinchal, @doctor, @dong,
    @sil, @ibymd, @teymd, @guardianname1, @guardiantel1,
    @guardianname2, @guardiantel2, @snkind, @yjcost, @chamgo,
    @prevyearmicost, @year, @symd1, @eymd1, @cost1, @chamgo1,
    @snymd1, @snkumak1, @dckumak1, @mikumak1, @symd2, @eymd2,
    @cost2, @chamgo2, @snymd2, @snkumak2, @dckumak2, @mikumak2,
    @symd3, @eymd3, @cost3, @chamgo3, @snymd3, @snkumak3,
    @dckumak3, @mikumak3, @symd4, @eymd4, @cost4, @chamgo4,
    @snymd4, @snkumak4, @dckumak4, @mikumak4, @symd5, @eymd5,
    @cost5, @chamgo5, @snymd5, @snkumak5, @dckumak5, @mikumak5,
    @symd6, @eymd6, @cost6, @chamgo6, @snymd6, @snkumak6,
    @dckumak6, @mikumak6, @symd7, @eymd7, @cost7, @chamgo7,
    @snymd7, @snkumak7, @dckumak7, @mikumak7, @symd8, @eymd8,
    @cost8, @chamgo8, @snymd8, @snkumak8, @dckumak8, @mikumak8,
    @symd9, @eymd9, @cost9, @chamgo9, @snymd9, @snkumak9,
    @dckumak9, @mikumak9, @symd10, @eymd10, @cost10, @chamgo10,
    @snymd10, @snkumak10, @dckumak10, @mikumak10, @symd11,
    @eymd11, @cost11, @chamgo11, @snymd11, @snkumak11,
    @dckumak11, @mikumak11, @symd12, @eymd12, @cost12,
    @chamgo12, @snymd12, @snkumak12, @dckumak12, @mikumak12,
    @nowmiymd, @nowmisymd, @nowmicost
) ";
            // ChangeDatabase leaves the shared connection pointed at consultdb after this call.
            // Because ssCollection is an enumerable, Dapper executes the statement once per
            // element, and an empty collection writes nothing.
            modCommon.myCon.ChangeDatabase("consultdb");
            modCommon.myCon.Execute(query, ssCollection);
        }
    }

}

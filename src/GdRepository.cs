/*
 * Reads gd rows from a table named "gd" plus the gubun suffix and skips cancelled rows. Filter
 * values are bound as parameters against the cs2002 database.
 */
using cspModels.Cs2002;
using System.Collections.Generic;

namespace lanviNix
{
    public class GdRepository
    {
        public static Gd? FindByJrAuto(string gubun, double jrAuto)
        {
            string sql = $@"SELECT * FROM gd{gubun} 
      WHERE gd_jrauto = @jrAuto
      AND gd_dc <> '1' ";
            
            return modCommon.DpQueryFirst<Gd>(modCommon.myCon,sql, new { jrAuto }, "cs2002");
        }
        /// <summary>
        /// Both date bounds are inclusive under BETWEEN.
        /// </summary>
        public static List<long> FindAutoList(string gubun, string symd, string eymd, string chart)
        {
            string sql = $@"SELECT gd_auto FROM gd{gubun} 
      WHERE gd_ymd BETWEEN @symd AND @eymd
      AND gd_chart = @chart
      AND gd_dc <> '1' ";

            return ((List<long>)modCommon.DpQuery<long>(modCommon.myCon, sql, new { symd, eymd, chart }, "cs2002"));
        }
    }

}

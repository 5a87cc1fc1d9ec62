/*
 * Reads and writes rows of the dr table, keyed by dr_code, each dated by dr_ymd. Lookups filter on
 * dr_code or dr_ycode and sort newest dr_ymd first. Writes use REPLACE INTO, and deletes target
 * one code, optionally narrowed to one date. Every call goes through modCommon on the shared
 * connection.
 */
using cspModels;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class DrRepository
    {
        public DrRepository()
        {
        }

        /// <summary>
        /// Returns every dated row for one code, newest first; an unknown code gives whatever
        /// MyQuery returns for no rows.
        /// </summary>
        public static List<DrModel> GetDrList(string code)
        {
            var sql = $"SELECT * FROM dr \r\n    WHERE dr_code= '{MySqlHelper.EscapeString(code + "")}'  \r\n    ORDER BY dr_ymd DESC\r\n";
            return modCommon.MyQuery<DrModel>(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static List<DrModel> GetDrYcodeList(string yCode)
        {
            var sql = $"SELECT * FROM dr \r\n    WHERE dr_ycode= '{MySqlHelper.EscapeString(yCode + "")}'  \r\n    ORDER BY dr_ymd DESC\r\n";
            return modCommon.MyQuery<DrModel>(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static List<DrModel> GetDrCodeList()
        {
            // One row per dr_code. MAX takes the largest name and ycode by the column's ordering,
            // which need not come from the latest dr_ymd row.
            var sql = @"
SELECT dr_code, MAX(dr_myung) AS dr_myung, MAX(dr_ycode) AS dr_ycode 
FROM dr
GROUP BY dr_code
";
            return modCommon.MyQuery<DrModel>(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static DrModel GetDr(string code)
        {
            var sql = $"SELECT * FROM dr \r\n    WHERE dr_code= '{MySqlHelper.EscapeString(code + "")}'  \r\n    ORDER BY dr_ymd DESC\r\n";
            // The DESC order puts the row with the latest dr_ymd first for MyQueryOne.
            return modCommon.MyQueryOne<DrModel>(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Returns a boxed bool. The value is true if any row exists for the code, false otherwise.
        /// </summary>
        public static object DrExsits(string code)
        {
            var sql = $"SELECT * FROM dr \r\n    WHERE dr_code= '{MySqlHelper.EscapeString(code + "")}'  \r\n    ORDER BY dr_ymd DESC\r\n";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                if (reader.Read())
                {
                    return true;
                }

                return false;
            }
        }

        public static void save(DrModel dr)
        {
            // Text fields are escaped and quoted. Numeric fields are written unquoted from their
            // string form, so each must format as a valid SQL number.
            var sql = $@" REPLACE INTO dr 
      ( 
dr_code, dr_ymd, dr_ycode, dr_skcode, dr_myung, dr_ibsu, dr_sjumsu, dr_jjumsu, dr_pcent,
dr_avg, dr_down, dr_up, dr_jumdanga, dr_ljumdanga, dr_bokumak, dr_boninkumak, dr_username, dr_yul,
dr_ojumsu, dr_opcent, dr_oavg, dr_odown, dr_oup, dr_ojumdanga, dr_oljumdanga,
dr_obokumak, dr_oboninkumak, dr_oyul 
) 
VALUES 
( 
  
'{MySqlHelper.EscapeString(dr.Code + "")}', '{MySqlHelper.EscapeString(dr.Ymd + "")}', '{MySqlHelper.EscapeString(dr.Ycode + "")}', '{MySqlHelper.EscapeString(dr.Skcode + "")}', '{MySqlHelper.EscapeString(dr.Myung + "")}', '{MySqlHelper.EscapeString(dr.Ibsu + "")}', {dr.Sjumsu}, {dr.Jjumsu}, {dr.Pcent}, 
 {dr.Avg}, {dr.Down}, {dr.Up}, {dr.Jumdanga}, {dr.Ljumdanga}, {dr.Bokumak}, {dr.Boninkumak}, '{MySqlHelper.EscapeString(dr.Username + "")}', {dr.Yul}, 
 {dr.Ojumsu}, {dr.Opcent}, {dr.Oavg}, {dr.Odown}, {dr.Oup}, {dr.Ojumdanga}, {dr.Oljumdanga}, 
 {dr.Obokumak}, {dr.Oboninkumak}, {dr.Oyul} 
 ) ";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static void DeleteOne(string drcode, string ymd)
        {
            // Removes only the row for this code and date, unlike Delete, which removes the code's
            // whole history.
            var sql = $@" DELETE FROM dr 
      WHERE dr_code = '{MySqlHelper.EscapeString(drcode + "")}' 
      And dr_ymd = '{MySqlHelper.EscapeString(ymd + "")}' ";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static void Delete(string drcode)
        {
            var sql = $@" DELETE FROM dr 
      WHERE dr_code = '{MySqlHelper.EscapeString(drcode + "")}' ";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }
    }
}

/*
 * Builds a text block from ondutyto rows for a given day and the day after. It reads the rows with
 * odto_dc '0' for either date, ordered by date and then name. Each row adds a header line with the
 * formatted date and name, then a line with its odto_ingye text. All lines are joined with CRLF,
 * so no rows give an empty string.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
namespace lanviNix {
    public class OnDutyToRepository
    {
        public static string GetInsuText(string ymd)
        {
            // Gets the next day by adding one day to the parsed ymd; AddDays handles the rollover
            // into a new month or year.
            var sDate = modCommon.getDate(ymd, DateTime.MinValue);
            sDate = sDate.AddDays(1);
            var eYmd = sDate.ToString("yyyyMMdd");
            var query =
                "\r\nSELECT odto_ymd, odto_name, odto_ingye \r\nFROM ondutyto\r\nWHERE odto_ymd IN (@ymd, @eYmd)\r\nAND odto_dc = '0' \r\nORDER BY odto_ymd, odto_name";
            List<string> returnValue = new();
            modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
            using var cmd = new MySqlCommand(query, modCommon.myCon);
            cmd.Parameters.AddWithValue("@ymd", ymd ?? "");
            cmd.Parameters.AddWithValue("@eYmd", eYmd);
            using var dr = cmd.ExecuteReader();
            if(dr.HasRows) {
                while (dr.Read()) {
                    var temp = new OnDutyToModel(dr);
                    // The yyyyMMdd value is passed through modCommon.sFormat with the pattern
                    // '0000-00-00' for display.
                    returnValue.Add($"【 {modCommon.sFormat(temp.Ymd, "0000-00-00")} - {temp.Name} 】");
                    returnValue.Add(temp.Ingye);
                }
            }

            return string.Join("\r\n", returnValue.ToArray());
        }
    }
}

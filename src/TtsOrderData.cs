/*
 * Static access to the ttsorder table, all through modCommon.myCon and WSREC.DBDir. GetList pastes
 * the column list and a raw WHERE fragment into a SELECT and wraps each row in a TtsOrderModel,
 * and GetModel keeps only the first. Insert writes one row as an upsert, and Delete removes rows
 * matched by a raw fragment.
 */
using System.Collections.Generic;
using System.Data;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class TtsOrderData
    {
        public TtsOrderData()
        {
        }

        public static TtsOrderModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var models = GetList(fromQuery, whereQuery);
            // No match yields a default struct whose fields are null, not "".
            if (models.Count <= 0)
                return new TtsOrderModel();

            return models[0];
        }

        public static List<TtsOrderModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var result = new List<TtsOrderModel>();


            // The fixed "1 = 1" lets whereQuery be appended as is, so it must begin with a
            // connector, as in "AND tts_chart = '1'".
            var sqls = $@"
    SELECT {fromQuery} FROM ttsorder
WHERE 1 = 1 ";

            if ((whereQuery + "") != "")
                sqls += whereQuery;
        
            DataTable dbTable = modCommon.My_SELECT(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
            if (dbTable.Rows.Count > 0)
            {
                foreach (DataRow dRc in dbTable.Rows)
                    result.Add(new TtsOrderModel(dRc));
            }

            dbTable.Dispose();
            return result;
        }

        public static object Insert(string time = null, string chart = null, string suname = null, string ymd = null, string jinchal = null, string jinchalmyung = null, string etc1 = null, string etc2 = null, string etc3 = null, string etc4 = null)
        {
            // An empty time is left unquoted so MySQL evaluates now() itself, giving a 14-digit
            // yyyyMMddHHmmss string; any other value is escaped and quoted.
            time = (time + "") == "" ? "DATE_FORMAT(now(), '%Y%m%d%H%i%s')" : $"'{EscapeValue(time)}'";

            // A null argument is interpolated as nothing, so it is stored as '' rather than SQL
            // NULL.
            var sqls = $@"
INSERT ttsorder SET 
  tts_time = {time}
, tts_chart = '{EscapeValue(chart)}'
, tts_suname = '{EscapeValue(suname)}'
, tts_ymd = '{EscapeValue(ymd)}'
, tts_jinchal = '{EscapeValue(jinchal)}'
, tts_jinchalmyung = '{EscapeValue(jinchalmyung)}'
, tts_etc1 = '{EscapeValue(etc1)}'
, tts_etc2 = '{EscapeValue(etc2)}'
, tts_etc3 = '{EscapeValue(etc3)}'
, tts_etc4 = '{EscapeValue(etc4)}'
ON DUPLICATE KEY UPDATE
  tts_time = VALUES(tts_time)
, tts_chart = VALUES(tts_chart)
, tts_suname = VALUES(tts_suname)
, tts_ymd = VALUES(tts_ymd)
, tts_jinchal = VALUES(tts_jinchal)
, tts_jinchalmyung = VALUES(tts_jinchalmyung)
, tts_etc1 = VALUES(tts_etc1)
, tts_etc2 = VALUES(tts_etc2)
, tts_etc3 = VALUES(tts_etc3)
, tts_etc4 = VALUES(tts_etc4) ";
             
        
            modCommon.My_EXECUTE(modCommon.myCon, sqls, modCommon.WSREC.DBDir);

            return 0;
        }

        public static void Delete(string whereQuery)
        {
            // With an empty whereQuery the condition is just 1=1, and every row in ttsorder is
            // deleted.
            var sqls = $@"
DELETE FROM ttsorder 
WHERE 1=1 
{whereQuery}";
        
            modCommon.My_EXECUTE(modCommon.myCon, sqls, modCommon.WSREC.DBDir);
        }

        private static string EscapeValue(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
    }
}

/*
 * Inserts one row into brsmslist from a BrsmslistModel, escaping every value. NULL is sent for
 * sms_auto so the database assigns it.
 */
using cspModels.Cs2002;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class BrsmslistRepository
    {
        public BrsmslistRepository()
        {
        }

        /// <summary>
        /// Takes an object so that non-string fields are passed through ToString before escaping. A
        /// null value ends up as ''.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value.ToString());
        }

        public static void Save(BrsmslistModel sms, ref long smsAuto)
        {
            string query = $@"
INSERT INTO brsmslist (
  sms_auto, sms_saup, sms_sendymd, sms_reserve, sms_chart,
  sms_name, sms_hptel, sms_msg, sms_regymd, sms_sender,
  sms_sendtel, sms_click, sms_center
) VALUES (
  NULL, '{EscapeSql(sms.Saup)}', '{EscapeSql(sms.Sendymd)}', '{EscapeSql(sms.Reserve)}', '{EscapeSql(sms.Chart)}', 
  '{EscapeSql(sms.Name)}', '{EscapeSql(sms.Hptel)}', '{EscapeSql(sms.Msg)}', '{EscapeSql(sms.Regymd)}', '{EscapeSql(sms.Sender)}',
  '{EscapeSql(sms.Sendtel)}', '{EscapeSql(sms.Click)}', '{EscapeSql(sms.Center)}' ) ";

            // The caller's smsAuto is handed to My_EXECUTE by reference.
            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir, ref smsAuto);
        }
    }
}

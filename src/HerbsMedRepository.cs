/*
 * Returns the name for an ingredient code: null for a null or empty code, an empty string when no
 * herbsmed row matches.
 */
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class HerbsMedRepository
    {
        public HerbsMedRepository() { }

        public static string GetSungbunName(string sungbun)
        {
            if (Operators.CompareString(sungbun, "", false) == 0)
                return null;
            string str = $"SELECT hm_name FROM herbsmed WHERE hm_sungbun = '{SqlText.Escape(sungbun)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return Conversions.ToString(MYReader2.Read() ? MYReader2["hm_name"] : "");
        }
    }
}

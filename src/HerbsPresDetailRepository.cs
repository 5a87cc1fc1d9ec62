/*
 * Loads the herbspresdetails rows for a subject code whose inclusive hpd_symd to hpd_eymd range
 * covers the given date, e.g. 20240115 matches a row running from 20240101 to 20241231.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace lanviNix
{
    public class HerbsPresDetailRepository
    {
        private const string table = "herbspresdetails";

        public HerbsPresDetailRepository() { }

        public static List<HerbsPresDetailModel> GetListFromCode(string code, string ymd)
        {
            string str = $@"
SELECT * FROM {table}
WHERE hpd_subjectcode = '{SqlText.Escape(code)}'
AND hpd_symd <= '{SqlText.Escape(ymd)}'
AND hpd_eymd >= '{SqlText.Escape(ymd)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<HerbsPresDetailModel> herbsPresDetailList = new List<HerbsPresDetailModel>();
                while (MYReader2.Read())
                    herbsPresDetailList.Add(new HerbsPresDetailModel(MYReader2));
                return herbsPresDetailList;
            }
        }
    }
}

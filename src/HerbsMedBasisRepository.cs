/*
 * Looks up herbsmedbasis rows by code, ingredient or site, most of them limited to rows whose
 * hmb_symd to hmb_eymd range covers today or a given yyyyMMdd date.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class HerbsMedBasisRepository
    {
        public HerbsMedBasisRepository() { }

        public static (string name, string medName) GetNames(string yCode)
        {
            // Empty or null codes give (null, null) without a query; the same pair is returned
            // when no row is in range.
            if (string.IsNullOrEmpty(yCode))
                return (null, null);

            // The range bounds are 8-digit dates, compared with today as yyyyMMdd.
            string str = $@"
SELECT hmb_name, hmb_medname FROM herbsmedbasis
WHERE hmb_ycode = '{SqlText.Escape(yCode)}'
AND hmb_symd <= DATE_FORMAT(now(), '%Y%m%d')
AND hmb_eymd >= DATE_FORMAT(now(), '%Y%m%d') ";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                return MYReader2.Read() ? (Conversions.ToString(MYReader2["hmb_name"]), Conversions.ToString(MYReader2["hmb_medname"])) : (null, null);
            }
        }

        public static Dictionary<string, string> GetNameDict(IEnumerable<string> yCodes)
        {
            // Today is formatted from the client clock here, while GetNames and GetData use the
            // database server's now().
            string str = $@"
SELECT hmb_ycode, hmb_name FROM herbsmedbasis
WHERE hmb_ycode IN ('{string.Join("','", yCodes.Select(x => SqlText.Escape(x)))}')
AND hmb_symd <= '{Strings.Format(DateAndTime.Now, "yyyyMMdd")}'
AND hmb_eymd >= '{Strings.Format(DateAndTime.Now, "yyyyMMdd")}'
GROUP BY hmb_ycode ";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                while (MYReader2.Read())
                    dictionary.Add(Conversions.ToString(MYReader2["hmb_ycode"]), Conversions.ToString(MYReader2["hmb_name"]));
                return dictionary;
            }
        }

        /// <summary>
        /// Returns the site name of the first matching row, or an empty string when no row matches.
        /// </summary>
        public static string GetSiteName(string site)
        {
            string str = $"SELECT hmb_sitename FROM herbsmedbasis WHERE hmb_site = '{SqlText.Escape(site)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return Conversions.ToString(MYReader2.Read() ? MYReader2["hmb_sitename"] : "");
        }

        /// <summary>
        /// Returns every basis row for this ingredient that is valid today, sorted by name in
        /// memory after reading.
        /// </summary>
        public static List<HerbsMedBasisModel> GetDatasFromSungbun(string sungbun)
        {
            string str = $@"
SELECT hmb_ycode, hmb_symd, hmb_eymd, hmb_name, hmb_site,
       hmb_sitename, hmb_content, hmb_danwi 
FROM herbsmedbasis 
WHERE hmb_symd <= DATE_FORMAT(now(), '%Y%m%d')
AND hmb_eymd >= DATE_FORMAT(now(), '%Y%m%d')
AND hmb_sungbun = '{SqlText.Escape(sungbun)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<HerbsMedBasisModel> herbsMedBasisList = new List<HerbsMedBasisModel>();
                while (MYReader2.Read())
                    herbsMedBasisList.Add(new HerbsMedBasisModel(MYReader2));
                return herbsMedBasisList.OrderBy(x => x.Name).ToList();
            }
        }

        public static HerbsMedBasisModel GetData(string yCode)
        {
            // An empty date means the query compares against today on the server.
            return GetData(yCode, "");
        }

        public static HerbsMedBasisModel GetData(string yCode, string ymd)
        {
            // CompareString treats null like "", so both become the server's today expression,
            // inserted unquoted; any other date is escaped and quoted as a literal.
            ymd = Operators.CompareString(ymd, "", false) == 0 ? "DATE_FORMAT(now(), '%Y%m%d')" : $"'{SqlText.Escape(ymd)}'";
            string str = $@"
SELECT * FROM herbsmedbasis 
WHERE hmb_symd <= {ymd}
AND hmb_eymd >= {ymd}
AND hmb_ycode = '{SqlText.Escape(yCode)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                return MYReader2.Read() ? new HerbsMedBasisModel(MYReader2) : null;
            }
        }
    }
}

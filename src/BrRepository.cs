/*
 * Reads code lists from the br table in cs2002 as (code, name) pairs. Only seven-character codes
 * that start with "07" and whose br_mcode is not '1' are read, and the "07" prefix is removed from
 * each code. One list leaves out codes that start with "07j"; the other contains only those codes.
 */
using cspModels.Cs2002;
using Dapper;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class BrRepository
    {
        public BrRepository()
        {
        }

        /// <summary>
        /// MID(br_code, 3) drops the first two characters, so '07j1234' becomes 'j1234'. Any
        /// chamgoType other than the first label selects the '07j' codes. Null names become empty
        /// strings, and all names are trimmed.
        /// </summary>
        private static List<(string code, string myung)> GetChamgoTuples(string chamgoType)
        {
            var tuples = new List<(string code, string myung)>();

            var query =
@"
SELECT MID(br_code, 3) code, br_myung FROM br 
WHERE br_code LIKE '07%'
AND length(br_code) = 7
AND br_mcode <> '1'";

            switch (chamgoType)
            {
                case "명세서":
                    query += @"
AND br_code NOT LIKE '07j%' ";
                    break;
                default:
                    query += @"
AND br_code LIKE '07j%' ";
                    break;
            }

            query += @"
ORDER BY br_code ";

            var brs = modCommon.DpQuery<Br>(modCommon.myCon, query, null, "cs2002").ToList();

            if (brs.Count > 0)
            {
                brs.ForEach(br => tuples.Add((br.Code, Strings.Trim(br.Myung ?? ""))));
            }

            return tuples;
        }

        public static List<(string code, string myung)> GetMyungseTuples()
        {
            return GetChamgoTuples("명세서");
        }

        public static List<(string code, string myung)> GetJinryoTuples()
        {
            return GetChamgoTuples("진료내역");
        }
    }
}

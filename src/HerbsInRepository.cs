/*
 * Stores purchase records in herbsin, keyed by hi_auto, and queries them by date and code. The
 * date and code lists count only rows with hi_out = '0', the same filter
 * HerbsCalcRepository.GetUpperPrice uses for its average price.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class HerbsInRepository
    {
        public HerbsInRepository() { }

        public static bool Save(HerbsInModel hi, string userId)
        {
            // A positive Auto means an existing row is updated; a new row is inserted with hi_auto
            // = 0.
            SaveLogKind saveLogKind = hi.Auto > 0 ? SaveLogKind.Update : SaveLogKind.Insert;
            string str = $@"
INSERT herbsin SET 
  hi_auto = {hi.Auto}
, hi_ycode = '{SqlText.Escape(hi.Ycode)}'
, hi_ymd = '{SqlText.Escape(hi.Ymd)}'
, hi_out = '{SqlText.Escape(hi.Out)}'
, hi_amount = {hi.Amount}
, hi_kumak = {hi.Kumak}
ON DUPLICATE KEY UPDATE
  hi_ycode = VALUES(hi_ycode)
, hi_ymd = VALUES(hi_ymd)
, hi_out = VALUES(hi_out)
, hi_amount = VALUES(hi_amount)
, hi_kumak = VALUES(hi_kumak) ";
            // The value the ref overload leaves in auto is written back to the model before it is
            // used in the log condition.
            long auto = hi.Auto;
            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir, ref auto);
            hi.Auto = auto;
            CsLog.Save(modCommon.WSREC.DBDir, "herbsin", saveLogKind, userId, $"AND hi_auto = {hi.Auto}");
            return true;
        }

        /// <summary>
        /// With no code filter, returns purchase dates across all codes.
        /// </summary>
        public static List<string> GetPurchaseDates()
        {
            return GetPurchaseDates(null);
        }

        public static List<string> GetPurchaseDates(IEnumerable<string> yCodes)
        {
            // Only rows with hi_out = '0' count, and GROUP BY hi_ymd leaves each date once.
            string str = @"
SELECT hi_ymd FROM herbsin
WHERE hi_out = '0' ";
            // The code filter is added only for a non-null, non-empty sequence; otherwise every
            // code is included.
            if (yCodes != null && yCodes.Count() > 0)
                str += $@"
AND hi_ycode IN ('{string.Join("','", yCodes.Select(x => SqlText.Escape(x)))}')";
            str += @"
GROUP BY hi_ymd";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<string> stringList = new List<string>();
                while (MYReader2.Read())
                    stringList.Add(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(MYReader2["hi_ymd"]));
                return stringList;
            }
        }

        /// <summary>
        /// Returns each distinct code with a hi_out = '0' purchase, limited to the given codes when
        /// any are passed.
        /// </summary>
        public static List<string> GetYodes(IEnumerable<string> searchedYCodes)
        {
            string str = @"
SELECT hi_ycode FROM herbsin
WHERE hi_out = '0' ";
            if (searchedYCodes != null && searchedYCodes.Count() > 0)
                str += $@"
AND hi_ycode IN ('{string.Join("','", searchedYCodes.Select(x => SqlText.Escape(x)))}')";
            str += @"
GROUP BY hi_ycode";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<string> stringList = new List<string>();
                while (MYReader2.Read())
                    stringList.Add(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(MYReader2["hi_ycode"]));
                return stringList;
            }
        }

        public static void Delete(long hiAuto)
        {
            // Deletes a single row by its key and writes no CsLog entry.
            string str = $@"
DELETE FROM herbsin
WHERE hi_auto = '{hiAuto}'";
            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
        }

        public static List<HerbsInModel> GetListFromYCode(string yCode)
        {
            // Passing null for both dates skips the date filter, so every purchase for the code is
            // returned.
            return GetList(null, null, yCode);
        }

        public static List<HerbsInModel> GetList(string ymd)
        {
            // Passing the same date twice makes the query use an equality match below.
            return GetList(ymd, ymd, null);
        }

        public static List<HerbsInModel> GetList(string sYmd, string eYmd, string yCode)
        {
            string str = @"
SELECT * FROM herbsin 
WHERE 1=1 ";
            // The date filter applies when either bound is given; equal bounds become a single-day
            // match, otherwise an inclusive range.
            if (!string.IsNullOrEmpty(sYmd) || !string.IsNullOrEmpty(eYmd))
            {
                if (sYmd == eYmd)
                    str += $@"
AND hi_ymd = '{SqlText.Escape(sYmd)}' ";
                else
                    str += $@"
AND hi_ymd >= '{SqlText.Escape(sYmd)}'
AND hi_ymd <= '{SqlText.Escape(eYmd)}'";
            }
            // A null or empty code leaves all codes in; results are ordered by code.
            if (!string.IsNullOrEmpty(yCode))
                str += $@"
AND hi_ycode = '{SqlText.Escape(yCode)}'";
            str += @"
ORDER BY hi_ycode ";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<HerbsInModel> herbsInList = new List<HerbsInModel>();
                while (MYReader2.Read())
                    herbsInList.Add(new HerbsInModel(MYReader2));
                return herbsInList;
            }
        }
    }
}

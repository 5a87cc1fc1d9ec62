/*
 * Builds a dictionary for one chart that holds the newest non-cancelled fixedform row in each
 * category, where the category comes from the first letter of ff_gubun. Both methods run the same
 * scan: each row becomes a model, is mapped to a category name or skipped, and is kept only if its
 * date plus time sorts after the row already stored. GetLatestDict filters by admission date and
 * an upper visit date. GetLatestDictbyWe instead uses a one-year visit window that ends at the
 * given date.
 */
using System;
using System.Collections.Generic;
using cspModels;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class FixedFormRepository
    {
        public static Dictionary<string, FixedFormModel> GetLatestDict(string chart, string ibymd, string ymd) => GetLatestDict(chart, ibymd, null, ymd);

        /// <summary>
        /// A blank fymd takes the value of ibymd, so both bounds on ff_ibymd become equal and only
        /// that exact admission date matches. For example, ibymd "20240301" gives ff_ibymd between
        /// "20240301" and "20240301". If ibymd is empty as well, neither bound is added.
        /// </summary>
        public static Dictionary<string, FixedFormModel> GetLatestDict(string chart, string ibymd, string? fymd, string ymd)
        {
            if (string.IsNullOrWhiteSpace(fymd)) fymd = ibymd;

            string sql = $@" 
SELECT ff_gubun, ff_ymd, ff_time, ff_score, ff_sebugubun, ff_painfps, ff_field1
FROM fixedform
WHERE ff_chart = '{Esc(chart)}'";

            if (!string.IsNullOrEmpty(ibymd))
            {
                sql += $" And ff_ibymd <= '{Esc(ibymd)}' ";
            }

            if (!string.IsNullOrEmpty(fymd))
            {
                sql += $"And ff_ibymd >= '{Esc(fymd)}' ";
            }

            sql += @$" And ff_ymd <= '{Esc(ymd)} ' 
And ff_dc <> '1' ";


            using MySqlDataReader Reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            Dictionary<string, FixedFormModel> resultDict = new Dictionary<string, FixedFormModel>();

            while (Reader.Read())
            {
                FixedFormModel fixedFormModel = new FixedFormModel(Reader);
                string NameOrg = "";
                // Letters B to G each map to a fixed category name, and any other first letter
                // falls to default, which skips the row.
                switch (Strings.Left(fixedFormModel.Gubun, 1))
                {
                    // Only one A code counts. With FixedForm_FallGubun "2" only "A1_2" is kept;
                    // otherwise only "A1" is kept. Every other A row reaches continue, which moves
                    // on to the next reader row rather than just leaving the switch.
                    case "A":
                        NameOrg = "낙상";
                        if (modCommon.BaseListR.FixedForm_FallGubun == "2")
                        {
                            if (fixedFormModel.Gubun == "A1_2")
                            {
                                break;
                            }
                        }
                        else if(fixedFormModel.Gubun == "A1")
                        {
                            break;
                        }
                        continue;
                    case "B":
                        NameOrg = "욕창";
                        break;
                    case "C":
                        NameOrg = "통증";
                        break;
                    case "D":
                        NameOrg = "MMSE";
                        break;
                    case "E":
                        NameOrg = "GDS";
                        break;
                    case "F":
                        NameOrg = "CDR";
                        break;
                    case "G":
                        NameOrg = "폐렴";
                        break;
                    default:
                        continue;
                }

                FixedFormModel OldRow = null;

                // Ymd and Time are joined and compared ordinally, so "20240105"+"0930" loses to
                // "20240105"+"1415". On an exact tie the row read first stays. The ordering is
                // only chronological while both fields are fixed-width digit strings.
                if (!resultDict.TryGetValue(NameOrg, out OldRow) || string.CompareOrdinal(OldRow.Ymd + OldRow.Time, (fixedFormModel.Ymd + fixedFormModel.Time)) < 0)
                {
                    resultDict[NameOrg] = fixedFormModel;
                }
            }

            return resultDict;
        }

        public static Dictionary<string, FixedFormModel> GetLatestDictbyWe(string chart, string ymd)
        {

            // ymd is read as yyyyMMdd, and a value that is not a valid date makes DateTime.Parse
            // throw. Going back one year from "20240229" gives "20230228", because AddYears clamps
            // the day.
            DateTime NDate = DateTime.Parse(Strings.Left(ymd, 4) + "-" + Strings.Mid(ymd, 5, 2) + "-" + Strings.Mid(ymd, 7, 2));
            NDate = NDate.AddYears(-1);
            string ymd2 = NDate.ToString("yyyyMMdd");

            string sql = $@" 
SELECT ff_gubun, ff_ymd, ff_time, ff_score, ff_sebugubun, ff_painfps, ff_field1
FROM fixedform
WHERE ff_chart = '{Esc(chart)}'";


            // Both ends of the visit-date window are inclusive, and there is no admission-date
            // condition here.
            sql += $" And (ff_ymd >= '{ymd2}' AND ff_ymd <= '{Esc(ymd)}')  ";


            sql += @$"
And ff_dc <> '1' ";


            using MySqlDataReader Reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            Dictionary<string, FixedFormModel> resultDict = new Dictionary<string, FixedFormModel>();

            while (Reader.Read())
            {
                FixedFormModel fixedFormModel = new FixedFormModel(Reader);
                string NameOrg = "";

                // The category mapping and the A-code rule match GetLatestDict, so a change to one
                // switch has to be made in both.
                switch (Strings.Left(fixedFormModel.Gubun, 1))
                {
                    case "A":
                        NameOrg = "낙상";
                        if (modCommon.BaseListR.FixedForm_FallGubun == "2")
                        {
                            if (fixedFormModel.Gubun == "A1_2")
                            {
                                break;
                            }
                        }
                        else if(fixedFormModel.Gubun == "A1")
                        {
                            break;
                        }
                        continue;
                    case "B":
                        NameOrg = "욕창";
                        break;
                    case "C":
                        NameOrg = "통증";
                        break;
                    case "D":
                        NameOrg = "MMSE";
                        break;
                    case "E":
                        NameOrg = "GDS";
                        break;
                    case "F":
                        NameOrg = "CDR";
                        break;
                    case "G":
                        NameOrg = "폐렴";
                        break;
                    default:
                        continue;
                }

                FixedFormModel OldRow = null;

                if (!resultDict.TryGetValue(NameOrg, out OldRow) || string.CompareOrdinal(OldRow.Ymd + OldRow.Time, (fixedFormModel.Ymd + fixedFormModel.Time)) < 0)
                {
                    resultDict[NameOrg] = fixedFormModel;
                }
            }

            return resultDict;
        }

        private static string Esc(string value) => MySqlHelper.EscapeString(value ?? "");
    }
}

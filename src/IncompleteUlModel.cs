/*
 * Manages incompleteul rows, each a title with an auth value and a dup used for ordering, and
 * pairs them with the incompleteli rows that share the title. GetList joins the two tables and
 * groups the joined rows into one IncompleteUlModel per title, whose list holds its
 * IncompleteLiModel entries in li_dup order. DeleteAll, Save and GetTitles work on incompleteul
 * alone.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class IncompleteUlModel
    {
        private string _Title;
        private int _Auth;
        private int _Dup;
        private List<lanviNix.IncompleteLiModel> _LiList;

        public string Title { get => _Title; set => _Title = value; }

        public int Auth
        {
            get => _Auth;
            set => _Auth = value;
        }

        public int Dup
        {
            get => _Dup;
            set => _Dup = value;
        }

        public List<lanviNix.IncompleteLiModel> LiList
        {
            get => _LiList;
            set => _LiList = value;
        }

        public IncompleteUlModel()
        {
            
        }

        public IncompleteUlModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        /// <summary>
        /// Removes every row of incompleteul and leaves incompleteli untouched.
        /// </summary>
        public static void DeleteAll()
        {
            var qry = @"
DELETE FROM incompleteul ";
            My_EXECUTE(myCon, qry, lanviNix.modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// REPLACE INTO overwrites a row that clashes on a unique key. Auth and Dup are ints and go
        /// in unquoted, while the title is escaped and quoted.
        /// </summary>
        public void Save()
        {
            var sql = string.Format(@"
REPLACE INTO incompleteul(
  ul_title, ul_auth, ul_dup
) VALUES (
  '{0}', {1}, {2}
)", MySqlHelper.EscapeString(Title ?? ""), Auth, Dup);

            My_EXECUTE(myCon, sql, lanviNix.modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Returns every title ordered by ul_dup, or an empty list when the table is empty.
        /// </summary>
        public static List<string> GetTitles()
        {
            var sql = @"
SELECT ul_title FROM incompleteul
ORDER BY ul_dup ";

            using (var dr = MyReader(myCon, sql, lanviNix.modCommon.WSREC.DBDir))
            {
                var titleList = new List<string>();
                while (dr.Read())
                {
                    titleList.Add(Conversions.ToString(dr["ul_title"]));
                }

                return titleList;
            }
        }

        /// <summary>
        /// The inner join drops titles that have no incompleteli rows. Ordering by ul_title after
        /// ul_dup keeps each title's rows next to each other, which the grouping below depends on.
        /// </summary>
        public static List<IncompleteUlModel> GetList()
        {
            var sql = @"
SELECT * FROM incompleteul
INNER JOIN incompleteli
ON ul_title = li_ultitle
ORDER BY ul_dup, ul_title, li_dup";

            using (var dr = My_Reader(myCon, sql, lanviNix.modCommon.WSREC.DBDir))
            {
                var ulList = new List<IncompleteUlModel>();
                var title = "";

                while (dr.Read())
                {
                    // Both models are filled from the same joined row.
                    var ul = new lanviNix.IncompleteUlModel(dr);
                    var li = new lanviNix.IncompleteLiModel(dr);

                    // A change of title starts a new group. Example: rows (A,k1), (A,k2), (B,k3)
                    // give two entries, A holding k1 and k2 and B holding k3.
                    if (ul.Title != title)
                    {
                        ul.LiList = new List<IncompleteLiModel> { li };
                        ulList.Add(ul);
                    }
                    else
                    {
                        // The title matches the previous row, so this kind is appended to the most
                        // recent group.
                        ulList[ulList.Count - 1].LiList.Add(li);
                    }

                    title = ul.Title;
                }

                return ulList;
            }
        }
    }
}

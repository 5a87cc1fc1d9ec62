/*
 * Stores and reads incompleteli rows, each a kind listed under a title (li_ultitle), with li_dup
 * giving its order. Save writes one row, Delete clears every row of a title, and GetKinds returns
 * a title's kinds in li_dup order.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class IncompleteLiModel
    {
        private string _UlTitle;
        private string _Kind;
        private int _Dup;

        public string UlTitle { get => _UlTitle; set => _UlTitle = value; }
        public string Kind { get => _Kind; set => _Kind = value; }
        public int Dup { get => _Dup; set => _Dup = value; }

        public IncompleteLiModel()
        {
            
        }

        public IncompleteLiModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        private static string Escape(string value) => MySqlHelper.EscapeString(value ?? "");

        /// <summary>
        /// Removes every row whose li_ultitle equals the title, not just one kind.
        /// </summary>
        public static void Delete(string title)
        {
            var sql = string.Format(@"
DELETE FROM incompleteli
WHERE li_ultitle = '{0}'", Escape(title));

            My_EXECUTE(myCon, sql, lanviNix.modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Returns an empty list when the title has no rows. Rows that tie on li_dup come back in
        /// an order the query leaves unspecified.
        /// </summary>
        public static List<string> GetKinds(string title)
        {
            var sql = string.Format(@"
SELECT li_kind FROM incompleteli
WHERE li_ultitle = '{0}'
ORDER BY li_dup ", Escape(title));

            using (var dr = MyReader(myCon, sql, lanviNix.modCommon.WSREC.DBDir))
            {
                var kindList = new List<string>();
                while(dr.Read())
                {
                    kindList.Add(Conversions.ToString(dr["li_kind"]));
                }

                return kindList;
            }
        }

        /// <summary>
        /// REPLACE INTO deletes any row that clashes on a unique key and then inserts this one, so
        /// saving again overwrites the row instead of failing.
        /// </summary>
        public void Save()
        {
            var sql = string.Format(@"
REPLACE INTO incompleteli(
  li_ultitle, li_kind, li_dup
) VALUES (
  '{0}', '{1}', {2}
)", Escape(UlTitle), Escape(Kind), Dup);

            My_EXECUTE(myCon, sql, lanviNix.modCommon.WSREC.DBDir);
        }
    }
}

/*
 * Manages tb rows in cs2002. It offers lookups by tb_gubun or by tb_chk '1', an existence check,
 * and a save that deletes a whole gubun and then writes the given list. Each delete and write
 * records an entry through CsLog.Save on WSREC.DBDir, passing a condition fragment escaped with
 * SqlStr. isEqual compares two lists element by element in order.
 */
using System.Collections.Generic;
using System.Linq;
using cspModels.Cs2002;
using Dapper;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{

    public class TbRepository
    {
        public TbRepository()
        {
        }

        public static IEnumerable<Tb> FindByGubun(string gubun)
        {
            var sql = @" SELECT * FROM tb WHERE tb_gubun = @Gubun ORDER BY tb_seq ";

            return DpQuery<Tb>(myCon, sql, new { Gubun = gubun }, "cs2002");
        }

        public static IEnumerable<Tb> FindByCheck()
        {
            var sql = @" SELECT * FROM tb WHERE tb_chk = '1' ORDER BY tb_seq ";

            return DpQuery<Tb>(myCon, sql, null, "cs2002");
        }

        public static bool Exsits(string gubun, string myung, int seq)
        {
            var sql =
@" SELECT 1 FROM tb 
WHERE tb_gubun = @Gubun 
AND tb_myung = @myung 
AND tb_seq = @seq ";

            // SELECT 1 returns a row only when gubun, myung and seq all match, and the result is
            // read back as bool.
            return DpQueryFirst<bool>(myCon, sql, new { Gubun = gubun, myung = myung, seq = seq }, "cs2002");
        }

        /// <summary>
        /// Order matters here: every row of gubun is deleted first, then tbLsit is written, so rows
        /// missing from tbLsit disappear. gubun is used only for the delete; each element's own
        /// Gubun decides where it is written.
        /// </summary>
        public static void Save(List<Tb> tbLsit, string gubun, string userId)
        {
            Delete(gubun, userId);
            SaveList(tbLsit, userId);
        }

        private static void SaveList(List<Tb> tbLsit, string userId)
        {
            var sql = " REPLACE INTO tb (tb_gubun, tb_myung, tb_seq, tb_chk) VALUES (@Gubun, @Myung, @Seq, @Chk) ";

            DpExecute(myCon, sql, tbLsit, "cs2002");
            // After the write, one create log entry is saved per element, identified by its gubun,
            // myung and seq.
            tbLsit.ForEach(tb => CsLog.Save(WSREC.DBDir, "tb", SaveLogKind.Create, userId, $" AND tb_gubun = '{SqlStr(tb.Gubun)}' AND tb_myung = '{SqlStr(tb.Myung)}'  AND tb_seq = {tb.Seq}  "));
        }

        public static void Delete(int auto, string userId)
        {
            // The delete log entry is saved before the row is removed.
            CsLog.Save(WSREC.DBDir, "tb", SaveLogKind.Delete, userId, $"AND tb_auto = {auto} ");
            var sql = " DELETE FROM tb WHERE tb_auto = @auto ";
            DpExecute(myCon, sql, new { auto = auto }, "cs2002");
        }

        public static void Delete(string gubun, string userId)
        {
            // The log entry is saved before the rows are removed, so it covers the whole gubun
            // group.
            CsLog.Save(WSREC.DBDir, "tb", SaveLogKind.Delete, userId, $"AND tb_gubun = '{SqlStr(gubun)}' ");
            var sql = " DELETE FROM tb WHERE tb_gubun = @Gubun ";
            DpExecute(myCon, sql, new { Gubun = gubun }, "cs2002");
        }

        /// <summary>
        /// Returns true when both lists are null, and false when only one is or when the counts
        /// differ. Otherwise it pairs elements by index and requires Auto, Gubun, Myung and Seq to
        /// match; a pair of nulls counts as equal. Order counts, so [A,B] against [B,A] is false.
        /// Chk is not compared, so lists that differ only in Chk compare as equal.
        /// </summary>
        public static bool isEqual(List<Tb> prevTbLsit, List<Tb> tbLsit)
        {
            bool result;

            if (prevTbLsit == null && tbLsit == null)
            {
                result = true;
            }
            else
            {
                if (prevTbLsit == null || tbLsit == null)
                {
                    result = false;
                }
                else
                {
                    if (prevTbLsit.Count != tbLsit.Count)
                    {
                        result = false;
                    }
                    else
                    {
                        int length = prevTbLsit.Count - 1;
                        for (int intLoop = 0; intLoop <= length; intLoop++)
                        {
                            Tb prevTb = prevTbLsit[intLoop];
                            Tb tb = tbLsit[intLoop];

                            if (prevTb == null && tb == null)
                            {
                                continue;
                            }
                            else
                            {
                                if (prevTb == null || tb == null)
                                {
                                    return false;
                                }

                                if (prevTb.Auto != tb.Auto)
                                {
                                    return false;
                                }

                                // CompareString with false is a case-sensitive binary comparison,
                                // and it treats null and "" as equal.
                                if (Operators.CompareString(prevTb.Gubun, tb.Gubun, false) != 0)
                                {
                                    return false;
                                }

                                if (Operators.CompareString(prevTb.Myung, tb.Myung, false) != 0)
                                {
                                    return false;
                                }

                                if (prevTb.Seq != tb.Seq)
                                {
                                    return false;
                                }
                            }
                        }

                        result = true;
                    }
                }
            }

            return result;
        }
    }

}

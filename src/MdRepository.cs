/*
 * Works on one table, md, hmd or any name passed in, which MdBase fixes at construction and every
 * query reads as MdTbl. The deletes do not remove rows: they set md_dc to '1' on the matching rows
 * and record the WHERE fragment with CsLog.Save. MdDataCompare loads the same row through GetModel
 * before and after an edit and reports whether any compared field changed.
 */
using ConvenientLib.Common.Sqls;
using lanviNix.Models;
using ConvenientLib;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    /// <summary>
    /// 처방전달내역 관련 처리
    /// </summary>
    public class MdRepository : MdBase
    {
        public MdRepository(string mdTbl) : base(mdTbl)
        {
        }

        public MdRepository(bool hanbang) : base(hanbang)
        {
        }

        private static string Escape(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        public MdDataCompare CreateMdComapre()
        {
            return new MdDataCompare(this);
        }

        /// <summary>
        /// 월단위 삭제처리
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="saup"></param>
        /// <param name="chart"></param>
        /// <param name="yuhyung"></param>
        /// <param name="jinchal"></param>
        /// <param name="ymd"></param>
        public void DeleteOneMonth(string userId, string saup, string chart, string yuhyung, string jinchal, string ymd)
        {
            // The fragment starts with AND so it can follow WHERE 1=1, and the same text goes to
            // the log, which therefore records the exact filter applied. The month match compares
            // the first six characters of md_ymd with those of ymd.
            string parms = $@"
AND md_saup = '{Escape(saup)}' 
AND md_chart = '{Escape(chart)}' 
AND md_yuhyung = '{Escape(yuhyung)}'
AND md_jinchal = '{Escape(jinchal)}' 
AND LEFT(md_ymd, 6) = '{Escape(Strings.Left(ymd, 6))}'
AND md_dc <> '1' ";

            // log
            CsLog.Save(modCommon.WSREC.DBDir, this.MdTbl, SaveLogKind.Delete, userId, parms);

            // In both date deletes the log entry is written before the UPDATE, whereas DeleteOne
            // writes it after.
            string sql = $@"
UPDATE {this.MdTbl} SET 
  md_dc = '1' 
WHERE 1=1 {parms}";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// 지정일자의 1건 삭제처리 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="saup"></param>
        /// <param name="chart"></param>
        /// <param name="yuhyung"></param>
        /// <param name="jinchal"></param>
        /// <param name="ymd"></param>
        public void DeleteOneDay(string userId, string saup, string chart, string yuhyung, string jinchal, string ymd)
        {
            // Same filter as DeleteOneMonth, except md_ymd must equal ymd exactly.
            string parms = $@"
AND md_saup = '{Escape(saup)}' 
AND md_chart = '{Escape(chart)}' 
AND md_yuhyung = '{Escape(yuhyung)}'
AND md_jinchal = '{Escape(jinchal)}' 
AND md_ymd = '{Escape(ymd)}'
AND md_dc <> '1' ";

            // log
            CsLog.Save(modCommon.WSREC.DBDir, this.MdTbl, SaveLogKind.Delete, userId, parms);

            string sql = $@"
UPDATE {this.MdTbl} SET 
  md_dc = '1' 
WHERE 1=1 {parms}";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// 1건 삭제처리
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="jyAuto"></param>
        /// <param name="chart"></param>
        /// <param name="ymd"></param>
        /// <param name="ysCode"></param>
        public void DeleteOne(string userId, double jyAuto, string chart, string ymd, string ysCode)
        {
            // Limits the match to saups 01 to 04 and to one md_jyauto value. Unlike the two date
            // deletes, it has no md_dc condition, so rows already marked '1' are matched and set
            // again.
            string sql = $@"
AND md_saup IN ( '01', '02', '03', '04' )
AND md_jyauto = {jyAuto} 
AND md_chart = '{Escape(chart)}' 
AND md_ymd = '{Escape(ymd)}' 
AND md_yscode = '{Escape(ysCode)}'";

            string sql2 = $@"
UPDATE {this.MdTbl} SET 
  md_dc = '1' 
WHERE 1=1 {sql}";
            modCommon.My_EXECUTE(modCommon.myCon, sql2, modCommon.WSREC.DBDir);

            // log
            CsLog.Save(modCommon.WSREC.DBDir, this.MdTbl, SaveLogKind.Delete, userId, sql);
        }

        /// <summary>
        /// Always returns an MdModel, never null. The model is filled only when a row with that
        /// md_auto exists.
        /// </summary>
        public MdModel GetModel(long mdAuto)
        {
            string sql = $"SELECT * FROM {this.MdTbl} WHERE md_auto = {mdAuto}";
            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                MdModel mdModel = new MdModel();
                if (reader.Read())
                {
                    mdModel.SetFieldsFromStruct(reader);
                }
                return mdModel;
            }
        }

        /// <summary>
        /// SetBeforeModel and SetAfterModel must both run before IsDataChanged is read. Until then
        /// a model field is null and the property throws NullReferenceException.
        /// </summary>
        public class MdDataCompare
        {
            private readonly MdRepository repository;
            MdModel beforeMd;
            MdModel afterMd;

            public MdDataCompare(MdRepository repository)
            {
                this.repository = repository;
            }

            public void SetBeforeModel(long mdAuto)
            {
                this.beforeMd = this.repository.GetModel(mdAuto);
            }

            public void SetAfterModel(long mdAuto)
            {
                this.afterMd = this.repository.GetModel(mdAuto);
            }

            /// <summary>
            /// Ordinal comparison with null mapped to empty, so null and "" count as equal, while
            /// any change in case or whitespace counts as a difference.
            /// </summary>
            private static bool Differs(string before, string after)
            {
                return string.CompareOrdinal(before ?? "", after ?? "") != 0;
            }

            public bool IsDataChanged
            {
                get
                {
                    // Stops at the first difference. haesu is compared with != directly, and every
                    // other listed field goes through Differs. Fields not listed here never make
                    // the result true.
                    if (Differs(beforeMd.ilto, afterMd.ilto)
                        || beforeMd.haesu != afterMd.haesu
                        || Differs(beforeMd.yongbup, afterMd.yongbup)
                        || Differs(beforeMd.chamgo, afterMd.chamgo)
                        || Differs(beforeMd.chk1, afterMd.chk1)
                        || Differs(beforeMd.chk2, afterMd.chk2)
                        || Differs(beforeMd.chk3, afterMd.chk3)
                        || Differs(beforeMd.chk4, afterMd.chk4)
                        || Differs(beforeMd.chk5, afterMd.chk5)
                        || Differs(beforeMd.chk6, afterMd.chk6)
                        || Differs(beforeMd.user1, afterMd.user1)
                        || Differs(beforeMd.user2, afterMd.user2)
                        || Differs(beforeMd.user3, afterMd.user3)
                        || Differs(beforeMd.user4, afterMd.user4)
                        || Differs(beforeMd.user5, afterMd.user5)
                        || Differs(beforeMd.user6, afterMd.user6)
                        || Differs(beforeMd.time1, afterMd.time1)
                        || Differs(beforeMd.time2, afterMd.time2)
                        || Differs(beforeMd.time3, afterMd.time3)
                        || Differs(beforeMd.time4, afterMd.time4)
                        || Differs(beforeMd.time5, afterMd.time5)
                        || Differs(beforeMd.time6, afterMd.time6)
                        || Differs(beforeMd.etc2, afterMd.etc2)
                        || Differs(beforeMd.etc3, afterMd.etc3))
                    {
                        return true;
                    }

                    return false;
                }
            }
        }
    }


    /// <summary>
    /// Holds the table name and the Hanbang flag, both readonly and set only by the constructors.
    /// </summary>
    public class MdBase
    {
        /// <summary>
        /// 한방여부
        /// </summary>
        protected readonly bool Hanbang;

        /// <summary>
        /// 처방테이블 이름
        /// </summary>
        protected readonly string MdTbl;


        public MdBase(string mdTbl)
        {
            MdTbl = mdTbl;
            // Hanbang is true only when the given name is "hmd" ignoring case. A null mdTbl throws
            // at ToLower.
            Hanbang = mdTbl.ToLower().CompareTo("hmd") == 0;
        }

        public MdBase(bool hanbang)
        {
            Hanbang = hanbang;
            // Picks "hmd" or "md", so both constructors give the same Hanbang value for those two
            // names.
            MdTbl = hanbang ? "hmd" : "md";
        }
    }
}

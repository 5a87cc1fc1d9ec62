/*
 * Marks an order and the records tied to it as discontinued in the clinic database. OrderCommon
 * stores the order's identifying keys and, in its constructor, derives the month-suffixed table
 * names, the history table and the database that holds order data; SaveHistory rebuilds the
 * patient's history rows for that visit. OrderDelete.Delete reads the prescription and chart links
 * first. It then flags the prescription, execution, optional ji and md rows, the prescription
 * header when weibgu is "1", and, for the physical therapy room, the chart, ptlist, ptprogress and
 * gd04 rows. Most updates set a dc flag of '1' and skip rows already flagged.
 */
using cspCalculateStructure;
using cspModels;
using cspVarSetup;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace lanviNix.Jinryo
{
    /// <summary>
    /// OrderBase 공통속성 부모클래스
    /// </summary>
    public abstract class OrderCommon
    {
        protected readonly OrderLocation loc;
        protected readonly object data;
        protected readonly clsVarSetup.userRecord mUsrR;

        protected readonly string saup;
        protected readonly string ymd;
        protected readonly string chart;
        protected readonly string weibgu;
        /// <summary>
        /// Not readonly because SaveHistory may replace it with the value HistoryAdd writes back.
        /// </summary>
        protected string yuhyung;
        protected readonly string jinchal;
        protected readonly string ysCode;
        protected readonly string EMRSignAuto;

        protected readonly string jrTbl;
        protected readonly string jyTbl;
        protected readonly string syTbl;
        protected readonly string jcTbl;
        protected readonly string jsTbl;
        protected readonly string jiTbl;
        protected readonly string ddTbl;
        protected readonly string chTbl;

        protected readonly string jinryoDB;

        protected readonly bool hanbang;
        protected clsCalculateStructure.jrRecord jr;
        protected clsCalculateStructure.jyRecord jy;
        protected WjModel wj;
        protected BhModel bh;
        protected ItModel it;

        public OrderCommon(OrderLocation loc, object data, clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal, string ysCode, string EMRSignAuto)
        {
            this.loc = loc;
            this.data = data;
            this.mUsrR = mUsrR;
            this.saup = saup;
            this.ymd = ymd;
            this.chart = chart;
            this.weibgu = weibgu;
            this.yuhyung = yuhyung;
            this.jinchal = jinchal;
            this.ysCode = ysCode;
            this.EMRSignAuto = EMRSignAuto;

            // Appends the first six characters of ymd to a prefix, so a yyyyMMdd ymd yields names
            // such as "jr" followed by its year and month, one table per month.
            Func<object, object> func = delegate (object x)
            {
                return Operators.AddObject(x, Strings.Left(ymd, 6));
            };

            jrTbl = Conversions.ToString(func("jr"));
            jyTbl = Conversions.ToString(func("jy"));
            syTbl = Conversions.ToString(func("sy"));
            jcTbl = Conversions.ToString(func("jc"));
            jsTbl = Conversions.ToString(func("js"));
            jiTbl = Conversions.ToString(func("ji"));
            chTbl = Conversions.ToString(func("ch"));
            ddTbl = modCommon.HistoryTableNameSeek(chart, false);

            // saup is read as a number to index WKSREC, so "01" selects entry 1. kSetup11 must
            // equal "Y" exactly, case included, for hanbang to be true.
            hanbang = Operators.CompareString(modCommon.WKSREC[Convert.ToInt32(Math.Round(Conversion.Val(saup)))].kSetup11, "Y", false) == 0;
            // The database name is the chosen directory setting followed by saup.
            jinryoDB = (hanbang ? modCommon.WSREC.MisDir : modCommon.WSREC.JinryoDir) + saup;
        }

        protected static string Escape(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public void SaveHistory()
        {
            // Removes this visit's existing history rows, keyed by saup, weibgu, chart, yuhyung,
            // jinchal and ymd, before HistoryAdd recreates them.
            var query = $@"
            DELETE FROM {ddTbl} 
            WHERE dd_saup = '{Escape(saup)}' 
            AND dd_weibgu = '{Escape(weibgu)}' 
            AND dd_chart = '{Escape(chart)}' 
            AND dd_yuhyung = '{Escape(yuhyung)}' 
            AND dd_jinchal = '{Escape(jinchal)}' 
            AND dd_ymd = '{Escape(ymd)}' ";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);

            var historyConv = modCommon.DllReflection("cspHistoryConv.exe", "clsHistoryConv");
            // ymd is passed as both start and end, so only this one day is rebuilt.
            object[] args = { saup, weibgu, ymd, ymd, chart, yuhyung, jinchal, false };
            string[] names = { "Saup", "Weibgu", "Symd", "Eymd", "Chart", "Yuhyung", "Jinchal", "Hanbang" };
            bool[] copyBack = { false, false, false, false, false, true, false, false };

            // The binder sets copyBack entries for arguments matched to by-reference parameters;
            // when Yuhyung is one, args[5] holds the callee's updated value.
            NewLateBinding.LateCall(historyConv, null, "HistoryAdd", args, names, null, copyBack, true);
            if (copyBack[5])
            {
                yuhyung = Conversions.ToString(args[5]);
            }
        }
    }

    /// <summary>
    /// echart++ 처방 삭제관련 공통
    /// 검안실, 물리치료실
    /// </summary>
    public class OrderDelete : OrderCommon
    {
        private readonly long jyAuto;

        public OrderDelete(OrderLocation loc, object data, clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal, string ysCode, long jyAuto, string EMRSignAuto)
            : base(loc, data, mUsrR, saup, ymd, chart, weibgu, yuhyung, jinchal, ysCode, EMRSignAuto)
        {
            this.jyAuto = jyAuto;
        }

        public void Delete()
        {
            // Both lookups run before any update, so the header link and the chart row are read
            // while the order is still live; the chart row must not already be discontinued.
            var jyModel = JyData.GetModel(jinryoDB, jyTbl, "jy_jrauto", $"AND jy_auto = {jyAuto}");

            var chModel = ChData.GetModel(chTbl, "ch_auto, ch_gdauto", $@"
                        AND ch_jyauto = {jyAuto} 
                        AND ch_chart = '{Escape(chart)}'
                        AND ch_ymd = '{Escape(ymd)}' 
                        AND ch_gubun = '04' 
                        AND ch_dc <> '1'");

            // DeleteJy must run before DeleteJr, which closes the header only when no prescription
            // row referencing it still has jy_dc other than '1'.
            DeleteJy();

            DeleteSy();

            DeleteJi();

            DeleteMd();

            if (weibgu == "1")
            {
                // 외처방은 원내 JK_auto번호는 년월로 분리되어있기 때문에 처방사용자에서 년월로 삭제 해야함
                DeleteJr(Convert.ToInt64(Math.Round(jyModel.jrAuto)));
            }

            // The chart, ptlist and ptprogress rows are matched by the chart row's auto number.
            // DeleteCh runs before DeleteGd so the row just flagged no longer counts as live for
            // its group.
            if (loc == OrderLocation.물리치료실)
            {
                DeleteCh(chModel.auto);
                DeletePtlist(chModel.auto);
                DeletePtprogress(chModel.auto);
                DeleteGd(chModel.gdauto);
            }


        }

        /// <summary>
        /// 차트 DC
        /// </summary>
        /// <param name="chAuto"></param>
        private void DeleteCh(long chAuto)
        {
			string query = $@"
UPDATE {chTbl} SET 
  ch_dc = '1' 
WHERE ch_auto = {chAuto} 
AND ch_chart = '{Escape(chart)}' 
AND ch_ymd = '{Escape(ymd)}' 
AND ch_gubun = '04' 
AND ch_dc <> '1';  ";
			modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// ptlist DC
        /// </summary>
        /// <param name="chAuto"></param>
        private void DeletePtlist(long chAuto)
        {
            var query = $@"
UPDATE ptlist SET 
  pl_dc = '1' 
WHERE pl_ymd = '{Escape(ymd)}' 
AND pl_chauto = {chAuto} 
AND pl_dc <> '1'; ";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// ptprogress DC
        /// </summary>
        /// <param name="chAuto"></param>
        private void DeletePtprogress(long chAuto)
        {
            // Records when, by whom and under which EMR signature the progress row was
            // discontinued, as DeleteJy and DeleteSy do for their rows.
            string query = $@"
UPDATE ptprogress SET 
  pp_dc = '1', 
pp_dcdate =  DATE_FORMAT(now(),'%Y%m%d%H%i%s'), 
pp_dcuser = '{Escape(mUsrR.ID)}', 
pp_dcsign = '{Escape(EMRSignAuto)}' 
WHERE pp_ymd = '{Escape(ymd)}' 
AND pp_chauto = {chAuto} 
AND pp_dc <> '1';";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// 처방 DC
        /// </summary>
        private void DeleteJy()
        {
            var query = $@"
UPDATE {jinryoDB}.{jyTbl} SET 
  jy_dc = '1'
, jy_dcdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, jy_dcuser = '{Escape(mUsrR.ID)}', 
jy_dcsign = '{Escape(EMRSignAuto)}' 
WHERE jy_auto = {jyAuto} 
AND jy_chart = '{Escape(chart)}' 
AND jy_ymd = '{Escape(ymd)}' 
AND jy_dc <> '1'; ";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// 수행 DC
        /// </summary>
        private void DeleteSy()
        {
            // Execution rows are matched by the prescription they belong to rather than by their
            // own key, so every execution of the order is flagged.
            var query = $@"
UPDATE {jinryoDB}.{syTbl} SET 
  sy_dc = '1'
, sy_deletetime = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, sy_deleteuser = '{Escape(mUsrR.ID)}'
, sy_dcsign = '{Escape(EMRSignAuto)}' 
WHERE sy_jyauto = {jyAuto} 
AND sy_chart = '{Escape(chart)}' 
AND sy_ymd = '{Escape(ymd)}' 
AND sy_dc <> '1';";

            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// ji DC
        /// </summary>
        private void DeleteJi()
        {
            // Runs only when Setup204 is "Y" in any letter case. Rows whose jy_oauto points at
            // this order are flagged unless jy_changed is '1'.
            if (modCommon.WSREC.Setup204.ToUpper() == "Y")
            {
                var query = $@"
UPDATE {jinryoDB}.{jiTbl} SET 
  jy_dc = '1'
, jy_dcdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, jy_dcuser = '{Escape(mUsrR.ID)}'
, jy_dcsign = '{Escape(EMRSignAuto)}' 
WHERE jy_oauto = {jyAuto} 
AND jy_chart = '{Escape(chart)}' 
AND jy_ymd = '{Escape(ymd)}' 
AND jy_changed <> '1' 
AND jy_dc <> '1'; ";

                modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
            }
        }


        /// <summary>
        /// md DC
        /// </summary>
        private void DeleteMd()
        {
            if (modCommon.WSREC.Setup206.ToUpper() == "Y")
            {
                // One filter string serves both the update and the log entry, limited to saup
                // codes 01 to 04 and to rows not yet flagged.
                var where = $@"
AND md_saup IN ( '01', '02', '03', '04' )
AND md_jyauto = {jyAuto} 
AND md_chart = '{Escape(chart)}' 
AND md_ymd = '{Escape(ymd)}'
AND md_dc <> '1' ";

                MdData.GetModel("md_auto", where, false);

                var query = $@"
UPDATE md SET md_dc = '1' 
WHERE 1=1
{where}; ";
                modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
                // The log is written after the update, with the same filter text and the delete
                // kind.
                CsLog.Save(modCommon.WSREC.DBDir, "md", SaveLogKind.Delete, mUsrR.ID, where);

            }
        }

        /// <summary>
        /// gd04 DC
        /// </summary>
        /// <param name="gdAuto"></param>
        private void DeleteGd(long gdAuto)
        {
            // A zero group number is treated as no group and skipped.
            if (gdAuto == 0)
                return;

            var list = ChData.GetList(chTbl, "1", $"AND ch_gdauto = {gdAuto} AND ch_dc <> '1' ");
            // The gd04 row is flagged only when no chart row in this month's table still
            // references the group.
            if (list.Count == 0)
            {
                string query = $@" 
UPDATE gd04 SET 
gd_dc = '1' 
WHERE gd_auto = {gdAuto} ";

                modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
            }
        }

        /// <summary>
        /// 처방전지을 삭제시도(처방 DC에서 호출)
        /// 처방전에 처방이 모두 DC일때만 처방전이 삭제
        /// </summary>
        private void DeleteJr(long jrAuto)
        {
            // Zero skips the whole step; the header check reads jyTbl inside jinryoDB, and the
            // update also runs there.
            if (jrAuto != 0)
            {
                var query = $@" 
SELECT 1 FROM {jyTbl} 
WHERE jy_jrauto = {jrAuto} 
AND jy_dc <> '1' ";

                DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, jinryoDB);

                // For example, a header with three prescriptions stays open after the first two
                // are discontinued and is closed when the third one is.
                if (dt.Rows.Count == 0)
                {
                    query = $@" 
UPDATE {jrTbl} SET 
  jr_dc = '1'
, jr_dcdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, jr_dcuser = '{Escape(mUsrR.ID)}'
, jr_dcsign = '{Escape(EMRSignAuto)}' 
WHERE jr_auto = {jrAuto} ";
                    modCommon.My_EXECUTE(modCommon.myCon, query, jinryoDB);
                }

                dt.Dispose();
            }
        }

    }


}

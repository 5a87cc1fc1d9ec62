/*
 * Reads and writes rows of the optometry table through string-built MySQL statements run by
 * My_EXECUTE and My_SELECT. Rows are addressed by op_auto, or by chart plus exam date when op_auto
 * is 0; that fallback resolves only when exactly one non-deleted row matches. Deletion is soft:
 * op_dc becomes '1', and GetList hides such rows by default. Most writes are then copied into
 * optometrylog by LogSave. The remaining helpers turn state, hold and extra-exam flags into
 * display text or colours, and merge reception data from JdData into a loaded list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using cspRepositories;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class OptometryData
    {
        // ReSharper disable once InconsistentNaming
        private const string opTbl = "optometry";
        public OptometryData()
        {
        }

        /// <summary>
        /// 검안 상태(state) 값을 한글로 반환
        /// </summary>
        private static object GetStateToString(string state)
        {
            // Codes 1 to 3 map to completion labels and 9 maps to an empty label; any other value,
            // null included, falls to the reception label.
            switch (state)
            {
                case "1":
                    return "기초완료";
                case "2":
                    return "정밀완료";
                case "3":
                    return "수술완료";
                case "9":
                    return "";

                default:          // "0"
                    return "접수";
            }
        }

        /// <summary>
        /// 검안 테이블 저장하기
        /// </summary>
        /// <param name="chart">차트번호(op_chart)</param>
        /// <param name="ymd">검사일자(op_ymd)</param>
        /// <param name="suname">성명(op_suname)</param>
        /// <param name="weibgu">의뢰구분(op_weibgu)</param>
        /// <param name="yuhyung">차량구분(op_yuhyung)</param>
        /// <param name="jinchal">내원방법(op_jinchal)</param>
        /// <param name="kind">검사종류(op_kind)</param>
        /// <param name="state">상태(op_state)</param>
        /// <param name="inUser">입력자(op_inuser)</param>
        /// <param name="auto">0이면 chart와 ymd로 확인</param>
        /// <param name="bo">임시저장 여부</param>
        /// <param name="chk">검사완료여부</param>
        /// <returns>저장된 auto값 반환</returns>
        // ReSharper disable once InconsistentNaming
        public static long Save
            (string saup, string chart, string suname, string ymd, string weibgu, string yuhyung,
            string jinchal, string kind, string state, string inUser,
            long auto = 0, string bo = "0", string chk = "0")
        {
            // GetAutoFromChartAndYmd returns 0 when no non-deleted row matches, or when several
            // do, so in those cases the statement below is still attempted with op_auto = 0.
            if (auto == 0)
            {
                auto = (long)Math.Round(GetAutoFromChartAndYmd(chart, ymd));
            }

            // This is taken before the write, so the log records A when no id was resolved and U
            // when one was.
            bool upd = auto > 0;

            // When the insert hits an existing key, only the updater, update time, weibgu,
            // yuhyung, jinchal and kind are overwritten; name, state, bo, chk, saup and the input
            // stamp keep their stored values.
            string sql = $@"
INSERT {opTbl} SET 
  op_auto = {auto}
, op_saup = '{SqlStr(saup)}'
, op_chart = '{SqlStr(chart)}'
, op_suname = '{SqlStr(suname)}'
, op_ymd = '{SqlStr(ymd)}'
, op_weibgu = '{SqlStr(weibgu)}'
, op_yuhyung = '{SqlStr(yuhyung)}'
, op_jinchal = '{SqlStr(jinchal)}'
, op_kind = '{SqlStr(kind)}'
, op_bo = '{SqlStr(bo)}'
, op_chk = '{SqlStr(chk)}'
, op_state = '{SqlStr(state)}'
, op_inuser = '{SqlStr(inUser)}'
, op_indate = DATE_FORMAT(now(), '%Y%m%d%H%i%s') 
ON DUPLICATE KEY UPDATE 
  op_upuser = '{SqlStr(inUser)}'
, op_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
, op_weibgu = VALUES(op_weibgu)
, op_yuhyung = VALUES(op_yuhyung)
, op_jinchal = VALUES(op_jinchal)
, op_kind = VALUES(op_kind) ";
            // auto is passed by reference, and whatever My_EXECUTE leaves in it is the id that is
            // logged and returned.
            My_EXECUTE(myCon, sql, WSREC.DBDir, ref auto);
            LogSave(upd ? "U" : "A", inUser, new long[] { auto });

            return auto;
        }

        public static void Update3(long auto, string userId, string suname)
        {
            string sql = $@"
UPDATE {opTbl} SET 
  op_suname = '{SqlStr(suname)}'
,  op_upuser = '{SqlStr(userId)}'
, op_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
WHERE op_auto = {auto}";
            My_EXECUTE(myCon, sql, WSREC.DBDir);
            LogSave("U", userId, new long[] { auto });
        }

        /// <summary>
        /// setQuery is placed verbatim after the audit columns, so it must be a ready SET fragment
        /// whose values have already been passed through SqlStr, as ChangeKind does.
        /// </summary>
        public static void Update2(long auto, string userId, string setQuery )
        {
            string sql = $@"
UPDATE {opTbl} SET 
  op_upuser = '{SqlStr(userId)}'
, op_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
, {setQuery}
WHERE op_auto = {auto}";
            My_EXECUTE(myCon, sql, WSREC.DBDir);
            LogSave("U", userId, new long[] { auto });
        }

        /// <summary>
        /// 검안 테이블 상태 변경하기
        /// </summary>
        /// <param name="auto">율안(op_auto)</param>
        /// <param name="upUser">변경자(op_upuser)</param>
        /// <param name="state">상태값</param>
        /// <param name="bo">임시보류여부</param>
        /// <param name="chk">검사완료여부</param>
        /// <param name="add">추가검사여부</param>
        /// <param name="kind">검사종류</param>
        public static void Update(long auto, string upUser, string state = null, 
            string bo = null, string chk = null, string add = null, string kind = null)
        {
            // Only arguments that are neither null nor empty add a column, so this method cannot
            // set a column to an empty string. With every optional argument omitted, it still
            // stamps the updater and time and writes a U log row. For example, Update(5, u, chk:
            // "1") changes only op_chk on row 5.
            string sql = $@"
UPDATE {opTbl} SET 
  op_upuser = '{SqlStr(upUser)}'
, op_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s')";
            if (!string.IsNullOrEmpty(state))
            {
                sql += $@"
, op_state = '{SqlStr(state)}' ";
            }

            if (!string.IsNullOrEmpty(bo))
            {
                sql += $@"
, op_bo = '{SqlStr(bo)}' ";
            }

            if (!string.IsNullOrEmpty(chk))
            {
                sql += $@"
, op_chk = '{SqlStr(chk)}' ";
            }

            if (!string.IsNullOrEmpty(add))
            {
                sql += $@"
, op_add = '{SqlStr(add)}'";
            }

            if (!string.IsNullOrEmpty(kind))
            {
                sql += $@"
, op_kind = '{SqlStr(kind)}'";
            }

            sql += $@"
WHERE op_auto = {auto}";
            My_EXECUTE(myCon, sql, WSREC.DBDir);
            LogSave("U", upUser, new long[] { auto });
        }

        /// <summary>
        /// 검안 레이블 삭제하기(op_dc = 1)
        /// </summary>
        public static void Delete(long opAuto, string user)
        {
            // The op_dc <> '1' guard leaves an already deleted row, with its first delete user and
            // time, untouched; a D log row is still written.
            string sql = $@"
UPDATE {opTbl} SET 
  op_dc = '1' 
, op_dcuser = '{SqlStr(user)}'
, op_dcdate = DATE_FORMAT(now(), '%Y%m%d%H%i%s') 
WHERE op_dc <> '1'
AND op_auto = {opAuto}";
            My_EXECUTE(myCon, sql, WSREC.DBDir);
            LogSave("D", user, new long[] { opAuto });
        }
        /// <summary>
        /// 검안 레이블 삭제하기(op_dc = 1)
        /// </summary>
        public static void Delete(string dcUser, long auto = 0, string chart = null, string ymd = null)
        {
            // If JdData still reports any entry below check level 4 for this chart and date,
            // nothing is deleted, even when an explicit auto was given.
            if (JdData.GetList("1", null, chart, ymd, null, null, "AND jd_check < '4' ").Count > 0)       // 접수 수납 체크 안된 데이터만
            {
                return;
            }

            if (auto > 0)
            {
                Delete(auto, dcUser); return;
            }
            string sql = $@"
UPDATE {opTbl} SET 
  op_dc = '1' 
, op_dcuser = '{SqlStr(dcUser)}'
, op_dcdate = DATE_FORMAT(now(), '%Y%m%d%H%i%s') 
WHERE op_dc <> '1' 
AND op_chart = '{SqlStr(chart)}'
AND op_ymd = '{SqlStr(ymd)}' ";
            // The ids are collected before the update because GetList filters on op_dc = '0' and
            // would find nothing afterwards. An empty result returns without running the update.
            var list = GetList(null, chart, ymd);
            if (list.Count == 0) return;
            var logAutos = list.Select(x => (long)Math.Round(x.auto)).ToList();
            My_EXECUTE(myCon, sql, WSREC.DBDir);
            LogSave("D", dcUser, logAutos.ToArray());
        }

        /// <summary>
        /// 검안 LOG 저장하기
        /// </summary>
        /// <param name="logGubun">로그구분(엑셀이면 E, 출력이면 P, ...)</param>
        /// <param name="logUser">사용자코드</param>
        /// <param name="opAutos">생성, 수정, 검색... 등에 해당하는 op_auto</param>
        /// <returns>Insert된 행수 (검색은 0)</returns>
        public static long LogSave(string logGubun, string logUser, long[] opAutos = null)
        {
            if (opAutos == null || opAutos.Length == 0) return 0;
            // The same field list names both the optometrylog target columns and the copied
            // optometry columns, so optometrylog must have those columns besides its three log
            // columns.
            string fields = GetFieldStr_FromTable(WSREC.DBDir, opTbl);
            // For each id, the current row is copied after the write, tagged with the log kind,
            // the user and this machine's name. There is no op_dc filter, so deleted rows are
            // copied too.
            string sql = $@"
INSERT INTO optometrylog(
  op_loggubun, op_loguser, op_logcomputer, 
  {fields}
) 
SELECT 
  '{SqlStr(logGubun)}', '{SqlStr(logUser)}', '{SqlStr(My.MyProject.Computer.Name)}', 
  {fields}
FROM {opTbl} 
WHERE op_auto IN ({string.Join(",", opAutos.Select(x => x.ToString()).ToArray())})";
            long rv = 0;
            My_EXECUTE(myCon, sql, WSREC.DBDir, ref rv);
            return (int)rv;
        }

        /// <summary>
        /// 검안 테이블에서 조건 검색하기 (List)
        /// </summary>
        /// <param name="chart">차트번호(op_chart)</param>
        /// <param name="ymd">검사일자(op_ymd)</param>
        /// <param name="weibgu">의뢰구분(op_weibgu)</param>
        /// <param name="chk">검사완료여부(op_chk)</param>
        /// <param name="dc">삭제여부(op_dc)</param>
        /// <param name="auto">율안(op_auto)</param>
        /// <param name="addWhereQuery">기타쿼리(AND 사용)</param>
        /// <returns>검안 List</returns>
        public static List<OptometryModel> GetList(string auto = null, string chart = null, string ymd = null, 
            string weibgu = null, string chk = null, string dc = "0", string addWhereQuery = null, string ColumnsString = "*")
        {
            var list = new List<OptometryModel>();
            // WHERE 1=1 lets each optional condition start with AND; addWhereQuery must follow
            // that rule, because it is appended verbatim.
            string sql = $@"
SELECT {ColumnsString} FROM {opTbl} 
WHERE 1=1 ";
            // dc defaults to '0', which hides deleted rows; pass null or an empty string to get
            // every row.
            if (!string.IsNullOrEmpty(dc))
            {
                sql += $@"
AND op_dc = '{SqlStr(dc)}' ";
            }

            if (!string.IsNullOrEmpty(auto))
            {
                // auto is inserted without quotes, so it must be a numeric string.
                sql += $@"
AND op_auto = {auto} ";
            }

            if (!string.IsNullOrEmpty(chart))
            {
                sql += $@" 
AND op_chart = '{SqlStr(chart)}' ";
            }

            if (!string.IsNullOrEmpty(ymd))
            {
                sql += $@" 
AND op_ymd = '{SqlStr(ymd)}' ";
            }

            if (!string.IsNullOrEmpty(weibgu))
            {
                sql += $@" 
AND op_weibgu = '{SqlStr(weibgu)}' ";
            }

            if (!string.IsNullOrEmpty(chk))
            {
                sql += $@" 
AND op_chk = '{SqlStr(chk)}' ";
            }

            if (addWhereQuery is not null)
            {
                sql += addWhereQuery;
            }

            var dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var resData = new OptometryModel(dr);
                    list.Add(resData);
                }
            }

            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 검사 종류 바꾸기(창에서 선택)
        /// </summary>
        /// <param name="kind">검사종류(op_kind)</param>
        /// <param name="user">변경자(op_upuser)</param>
        /// <param name="auto">율안(auto) 또는 chart과 ymd로 구분</param>
        /// <returns>검사 종류가 변경되면 True</returns>
        public static bool ChangeKind(string kind, string user, int auto = 0, string chart = null, string ymd = null)
        {
            // 첫번째 항목으로 공백명(" ")을 넣어줌. 공백(" ")은 ""로 변환 처리 해야됨
            var kindsList = BaseListR.검안실.항목.Values.ToList();
            if (!kindsList.Contains(" "))
            {
                kindsList.Insert(0, " ");
            }

            // 기존의 검사 종류는 변경 리스트에서 제외.
            kindsList.Remove(kind);

            string changeKindStr = myDialog.ShowList(kindsList.ToDictionary(x => x, x => x), "검사 종류를 선택하세요.");
            // An empty choice from ShowList changes nothing and returns false.
            if (changeKindStr != "")
            {
                if (changeKindStr == " ")
                {
                    changeKindStr = "";
                }
                if (auto == 0)
                {
                    // When no single non-deleted row matches the chart and date, auto stays 0 and
                    // the method returns false without saving.
                    auto = (int)Math.Round(GetAutoFromChartAndYmd(chart, ymd));
                }
                if (auto > 0)
                {
                    // Going through Update2 stamps the updater and logs U; op_state and the other
                    // flags stay as they are.
                    Update2(auto, user, $"op_kind = '{SqlStr(changeKindStr)}'");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 검안 상태(op)를 문자열로 변환해서 반환
        /// </summary>
        /// <param name="op">검안 Model</param>
        /// <returns>문자열(String)</returns>
        public static string GetStateToString(OptometryModel op)
        {
            // The checks run in a fixed priority: deleted, temporary save, reception hold, extra
            // exam, then plain state. For example, dc '0', bo '1' and state '2' yield 임시- followed
            // by the label for 2, and the extra-exam check is never reached.
            if (op.dc == "1")           // 접수취소가 최우선
            {
                return "접수취소";
            }

            if (op.bo == "1")
            {
                return $"임시-{GetStateToString(op.state)}";
            }

            if (op.jd_boryu == "1")
            {
                return "접수보류";
            }

            if (op.add == "1")
            {
                return $"추가{(op.chk == "1" ? "완료" : "")}";
            }

            return $"{GetStateToString(op.state)}";
        }

        /// <summary>
        /// This overload reuses the same priority for loose column values; it leaves jd_boryu
        /// unset.
        /// </summary>
        public static string GetStateToString(string state, string add, string dc = "0", string bo = null, string chk = null) => 
            GetStateToString(new OptometryModel { state = state, add = add, dc = dc, bo = bo, chk = chk });

        /// <summary>
        /// The priority here is shorter than in the text version: deleted is maroon, extra exam
        /// green, states 1 to 3 blue and anything else black. bo and reception hold never affect
        /// the colour.
        /// </summary>
        public static Color GetStateToColor(string state, string add, string dc = "0")
        {
            if (dc == "1")
            {
                return Color.Maroon;
            }
            else if (add == "1")
            {
                return Color.Green;
            }
            switch (state)
            {
                case "1":
                case "2":
                case "3":
                    return Color.Blue;

                default:      // "0"
                    return Color.Black;
            }
        }

        /// <summary>
        /// Callers treat 0 as "not resolvable". An empty chart or ymd drops that filter inside
        /// GetList, so with both empty a row is found only if the whole table holds one non-deleted
        /// row.
        /// </summary>
        public static double GetAutoFromChartAndYmd(string chart, string ymd)
        {
            int auto = 0;
            var list = GetList(chart: chart, ymd: ymd);
            if (list.Count == 1)
            {
                auto = (int)Math.Round(list[0].auto);
            }

            return auto;
        }

        public static void JdIntoOpList(List<OptometryModel> opList, IEnumerable<string> charts, string ymd)
        {
            // 수납부로 부터 데이터 들어옴
            var jdFind = new JdData.Find();
            // One query loads the jd columns for all charts on the date with jd_check below '4'.
            // The loop then filters that result per chart in memory instead of querying again.
            jdFind.SetFromQuery("jd_auto, jd_saup, jd_chart, jd_gubun, jd_sayu, jd_boryu");
            jdFind.SetWhereQuery($"AND jd_chart IN ('{string.Join("','", charts.Select(x => SqlStr(x)))}') AND jd_ymd = '{SqlStr(ymd)}' AND jd_check < '4' ");
            jdFind.SetData();
            for (int i = opList.Count - 1; i >= 0; i--)
            {
                var op = opList[i];
                var jdClass = get(jdFind.GetList($"jd_chart = '{op.chart}' ", ""), 0);
                op.jd_auto = jdClass.auto;
                // A missing hold flag is stored as '0', so the hold check in GetStateToString
                // always compares a definite value.
                op.jd_boryu = jdClass.boryu ?? "0";
                // Resetting bo '2' to '0' affects only the loaded list; nothing is written to the
                // database.
                if (op.bo == "2")
                {
                    op.bo = "0";
                }

                // gubun and sayu are copied only when non-empty, so an empty reception value keeps
                // the exam row's own value.
                if (!string.IsNullOrEmpty(jdClass.gubun))
                {
                    op.gubun = jdClass.gubun;
                }

                if (!string.IsNullOrEmpty(jdClass.sayu))
                {
                    op.sayu = jdClass.sayu;
                }

                // Assigning the item back means the list holds the changed values whether
                // OptometryModel is a class or a struct.
                opList[i] = op;
            }
        }

        /// <summary>
        /// Unlike the other updates, this one leaves the updater and update time unchanged and
        /// writes no log row.
        /// </summary>
        public static void UpdateSort(double auto, int sort)
        {
            string sql = $@"
UPDATE optometry SET 
  op_sort = {sort}
WHERE op_auto = {auto}";

            My_EXECUTE(myCon, sql, WSREC.DBDir);
        }

        public static bool Exists(long opAuto)
        {
            string opSql = $@"  
SELECT op_chk FROM {opTbl} WHERE op_auto = @opAuto AND op_dc <> '1' ";
            // Returns true only when a non-deleted row exists and its op_chk is '1'; a missing row
            // or any other op_chk gives false.
            return DpQueryFirst<string>(myCon, opSql, new { opAuto }, "cs2002") == "1";
        }

    }
}

/*
 * Reads and writes rows of the input table, where each row belongs to a gubun and an in_header
 * kind and carries 100 in_var text slots. Nearly every read goes through GetList, which adds
 * caller-supplied SQL fragments to a SELECT that starts with WHERE 1 = 1. GetModel then takes the
 * first row or an empty model. Save upserts a row, Delete sets in_dc to '1', and DeleteData
 * removes the row. Each of those writes calls LogSave, which copies the row's current columns into
 * inputlog.
 */
using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class InputData
    {
        /// <summary>
        /// Every instance query filters on this gubun value, and Save writes it into in_gubun.
        /// </summary>
        private readonly string Gubun;

        public InputData(string Gubun)
        {
            this.Gubun = Gubun;
        }

        public InputModel GetHeaderModel(string Header)
        {
            InputModel iR = new InputModel(null);
            // Header rows are told apart by in_header. Gubun and Header are copied onto the result
            // so they are set even when no row matched and an empty model comes back.
            InputModel bR = GetModel("*", $" \r\nAND in_gubun = '{SqlText.Escape(Gubun)}'\r\nAND in_header = '{SqlText.Escape(Header)}' ");
            bR.Gubun = Gubun;
            bR.Header = Header;
            return bR;
        }

        public static InputModel GetModel(string fromQuery = "*", string whereQuery = null, bool nonValueDisplay = false)
        {
            List<InputModel> InputModels = GetList(fromQuery, whereQuery, nonValueDisplay);

            // With no rows, a new InputModel is returned instead of null, so callers check for a
            // missing record by testing Auto.
            return InputModels.Count > 0 ? InputModels[0] : new InputModel();
        }

        public static List<InputModel> GetList(string fromQuery = "*", string whereQuery = null, bool nonValueDisplay = false)
        {
            List<InputModel> InputModels = new List<InputModel>();
            // The WHERE 1 = 1 lets every fragment appended below begin with AND. A whereQuery may
            // therefore hold only AND conditions followed by an optional ORDER BY.
            string SqlQuery = $@"
    SELECT {fromQuery} FROM input
WHERE 1 = 1 ";

            if (nonValueDisplay == true)
            {
                SqlQuery += " AND " + GetNonValueDisplaySql();
            }

            // VB string comparison treats null as equal to an empty string, so both null and ""
            // skip the append.
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                SqlQuery += whereQuery;
            }

            System.Data.DataTable dt = modCommon.My_SELECT(modCommon.myCon, SqlQuery, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dR in dt.Rows)
                {
                    InputModels.Add(new InputModel(dR));
                }
            }

            dt.Dispose();
            return InputModels;
        }

        public static int IsDc(long inAuto)
        {
            // The result is -1 when a row with this in_auto has in_dc '1', and 0 otherwise,
            // including when the row does not exist.
            return (-(GetModel("in_auto", $"AND in_auto = {inAuto} AND in_dc = '1' ").Auto > 0 ? 1 : 0));
        }

        public static InputModel GetModel(long inAuto)
        {
            return GetModel("*", $"AND in_auto = {inAuto}");
        }

        public static int GetDupFromAuto(long inAuto)
        {
            return GetModel("in_dup", $"AND in_auto = {inAuto}").Dup;
        }

        public static List<InputModel> GetGroupList(string gubun)
        {
            return GetList("*", $@"
            AND in_gubun = '{SqlText.Escape(gubun)}'
            AND in_header = '3' 
            ORDER BY in_dup");
        }

        public List<InputModel> GetBodyModelsByAutos(int[] autos)
        {
            // The autos are joined straight into the IN list. An empty array produces IN (), so
            // callers need at least one id.
            return GetList("*", $@"
AND in_gubun = '{SqlText.Escape(Gubun)}'
AND in_header = '0' 
AND in_auto IN ({string.Join(",", autos)}) 
AND in_dc <> '1' 
ORDER BY in_ymd DESC, in_dup");
        }

        public List<InputModel> GetBodyModels(string Chart, string Ymd, string Eymd = "")
        {
            // An empty end date collapses the range to the single day Ymd. Results run newest date
            // first, then by in_dup within a date.
            Eymd = Operators.CompareString(Eymd, "", false) == 0 ? Ymd : Eymd;

            return GetList("*", $@"
AND in_gubun = '{SqlText.Escape(Gubun)}'
AND in_header = '0' 
AND in_chart = '{SqlText.Escape(Chart)}'
AND in_ymd >= '{SqlText.Escape(Ymd)}'
AND in_ymd <= '{SqlText.Escape(Eymd)}'
AND in_dc <> '1' 
ORDER BY in_ymd DESC, in_dup");
        }

        public List<string> GetYmds(string Chart, string Ymd, int Count = 30)
        {
            List<string> ReturnValue = new List<string>();

            // Only dates strictly before Ymd are taken. There is no DISTINCT, so a date shows up
            // once for each live row on it. If nothing matches, the list holds Ymd itself.
            string sql = $@"
        SELECT in_ymd FROM input
        WHERE in_gubun = '{SqlText.Escape(Gubun)}'
        AND in_chart = '{SqlText.Escape(Chart)}'
        AND in_ymd < '{SqlText.Escape(Ymd)}'
        AND in_dc <> '1'
        ORDER BY in_ymd DESC, in_dup ";

            System.Data.DataTable dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dR in dt.Rows)
                {
                    // The check runs before Add, so the list stops at Count entries.
                    if (ReturnValue.Count >= Count)
                        break;
                    ReturnValue.Add(Conversions.ToString(dR["in_ymd"]));
                }
            }
            else
            {
                ReturnValue.Add(Ymd);
            }

            dt.Dispose();

            return ReturnValue;
        }

        public static List<int> GetGroupVarIndexList(InputModel inR)
        {
            List<int> Result = new List<int>();

            int i = 1;

            // Returns 1-based positions of the var slots equal to "1". For example, var[0] = "1"
            // and var[4] = "1" give [1, 5]. var must hold at least 100 entries.
            do
            {
                if (Operators.CompareString(inR.var[i - 1], "1", false) == 0)
                {
                    Result.Add(i);
                }

                i += 1;
            } while (i <= 100);

            return Result;
        }

        public static Dictionary<int, string> GetHeaderTextDictionary(string gubun)
        {
            int i = 0;

            InputData iD = new InputData(gubun);
            InputModel Header = iD.GetHeaderModel("1");
            Dictionary<int, string> Result = new Dictionary<int, string>();

            // Keys are 0-based var indexes and only non-empty texts are kept. When no in_header
            // '1' row exists for the gubun, the dictionary stays empty.
            if (Header.Auto > 0)
            {
                do
                {
                    string varTxt = Header.var[i];

                    if (Operators.CompareString(varTxt, "", false) != 0)
                    {
                        Result.Add(i, varTxt);
                    }

                    i += 1;
                } while (i <= 99);
            }

            return Result;
        }

        public static int GetMaxDup(string chart, string ymd)
        {
            // This matches on chart and date across all gubun values. IFNULL turns "no live rows"
            // into -1 rather than NULL.
            return GetModel("IFNULL(MAX(in_dup), -1) in_dup", $"AND in_chart = '{SqlText.Escape(chart)}' AND in_ymd = '{SqlText.Escape(ymd)}' AND in_dc <> '1'").Dup;
        }

        private static string GetNonValueDisplaySql()
        {
            List<string> sqlQueryList = new List<string>();

            // Only in_var1 to in_var30 are tested. A row passes when any one of them is non-empty.
            for (int i = 1; i <= 30; i++)
            {

                sqlQueryList.Add($" in_var{i} <> '' ");

            }

            return $"({string.Join("OR", sqlQueryList.ToArray())})";
        }



        public int Save(InputModel inR, string ID)
        {
            long AffectedCount = 0;

            List<string> columnTxts = new List<string>();
            List<string> updateQueries = new List<string>();

            // This lists 100 column names, and the VALUES part below joins every entry of inR.var.
            // The two counts must match, so inR.var needs exactly 100 entries.
            for (int i = 1; i <= 100; i += 1)
            {
                columnTxts.Add($"in_var{i}");
                updateQueries.Add($"in_var{i} = VALUES(in_var{i})");
            }

            // On a key clash the row is updated, but in_header, in_chart, in_dc and the insert
            // user and time keep their stored values. New rows start with in_dc '0' and empty
            // update and delete audit fields.
            string sql = $@"
        INSERT INTO input(
        in_auto, in_gubun, in_header, in_chart, in_ymd, in_time, in_dup,
        in_dc, in_rl, in_section, in_user, in_inuser, in_indate, in_upuser, in_update, in_dcuser, in_dcdate,
        {string.Join(",", columnTxts.ToArray())},
        in_etc1, in_etc2, in_etc3, in_etc4, in_etc5, in_etc6, in_etc7, in_etc8, in_etc9, in_etc10, in_trust
        ) VALUES 
        (
        {inR.Auto}, '{SqlText.Escape(Gubun)}', '{SqlValue(inR.Header)}', '{SqlValue(inR.Chart)}', '{SqlValue(inR.Ymd)}', '{SqlValue(inR.Time)}', {inR.Dup},
        '0', '{SqlValue(inR.RL)}', '{SqlValue(inR.section)}', '{SqlValue(inR.user)}', '{SqlText.Escape(ID)}', DATE_FORMAT(now(), '%Y%m%d%H%i%s'), '', '', '', '', 
        '{string.Join("','", inR.var.Select(v => SqlValue(v)))}',
        '{SqlValue(inR.etc1)}', '{SqlValue(inR.etc2)}', '{SqlValue(inR.etc3)}', '{SqlValue(inR.etc4)}', '{SqlValue(inR.etc5)}', '{SqlValue(inR.etc6)}', '{SqlValue(inR.etc7)}', '{SqlValue(inR.etc8)}', '{SqlValue(inR.etc9)}', '{SqlValue(inR.etc10)}', '{SqlValue(inR.TrustText)}'
        )
        ON DUPLICATE KEY UPDATE 
        in_ymd = VALUES(in_ymd), 
        in_time = VALUES(in_time), 
        in_dup = VALUES(in_dup),
        in_rl = VALUES(in_rl),
        in_section = VALUES(in_section),
        in_user = VALUES(in_user),
        in_upuser = '{SqlText.Escape(ID)}', 
        in_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s'),
        in_gubun = VALUES(in_gubun),
        {string.Join(",", updateQueries.ToArray())},
        in_etc1 = VALUES(in_etc1),
        in_etc2 = VALUES(in_etc2),
        in_etc3 = VALUES(in_etc3),
        in_etc4 = VALUES(in_etc4),
        in_etc5 = VALUES(in_etc5),
        in_etc6 = VALUES(in_etc6),
        in_etc7 = VALUES(in_etc7),
        in_etc8 = VALUES(in_etc8),
        in_etc9 = VALUES(in_etc9),
        in_etc10 = VALUES(in_etc10),
        in_trust = VALUES(in_trust)";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir, ref AffectedCount);

            // "U" is chosen when the model already has a positive Auto, and "A" when it does not.
            LogSave(inR.Auto > 0 ? "U" : "A", (int)AffectedCount, ID);
            return (int)AffectedCount;
        }

        public void Delete(int inAuto , string ID)
        {
            // This is a soft delete: the row stays and only the delete flag, user and time change.
            // The log runs afterwards, so the logged copy already shows in_dc '1'.
            string sql = $@"
        UPDATE input SET 
          in_dc = '1'
        , in_dcuser = '{SqlText.Escape(ID)}'
        , in_dcdate = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
        WHERE in_auto = {inAuto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            LogSave("D", inAuto, ID);
        }

        public void DeleteData(int inAuto, string ID)
        {
            // LogSave copies the row out of input, so it has to run before the DELETE. Once the
            // row is gone there is nothing to copy.
            LogSave("D", inAuto, ID);
            string sql = $@"
DELETE FROM input 
WHERE in_auto = {inAuto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        private static string SqlValue(object value)
        {
            return SqlText.Escape(Convert.ToString(value));
        }

        void LogSave(string LogGubun, int Auto, string ID)
        {
            // The column list is read from the input table itself, so the same list names both the
            // inputlog target columns and the selected source columns. inputlog must therefore
            // contain every input column.
            string ColumnQuery = modCommon.GetFieldStr_FromTable(modCommon.WSREC.DBDir, "input");

            string sql = $@"
        INSERT INTO inputlog(
          in_loggubun, in_loguser, in_logcomputer, {ColumnQuery}
        ) SELECT 
          '{LogGubun}', '{SqlText.Escape(ID)}', '{modCommon.SqlStr(My.MyProject.Computer.Name)}', {ColumnQuery}
          FROM input
        WHERE in_auto = {Auto} ";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }
    }
}

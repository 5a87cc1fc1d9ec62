using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public struct IchModel
    {
        public long auto;
        public long itauto;
        public string chart;
        public string ibymd;
        public string saup;
        public string yuhyung;
        public string startymd;
        public string endymd;
        public string jabo;
        public string kwamok;
        public string gubun;
        public int toyakilsu;
        public string tetime;
        public string simchk;
        public string etc1;
        public string etc2;
        public string sang;
        public double bonkumak;
        public string etc3;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string dc;
        public string indate;
        public string update;
        public string dcdate;
        public string inuser;
        public string upuser;
        public string dcuser;
        public byte[] insign;
        public byte[] upsign;
        public byte[] dcsign;
        public string incert;
        public string upcert;
        public string dccert;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;

        public IchModel(System.Data.DataRow dRc)
        {
            // A column that is missing from the row reads as null instead of throwing. The string
            // fields then become "" through the concatenation with "".
            Func<string, object> colName = new Func<string, object>(colNm => { return !dRc.Table.Columns.Contains(colNm) ? null : dRc[colNm]; });
            // Only the byte[] sign fields go through this: DBNull becomes null so the cast does
            // not fail.
            Func<object, object> Nz = new Func<object, object>((object data) => { return Information.IsDBNull(data) ? null : data; });

            this.auto = Conversions.ToLong(colName("ch_auto"));
            this.itauto = Conversions.ToLong(colName("ch_itauto"));
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_chart"), "")));
            this.ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_ibymd"), "")));
            this.saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_saup"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_yuhyung"), "")));
            this.startymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_startymd"), "")));
            this.endymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_endymd"), "")));
            this.jabo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_jabo"), "")));
            this.kwamok = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_kwamok"), "")));
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_gubun"), "")));
            this.toyakilsu = Conversions.ToInteger(colName("ch_toyakilsu"));
            this.tetime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_tetime"), "")));
            this.simchk = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_simchk"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc2"), "")));
            this.sang = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_sang"), "")));
            this.bonkumak = Conversions.ToDouble(colName("ch_bonkumak"));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc5"), "")));
            this.etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc6"), "")));
            this.etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc7"), "")));
            this.etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc8"), "")));
            this.etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc9"), "")));
            this.etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc10"), "")));
            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dc"), "")));
            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_indate"), "")));
            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_update"), "")));
            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dcdate"), "")));
            this.inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_inuser"), "")));
            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_upuser"), "")));
            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dcuser"), "")));
            this.insign = (byte[])Nz(colName("ch_insign"));
            this.upsign = (byte[])Nz(colName("ch_upsign"));
            this.dcsign = (byte[])Nz(colName("ch_dcsign"));
            this.incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_incert"), "")));
            this.upcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_upcert"), "")));
            this.dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_dccert"), "")));
            this.etc11 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc11"), "")));
            this.etc12 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc12"), "")));
            this.etc13 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc13"), "")));
            this.etc14 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc14"), "")));
            this.etc15 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colName("ch_etc15"), "")));
        }

        public static string GetYuhyung(string chart, string ibymd, string ymd)
        {
            string ReturnValue;
            string Sql = "";

            // Dates are compared as strings, which works only for fixed-width yyyyMMdd text. An
            // empty ch_endymd means the coverage is still open. When rows overlap, only the first
            // row read is used.
            Sql = string.Format(@"
SELECT ch_yuhyung FROM ich
WHERE ch_chart = '{0}'
AND ch_ibymd = '{1}'
AND ch_startymd <= '{2}'
AND (ch_endymd = '' OR ch_endymd >= '{3}')
AND ch_jabo < '1' ", SqlText.Escape(chart), SqlText.Escape(ibymd), SqlText.Escape(ymd), SqlText.Escape(ymd));

            using (MySql.Data.MySqlClient.MySqlDataReader dR = modCommon.MyReader(modCommon.myCon, Sql, modCommon.WSREC.DBDir))
            {
                // No matching row gives an empty string rather than null.
                if (dR.Read())
                {
                    ReturnValue = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dR["ch_yuhyung"], "")));
                }
                else
                {
                    ReturnValue = "";
                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// Walks this stay's kind-3 rows for one etc9 value, newest start first, and stitches
        /// adjacent rows into one unbroken period. The end always comes from the newest row; the
        /// start moves back only while each earlier row ends the day before the current start. For
        /// example, with a newest row starting on the 10th and an older row ending on the 9th, the
        /// start becomes that older row's start. A gap does not stop the loop: later rows are still
        /// compared with the current start.
        /// </summary>
        public static (DateTime startYmd, DateTime endYmd) GetSpecificDatePeriod(string chart, string ibYmd, string Etc9)
        {
            IchModel Result = new IchModel();

            string Sql = $@"
SELECT ch_startymd, ch_endymd FROM ich
WHERE ch_chart = '{SqlText.Escape(chart)}'
AND ch_ibymd = '{SqlText.Escape(ibYmd)}'
AND ch_jabo < '1'
AND ch_etc4 = '3'
AND ch_etc9 = '{SqlText.Escape(Etc9)}'
ORDER BY ch_startymd DESC ";

            using (MySql.Data.MySqlClient.MySqlDataReader dR = modCommon.MyReader(modCommon.myCon, Sql, modCommon.WSREC.DBDir))
            {
                while (dR.Read())
                {
                    IchModel iR = new IchModel();
                    iR.startymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dR["ch_startymd"], "")));
                    iR.endymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dR["ch_endymd"], "")));

                    // An empty start means no row has been taken yet, so the first (newest) row
                    // seeds the result.
                    if (Operators.CompareString(Result.startymd, "", false) == 0)
                    {
                        Result = iR;
                    }
                    else
                    {
                        DateTime prevStartYmd = modCommon.getDate(Result.startymd);
                        DateTime ymd = modCommon.getDate(iR.endymd);

                        // Both sides are formatted as yyyyMMdd so that only the calendar day is
                        // compared, not the time of day.
                        if (Operators.CompareString($"{prevStartYmd.AddDays(-1):yyyyMMdd}", $"{ymd:yyyyMMdd}", false) == 0)
                        {
                            Result.startymd = iR.startymd;
                        }
                    }
                }
            }

            return (modCommon.getDate(Result.startymd), modCommon.getDate(Result.endymd));
        }
    }

    public class InputData
    {
        private readonly string Gubun;

        public InputData(string Gubun)
        {
            this.Gubun = Gubun;
        }

        /// <summary>
        /// Header "1" holds the field labels and "3" the group rows, while body entries use "0".
        /// Gubun and Header are set even when no row is found, so an empty model still carries its
        /// keys.
        /// </summary>
        public InputModel GetHeaderModel(string Header)
        {
            InputModel iR = new InputModel(null);
            InputModel bR = GetModel("*", $" \r\nAND in_gubun = '{SqlText.Escape(Gubun)}'\r\nAND in_header = '{SqlText.Escape(Header)}' ");
            bR.Gubun = Gubun;
            bR.Header = Header;
            return bR;
        }

        public static InputModel GetModel(string fromQuery = "*", string whereQuery = null, bool nonValueDisplay = false)
        {
            List<InputModel> InputModels = GetList(fromQuery, whereQuery, nonValueDisplay);

            // An empty result gives a default model, so callers test Auto > 0 rather than null.
            return InputModels.Count > 0 ? InputModels[0] : new InputModel();
        }

        /// <summary>
        /// whereQuery is appended as written, so it must begin with AND (or ORDER BY) and carry its
        /// own escaping.
        /// </summary>
        public static List<InputModel> GetList(string fromQuery = "*", string whereQuery = null, bool nonValueDisplay = false)
        {
            List<InputModel> InputModels = new List<InputModel>();
            string SqlQuery = $@"
    SELECT {fromQuery} FROM input
WHERE 1 = 1 ";

            if (nonValueDisplay == true)
            {
                SqlQuery += " AND " + GetNonValueDisplaySql();
            }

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

        /// <summary>
        /// Returns -1 when the entry exists and is soft-deleted, and 0 otherwise, including when no
        /// row is found.
        /// </summary>
        public static int IsDc(long inAuto)
        {
            // A missing row yields an empty model whose Auto is not above 0.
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

        /// <summary>
        /// An empty autos array produces IN (), which MySQL rejects.
        /// </summary>
        public List<InputModel> GetBodyModelsByAutos(int[] autos)
        {
            return GetList("*", $@"
AND in_gubun = '{SqlText.Escape(Gubun)}'
AND in_header = '0' 
AND in_auto IN ({string.Join(",", autos)}) 
AND in_dc <> '1' 
ORDER BY in_ymd DESC, in_dup");
        }

        public List<InputModel> GetBodyModels(string Chart, string Ymd, string Eymd = "")
        {
            // An empty end date means a single day, so Eymd falls back to Ymd.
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

        /// <summary>
        /// Only dates before Ymd are returned, newest first. When there are none, Ymd itself is
        /// returned so the list is never empty.
        /// </summary>
        public List<string> GetYmds(string Chart, string Ymd, int Count = 30)
        {
            List<string> ReturnValue = new List<string>();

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
                // This is the fallback for a chart with no earlier entries.
                ReturnValue.Add(Ymd);
            }

            dt.Dispose();

            return ReturnValue;
        }

        /// <summary>
        /// Indexes are 1-based, matching the in_varN column numbers. A field counts as a group
        /// field only when its value is exactly "1".
        /// </summary>
        public static List<int> GetGroupVarIndexList(InputModel inR)
        {
            List<int> Result = new List<int>();

            int i = 1;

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

        /// <summary>
        /// Keys are 0-based positions in var, unlike the 1-based indexes from GetGroupVarIndexList.
        /// Empty labels are skipped, and a missing header gives an empty dictionary.
        /// </summary>
        public static Dictionary<int, string> GetHeaderTextDictionary(string gubun)
        {
            int i = 0;

            InputData iD = new InputData(gubun);
            InputModel Header = iD.GetHeaderModel("1");
            Dictionary<int, string> Result = new Dictionary<int, string>();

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
            // IFNULL makes the result -1 when the chart has no live entry on that day, so max + 1
            // starts numbering at 0.
            return GetModel("IFNULL(MAX(in_dup), -1) in_dup", $"AND in_chart = '{SqlText.Escape(chart)}' AND in_ymd = '{SqlText.Escape(ymd)}' AND in_dc <> '1'").Dup;
        }

        /// <summary>
        /// Only in_var1..in_var30 are checked, so a row whose values are all in later columns is
        /// filtered out.
        /// </summary>
        private static string GetNonValueDisplaySql()
        {
            List<string> sqlQueryList = new List<string>();

            for (int i = 1; i <= 30; i++)
            {

                sqlQueryList.Add($" in_var{i} <> '' ");

            }

            // This builds an OR of the 30 checks and wraps it in parentheses so it binds as one
            // condition after the preceding AND.
            return $"({string.Join("OR", sqlQueryList.ToArray())})";
        }



        public int Save(InputModel inR, string ID)
        {
            long AffectedCount = 0;

            List<string> columnTxts = new List<string>();
            List<string> updateQueries = new List<string>();

            for (int i = 1; i <= 100; i += 1)
            {
                columnTxts.Add($"in_var{i}");
                updateQueries.Add($"in_var{i} = VALUES(in_var{i})");
            }

            // This is an upsert keyed on in_auto. inR.var must hold exactly 100 values to line up
            // with in_var1..in_var100. in_dc is set to '0' only on insert and is absent from the
            // update list, so saving a soft-deleted row does not restore it. in_header and
            // in_chart are also left unchanged on update, and in_inuser and in_indate keep their
            // first values.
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

            // A positive Auto means an existing row was edited, which is logged as "U"; zero or
            // less is logged as an addition.
            LogSave(inR.Auto > 0 ? "U" : "A", (int)AffectedCount, ID);
            return (int)AffectedCount;
        }

        public void Delete(int inAuto , string ID)
        {
            string sql = $@"
        UPDATE input SET 
          in_dc = '1'
        , in_dcuser = '{SqlText.Escape(ID)}'
        , in_dcdate = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
        WHERE in_auto = {inAuto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            // The log is written after the update, so the copied row already carries in_dc = '1'
            // and the delete user and time.
            LogSave("D", inAuto, ID);
        }

        /// <summary>
        /// The log is written first because LogSave copies the row out of input; once the DELETE
        /// has run there is nothing left to copy.
        /// </summary>
        public void DeleteData(int inAuto, string ID)
        {
            LogSave("D", inAuto, ID);
            string sql = $@"
DELETE FROM input 
WHERE in_auto = {inAuto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Convert.ToString turns null into "", so the value always passes through Escape as text.
        /// </summary>
        private static string SqlValue(object value)
        {
            return SqlText.Escape(Convert.ToString(value));
        }

        /// <summary>
        /// This copies the current input row column-for-column into inputlog, tagged with the
        /// action, user and machine name. If no row has that Auto, nothing is logged.
        /// </summary>
        void LogSave(string LogGubun, int Auto, string ID)
        {
            // The column list is read from the table at run time, so both tables must keep
            // matching column names.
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

/*
 * Reads and writes rows of the loginacclog table through modCommon's query helpers. GetList builds
 * a SELECT from caller-supplied column and condition fragments and maps each returned DataRow into
 * a loginAcclogModel struct; GetModel takes the first of those. lalRecordSetting fills a model
 * from its arguments plus modCommon.COMNAME and COMIP, then lalTableInsert writes it with a
 * REPLACE statement whose string values pass through Esc. lalRecordClear resets a caller's struct
 * in place.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class loginAcclogData
    {
        public loginAcclogData()
        {
        }

        public static loginAcclogModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            if (list.Count > 0)
            {
                return list[0];
            }
            // loginAcclogModel is a struct, so with no rows this returns an instance with Auto 0
            // and null strings, never null. Callers must test a field rather than compare the
            // result with null.
            return default;
        }

        public static List<loginAcclogModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<loginAcclogModel>();
            // The WHERE 1 = 1 and its trailing space let whereQuery be appended as is, so it must
            // start with a connector such as AND. Both fragments are spliced in unchanged and must
            // already be valid SQL.
            string query = $@"
    SELECT {fromQuery} FROM loginacclog
WHERE 1 = 1 ";
            if (whereQuery != null)
                query += whereQuery;

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    list.Add(new loginAcclogModel(item));
                }
            }
            dt.Dispose();

            return list;
        }

        private static string Esc(string value)
        {
            // A null stays null here, and when it is interpolated into the quoted slots of
            // lalTableInsert it becomes '', so the column receives an empty string, not SQL NULL.
            if (value == null)
                return null;

            return MySqlHelper.EscapeString(value);
        }

        public void lalTableInsert(loginAcclogModel lalR)
        {
            string SQL;
            // The server fills the date column from now() as 14-digit yyyyMMddHHmmss text, and the
            // first column is given a literal NULL, so the model's Ymd and Auto are ignored.
            // llAuto is inserted unquoted as a number.
            SQL = $@" REPLACE INTO loginacclog 
              ( lal_auto, lal_llauto, lal_date, lal_user, lal_name, lal_computer, lal_computerip, 
                lal_program, lal_kind, lal_kindname, lal_chart, lal_suname, lal_sex, lal_birthday, 
                lal_etc1, lal_etc2, lal_etc3, lal_etc4, lal_etc5 ) VALUES ( 
                NULL, {lalR.llAuto}, DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '{Esc(lalR.User)}', '{Esc(lalR.Name)}', '{Esc(lalR.Computer)}', '{Esc(lalR.computerIP)}', 
                '{Esc(lalR.Program)}', '{Esc(lalR.Kind)}', '{Esc(lalR.kindName)}', '{Esc(lalR.Chart)}', '{Esc(lalR.Suname)}', '{Esc(lalR.Sex)}', '{Esc(lalR.birthDay)}', 
                '{Esc(lalR.Etc1)}', '{Esc(lalR.Etc2)}', '{Esc(lalR.Etc3)}', '{Esc(lalR.Etc4)}', '{Esc(lalR.Etc5)}' ) ";
            modCommon.My_EXECUTE(modCommon.myCon, SQL);
        }

        public void lalRecordSetting(string ID, string Name, double llAuto, string Program, string Kind, string kindName, string Chart, string Suname, string Sex, string birthDay)
        {
            loginAcclogModel lalR;
            lalR = new loginAcclogModel();
            // Auto and Ymd are only placeholders, because lalTableInsert writes NULL and the
            // server time for those columns instead.
            lalR.Auto = 0;
            lalR.llAuto = llAuto;
            lalR.Ymd = "";
            lalR.User = ID;
            lalR.Name = Name;
            lalR.Computer = modCommon.COMNAME;
            lalR.computerIP = modCommon.COMIP;
            lalR.Program = Program;
            lalR.Kind = Kind;
            lalR.kindName = kindName;
            lalR.Chart = Chart;
            lalR.Suname = Suname;
            lalR.Sex = Sex;
            lalR.birthDay = birthDay;
            lalR.Etc1 = "";
            lalR.Etc2 = "";
            lalR.Etc3 = "";
            lalR.Etc4 = "";
            lalR.Etc5 = "";

            lalTableInsert(lalR);
        }

        /// <summary>
        /// ref is required because loginAcclogModel is a struct; without it the fields of a copy
        /// would be reset and the caller's value left untouched. Strings become empty rather than
        /// null.
        /// </summary>
        public void lalRecordClear(ref loginAcclogModel lalM)
        {
            lalM.Auto = 0;
            lalM.llAuto = 0;
            lalM.Ymd = "";
            lalM.User = "";
            lalM.Name = "";
            lalM.Computer = "";
            lalM.computerIP = "";
            lalM.Program = "";
            lalM.Kind = "";
            lalM.kindName = "";
            lalM.Chart = "";
            lalM.Suname = "";
            lalM.Sex = "";
            lalM.birthDay = "";
            lalM.Etc1 = "";
            lalM.Etc2 = "";
            lalM.Etc3 = "";
            lalM.Etc4 = "";
            lalM.Etc5 = "";
        }
    }
    public struct loginAcclogModel
    {
        public double Auto;
        public double llAuto;
        public string Ymd;
        public string User;
        public string Name;
        public string Computer;
        public string computerIP;
        public string Program;
        public string Kind;
        public string kindName;
        public string Chart;
        public string Suname;
        public string Sex;
        public string birthDay;
        public string Etc1;
        public string Etc2;
        public string Etc3;
        public string Etc4;
        public string Etc5;

        public loginAcclogModel(DataRow dRc)
        {
            // Returns null for a column the row's table lacks, which Conversions turns into 0 for
            // the numeric fields and null for the strings, so a partial SELECT column list still
            // constructs.
            object FN(object colNm)
            {
                if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                {
                    return null;
                }

                return dRc[Conversions.ToString(colNm)];
            }
            Auto = Conversions.ToDouble(FN("lal_auto"));
            llAuto = Conversions.ToDouble(FN("lal_llauto"));
            Ymd = Conversions.ToString(FN("lal_date"));
            User = Conversions.ToString(FN("lal_user"));
            Name = Conversions.ToString(FN("lal_name"));
            Computer = Conversions.ToString(FN("lal_computer"));
            computerIP = Conversions.ToString(FN("lal_computerip"));
            Program = Conversions.ToString(FN("lal_program"));
            Kind = Conversions.ToString(FN("lal_kind"));
            kindName = Conversions.ToString(FN("lal_kindname"));
            Chart = Conversions.ToString(FN("lal_chart"));
            Suname = Conversions.ToString(FN("lal_suname"));
            Sex = Conversions.ToString(FN("lal_sex"));
            birthDay = Conversions.ToString(FN("lal_birthday"));
            Etc1 = Conversions.ToString(FN("lal_etc1"));
            Etc2 = Conversions.ToString(FN("lal_etc2"));
            Etc3 = Conversions.ToString(FN("lal_etc3"));
            Etc4 = Conversions.ToString(FN("lal_etc4"));
            Etc5 = Conversions.ToString(FN("lal_etc5"));
        }
    }
}

/*
 * Reads rows of the jk table, or of hjk when the hanbang flag is set, into JkModel values, where
 * every present column becomes a trimmed string. The static GetList builds a SELECT from
 * caller-supplied column and condition text, and GetModel and GetYCode take its first row. The
 * nested Find class takes a different path: SetData loads the table once into a shared DataSet.
 * Its GetModel then answers code-and-date lookups in memory and memoizes each hit in a dictionary
 * keyed by table flag, code and date.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public struct JkModel
    {
        public string code;
        public string ymd;
        public string ycode;
        public string kormyung;
        public string engmyung;
        public string engname;
        public string tejang;

        public string bogu;
        public string bogasan;
        public string jbgu;
        public string jbgasan;
        public string sjgu;
        public string sjgasan;

        public string gHcheck;
        public string smcheck;
        public string naicheck;
        public string xraycheck;
        public string macheck;
        public string ycodecheck;

        public string bodanga;
        public string bokdanga;
        public string bosdanga;
        public string jbdanga;
        public string jbkdanga;
        public string jbsdanga;
        public string ildanga;
        public string noincheck;
        public string extend;
        public string daeche;
        public string username;
        public string addPct;
        public string minusPct;

        public string dur;
        public string age;
        public string agedanwi;

        public string etc1;
        public string etc2;
        public string etc3;
        public string multiple;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;



        /// <summary>
        /// Builds a model from one result row, so it works with any column subset. A column absent
        /// from the row's table yields null, and both null and DBNull concatenate with "" to an
        /// empty string. Every field therefore ends up a trimmed non-null string: selecting only
        /// jk_code with value " A1 " gives code "A1" and "" everywhere else.
        /// </summary>
        public JkModel(DataRow dRc)
        {
            object getColumn(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            // Starts from the all-default struct, so every field is definitely assigned before the
            // per-column assignments below.
            this = new JkModel();

            code = (getColumn("jk_code")+"").Trim();
            ymd = (getColumn("jk_ymd") + "").Trim();
            ycode = (getColumn("jk_ycode") + "").Trim();
            kormyung = (getColumn("jk_kormyung") + "").Trim();
            engmyung = (getColumn("jk_engmyung") + "").Trim();
            engname = (getColumn("jk_engname") + "").Trim();
            tejang = (getColumn("jk_tejang") + "").Trim();

            bogu = (getColumn("jk_bogu") + "").Trim();
            bogasan = (getColumn("jk_bogasan") + "").Trim();
            jbgu = (getColumn("jk_jbgu") + "").Trim();
            jbgasan = (getColumn("jk_jbgasan") + "").Trim();
            sjgu = (getColumn("jk_sjgu") + "").Trim();
            sjgasan = (getColumn("jk_sjgasan") + "").Trim();

            gHcheck = (getColumn("jk_gHcheck") + "").Trim();
            smcheck = (getColumn("jk_smcheck") + "").Trim();
            naicheck = (getColumn("jk_naicheck") + "").Trim();
            xraycheck = (getColumn("jk_xraycheck") + "").Trim();
            macheck = (getColumn("jk_macheck") + "").Trim();
            ycodecheck = (getColumn("jk_ycodecheck") + "").Trim();

            bodanga = (getColumn("jk_bodanga") + "").Trim();
            bokdanga = (getColumn("jk_bokdanga") + "").Trim();
            bosdanga = (getColumn("jk_bosdanga") + "").Trim();
            jbdanga = (getColumn("jk_jbdanga") + "").Trim();
            jbkdanga = (getColumn("jk_jbkdanga") + "").Trim();
            jbsdanga = (getColumn("jk_jbsdanga") + "").Trim();
            ildanga = (getColumn("jk_ildanga") + "").Trim();
            noincheck = (getColumn("jk_noincheck") + "").Trim();
            extend = (getColumn("jk_extend") + "").Trim();
            daeche = (getColumn("jk_daeche") + "").Trim();
            username = (getColumn("jk_username") + "").Trim();
            addPct = (getColumn("jk_addPct") + "").Trim();
            minusPct = (getColumn("jk_minusPct") + "").Trim();

            dur = (getColumn("jk_dur") + "").Trim();
            age = (getColumn("jk_age") + "").Trim();
            agedanwi = (getColumn("jk_agedanwi") + "").Trim();

            etc1 = (getColumn("jk_etc1") + "").Trim();
            etc2 = (getColumn("jk_etc2") + "").Trim();
            etc3 = (getColumn("jk_etc3") + "").Trim();
            multiple = (getColumn("jk_multiple") + "").Trim();
            etc4 = (getColumn("jk_etc4") + "").Trim();
            etc5 = (getColumn("jk_etc5") + "").Trim();
            etc6 = (getColumn("jk_etc6") + "").Trim();
            etc7 = (getColumn("jk_etc7") + "").Trim();
            etc8 = (getColumn("jk_etc8") + "").Trim();
            etc9 = (getColumn("jk_etc9") + "").Trim();
            etc10 = (getColumn("jk_etc10") + "").Trim();
        }
    }

    public class JkData
    {
        /// <summary>
        /// Returns the first row of GetList, or a parameterless JkModel when nothing matches. Its
        /// fields are null rather than "", which lets callers tell no row apart from empty columns.
        /// </summary>
        public static JkModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<JkModel> rslt = GetList(fromQuery, whereQuery, hanbang);
            if (rslt.Count > 0) return rslt[0];
            return new JkModel();
        }

        /// <summary>
        /// The statement ends in WHERE 1 = 1, so whereQuery must begin with AND, ORDER BY or
        /// similar text that can follow a condition. Without a whereQuery, every row of the chosen
        /// table is returned.
        /// </summary>
        public static List<JkModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<JkModel> rtnList = new List<JkModel>();
            string selQry = string.Format(@"
    SELECT {0} FROM {1}
WHERE 1 = 1 ", fromQuery, hanbang ? "hjk" : "jk");

            if (whereQuery != null)
            {
                selQry += whereQuery;
            }

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, selQry, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    rtnList.Add(new JkModel(dRc));
                }
            }
            // The table is only needed until the rows are copied into models, so it is disposed
            // before returning.
            dt.Dispose();
            return rtnList;
        }

        public class Find : DataFindBase
        {
            public Find()
            {
                SetTableName("jk", "hjk");
            }

            /// <summary>
            /// The table is queried only when the DataSet lacks one under TableName, so later calls
            /// reuse the loaded rows. When codeArray is set, only those codes are loaded, each
            /// escaped before being placed in the IN list.
            /// </summary>
            public void SetData(bool hanbang)
            {
                this.hanbang = hanbang;
                if (dS.Tables.Contains(TableName) == false)
                {

                    string selQry = string.Format(@"
SELECT {0} FROM {1} WHERE 1=1 ", fromQuery, TableName);
                    if (codeArray != null) selQry +=  string.Format(" \r\nAND jk_code IN ('{0}')", string.Join("','", codeArray.Select(c => MySqlHelper.EscapeString(c + ""))));
                    DataTable dt = modCommon.My_SELECT(modCommon.myCon, selQry, modCommon.WSREC.DBDir);
                    // The composite key on jk_code and jk_ymd reflects that one code can have
                    // several rows distinguished by date.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["jk_code"], dt.Columns["jk_ymd"] };
                    dt.TableName = TableName;
                    dS.Tables.Add(dt);
                }
            }

            /// <summary>
            /// Finds the latest row for ysCode whose jk_ymd is not after ymd. With rows dated
            /// 20200101 and 20210101 and ymd 20201231, the descending sort puts 20200101 first. The
            /// dates are compared as strings, so they must share one fixed-width format. Only hits
            /// are stored in dataDict, so a code with no row is searched again on every call.
            /// </summary>
            public JkModel GetModel(string ysCode, string ymd)
            {
                // hanbang is part of the key, so models read from the two tables never share a
                // cache entry.
                string key = $"{hanbang}|{ysCode}|{ymd}";

                JkModel rslt = default(JkModel);
                if (dataDict.TryGetValue(key, out object dataModel))
                {
                    rslt = dataModel == null ? new JkModel() : (JkModel)dataModel;
                }
                else
                {
                    DataRow[] dRows = dT.Select($"jk_code = '{ysCode?.Replace("'", "''")}' AND jk_ymd <= '{ymd?.Replace("'", "''")}'", "jk_ymd DESC");
                    if (dRows.Count() > 0)
                    {
                        rslt = new JkModel(dRows[0]);
                        dataDict.Add(key, rslt);
                    }
                    else
                    {
                        rslt = new JkModel();
                    }
                }
                return rslt;
            }
        }

        /// <summary>
        /// Fetches just the jk_ycode column of the latest row dated on or before ymd. When nothing
        /// matches, the empty JkModel from GetModel makes the result null.
        /// </summary>
        public static string GetYCode(string ysCode, string ymd, bool hanbang)
        {
            return GetModel("jk_ycode", $@"
        AND jk_code = '{ysCode?.Replace("'", "''")}'
        AND jk_ymd <= '{ymd?.Replace("'", "''")}' 
        ORDER BY jk_ymd DESC ", hanbang).ycode;
        }


    }
}

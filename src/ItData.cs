/*
 * Reads rows of the it table into ItModel objects, joins them with ich rows and, on request, the
 * latest matching bsh row, copies a stored it row into itlog, and checks whether a chart has rows
 * that start and end on one date. Every query is built as SQL text, with values escaped through
 * modCommon.SqlStr, and runs through the modCommon helpers on modCommon.myCon with WSREC.DBDir.
 * GetModel builds on GetList, and LogSave builds on GetModel. All of them turn each returned
 * DataRow into model objects.
 */
using FarPoint.Win;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

    using MySql.Data.MySqlClient;

    namespace lanviNix
    {
        public class ItData
        {
            #region Select
            public ItData() { }

            /// <summary>
            /// Takes the first element of GetList and returns default(ItModel) when nothing
            /// matches, so callers must check the result before using it.
            /// </summary>
            public static ItModel GetModel(string fromQuery = "*", string whereQuery = null)
            {
                var list = GetList(fromQuery, whereQuery);
                if (list.Count > 0)
                {
                    return list[0];
                }
                return default;
            }

            public static List<ItModel> GetList(string fromQuery = "*", string whereQuery = null)
            {
                List<ItModel> list = new List<ItModel>();

                // The WHERE 1 = 1 lets whereQuery be appended unchanged, so it must begin with its
                // own keyword, for example "AND it_auto = 5". fromQuery is inserted as the raw
                // column list.
                string rsQuery = string.Format(@"
    SELECT {0} FROM it
WHERE 1 = 1 ", fromQuery);


                if (whereQuery != null) { rsQuery += whereQuery; }

                DataTable dt = modCommon.My_SELECT(modCommon.myCon, rsQuery, modCommon.WSREC.DBDir);
                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dR in dt.Rows)
                    {
                        list.Add(new ItModel(dR));
                    }
                }
                dt.Dispose();
                return list;
            }

            public static List<Tuple<ItModel, IchModel, BshModel>> GetIbwonList(string ymd, string fromQuery = "*", string whereQuery = null)
            {
                List<Tuple<ItModel, IchModel, BshModel>> list = new List<Tuple<ItModel, IchModel, BshModel>>();


                // Splits the column list on commas and trims each name. Names starting with "bsh_"
                // are read through the bsh subquery, and the rest come from it or ich. For
                // "it_chart, ch_startymd, bsh_ymd" this gives tableList [bsh_ymd] and columnDtList
                // [it_chart, ch_startymd].
                var columnList = Strings.Split(fromQuery, ",").Select(x => x?.Trim()).ToList();
                var tableList = columnList.FindAll(x => Strings.Left(x, 4) == "bsh_").ToList();
                var columnDtList = columnList.FindAll(x => Strings.Left(x, 4) != "bsh_").ToList();
                // When fromQuery is "*", both lists render as "*". The "*" entry does not start
                // with "bsh_", so no subquery is added in that case. An empty list renders as "1"
                // so the SELECT stays valid.
                Func<List<string>, string, string> fnQuery = (xList, delimiter) => { return (fromQuery?.Trim() == "*") ? "*" : (xList.Count == 0 ? "1" : string.Join(",", xList)); };
                // Rebuilds one DataRow whose columns are the requested bsh_ names. Values come
                // from splitting bshcolumns on "|^" and are assigned by position, which relies on
                // CONCAT_WS joining them in tableList order.
                Func<DataRow, BshModel> fnBshModelDt = (dR) =>
                {
                    if (tableList.Count > 0)
                    {
                        var newDt = new DataTable();
                        foreach (var columnName in tableList)
                        {
                            newDt.Columns.Add(columnName);
                        }
                        var rdtArr = Strings.Split(Conversions.ToString(dR["bshcolumns"] + "").Trim(), "|^");
                        var newDr = newDt.NewRow();
                        for (int aa = 0; aa <= Information.UBound(rdtArr); aa++)
                        {
                            newDr[tableList[aa]] = rdtArr[aa];
                        }
                        newDt.Rows.Add(newDr);
                        return new BshModel(newDt.Rows[0]);
                    }
                    else
                    {
                        return default;
                    }

                };


                // When fromQuery is "*", this line alone selects every column of it and ich.
                string rsQuery = string.Format(@"
SELECT {0} ", fnQuery(columnDtList, ","));

                // The correlated subquery picks the bsh row with the same chart and ibymd whose
                // bsh_ymd is latest but not after ymd. It returns that row's requested columns as
                // one joined string named bshcolumns.
                if (tableList.Count > 0)
                {
                    rsQuery += string.Format(@"
, ( SELECT CONCAT_WS('|^',{0}) bshcolumns 
    FROM bsh 
    WHERE bsh_chart = it_chart 
    AND bsh_ibymd = it_ibymd 
    AND bsh_ymd <= '{1}' 
    ORDER BY bsh_ymd DESC 
    LIMIT 1) bshcolumns", fnQuery(tableList, ","), modCommon.SqlStr(ymd));
                }

                // Keeps it rows entered on or before ymd whose ich period covers ymd; an empty
                // ch_endymd counts as still open. All dates, and ch_jabo against '1', are compared
                // as text, so the order holds only for values in one fixed-width digit format.
                rsQuery += string.Format(@"
FROM it
INNER JOIN ich
ON it_auto = ch_itauto 
WHERE 1=1 
AND it_ibymd <= '{0}'
AND ch_startymd <= '{1}'
AND (ch_endymd = '' OR ch_endymd >= '{2}')
AND ch_jabo < '1'
{3}", modCommon.SqlStr(ymd), modCommon.SqlStr(ymd), modCommon.SqlStr(ymd), whereQuery);



                DataTable dt = modCommon.My_SELECT(modCommon.myCon, rsQuery, modCommon.WSREC.DBDir);
                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow dR in dt.Rows)
                    {
                        // Each joined row feeds both the ItModel and the IchModel constructors.
                        // The third item is default when no bsh_ columns were requested.
                        var itModel = new ItModel(dR);
                        var ichModel = new IchModel(dR);
                        var bshModel = fnBshModelDt(dR);

                        list.Add(Tuple.Create(itModel, ichModel, bshModel));
                    }
                }
                dt.Dispose();
                return list;
            }
            #endregion

            #region 등록
            /// <summary>
            /// itlog 에 현재데이타 저장 - 수정후 호출
            /// </summary>
            public static void LogSave(long itAuto, string id)
            {
                // Reloads the row's current stored values by it_auto, so the copy reflects what
                // was last saved rather than any in-memory state.
                ItModel model = GetModel("*", $@"AND it_auto = {itAuto}");

                // Most fields copy the model, with some exceptions. it_date is set to the current
                // server time as digits. it_username takes the id argument. it_etc15 takes this
                // machine's name. The three sign columns are written as NULL. it_sangkumak is
                // inserted unquoted, so it must be numeric.
                string rsQuery = string.Format(@"
REPLACE itlog SET 
  it_logauto = NULL
, it_date = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, it_auto = {0}
, it_chart = '{1}'
, it_ibymd = '{2}'
, it_ibtime = '{3}'
, it_saup = '{4}'
, it_fymd = '{5}'
, it_jinchal = '{6}'
, it_chojae = '{7}'
, it_gubun = '{8}'
, it_suname = '{9}'
, it_jumin = '{10}'
, it_teymd = '{11}'
, it_tetime = '{12}'
, it_bscode = '{13}'
, it_chamoney = '{14}'
, it_sikdae = '{15}'
, it_doload = '{16}'
, it_ibload = '{17}'
, it_chamgo = '{18}'
, it_gongsang = '{19}'
, it_gongje = '{20}'
, it_drgcode = '{21}'
, it_tedaegi = '{22}'
, it_username = '{23}'
, it_etc1 = '{24}'
, it_etc2 = '{25}'
, it_etc3 = '{26}'
, it_etc4 = '{27}'
, it_etc5 = '{28}'
, it_ing = '{29}'
, it_np = '{30}'
, it_group = '{31}'
, it_sanggubun = '{32}'
, it_sangkumak = {33}
, it_etc6 = '{34}'
, it_etc7 = '{35}'
, it_etc8 = '{36}'
, it_etc9 = '{37}'
, it_etc10 = '{38}'
, it_dc = '{39}'
, it_indate = '{40}'
, it_update = '{41}'
, it_dcdate = '{42}'
, it_upuser = '{43}'
, it_dcuser = '{44}'
, it_insign = NULL
, it_upsign = NULL
, it_dcsign = NULL
, it_incert = '{45}'
, it_upcert = '{46}'
, it_dccert = '{47}'
, it_etc11 = '{48}'
, it_etc12 = '{49}'
, it_etc13 = '{50}'
, it_etc14 = '{51}'
, it_etc15 = '{52}'
, it_enctype = '{53}'
, it_birthday = '{54}'
, it_sex = '{55}'
, it_highrisk = '{56}'
, it_guardianname = '{57}'
, it_guardiantel = '{58}'
, it_guardianname2 = '{59}'
, it_guardiantel2 = '{60}'
, it_etc19 = '{61}'
, it_etc20 = '{62}'
, it_etc21 = '{63}' ",
   itAuto, SqlText(model.chart), SqlText(model.ibymd), SqlText(model.ibtime), SqlText(model.saup), SqlText(model.fymd), SqlText(model.jinchal), SqlText(model.chojae), SqlText(model.gubun),
   SqlText(model.suname), SqlText(model.jumin), SqlText(model.teymd), SqlText(model.tetime), SqlText(model.bscode), SqlText(model.chamoney), SqlText(model.sikdae), SqlText(model.doload),
   SqlText(model.ibload), modCommon.SqlStr(model.chamgo), SqlText(model.gongsang), SqlText(model.gongje), SqlText(model.drgcode), SqlText(model.tedaegi),
   SqlText(id), SqlText(model.etc1), SqlText(model.etc2), SqlText(model.etc3), SqlText(model.etc4), SqlText(model.etc5), SqlText(model.ing), SqlText(model.np), SqlText(model.group), SqlText(model.sanggubun),

   model.sangkumak, SqlText(model.etc6), SqlText(model.etc7), SqlText(model.etc8), SqlText(model.etc9), SqlText(model.etc10), SqlText(model.dc), SqlText(model.indate),
   SqlText(model.update), SqlText(model.dcdate), SqlText(model.upuser), SqlText(model.dcuser), SqlText(model.incert), SqlText(model.upcert), SqlText(model.dccert), SqlText(model.etc11),
   SqlText(model.etc12), SqlText(model.etc13), SqlText(model.etc14), modCommon.SqlStr(Environment.MachineName), SqlText(model.enctype),
   SqlText(model.birthday), SqlText(model.sex), SqlText(model.highrisk), SqlText(model.guardianname), SqlText(model.guardiantel),
SqlText(model.guardianname2), SqlText(model.guardiantel2), SqlText(model.etc19), SqlText(model.etc20), SqlText(model.etc21));


                // The REPLACE runs without reading back any result.
                modCommon.My_EXECUTE(modCommon.myCon, rsQuery, modCommon.WSREC.DBDir);
            }
            #endregion

            /// <summary>
            /// 재입원 여부
            /// </summary>
            public static bool IsReIbwon(string chart, string ymd)
            {
                // Returns true only when at least two rows match, one with it_ibymd equal to ymd
                // and one with it_teymd equal to ymd. For ymd "0110", rows (ibymd 0105, teymd
                // 0110) and (ibymd 0110, teymd "") give cnt 2 with both flags set, so true. A
                // single row matching both dates gives cnt 1, so false.
                bool rtn = false;
                var rsQuery = $@"
SELECT it_ibymd, it_teymd FROM it 
WHERE it_chart = '{modCommon.SqlStr(chart)}' 
AND ( it_ibymd =  '{modCommon.SqlStr(ymd)}' OR it_teymd = '{modCommon.SqlStr(ymd)}' ) 
ORDER BY it_ibymd ";

                int cnt = 0;
                bool isIbymd = false;
                bool isTeymd = false;

                // The using block disposes the reader after the loop, including when Read throws.
                using (var dR = modCommon.MyReader(modCommon.myCon, rsQuery, modCommon.WSREC.DBDir))
                {
                    while (dR.Read())
                    {
                        // Database values are trimmed but ymd is not, so a ymd with surrounding
                        // spaces never sets either flag.
                        var ibymd = Conversions.ToString(dR["it_ibymd"] + "").Trim();
                        var teymd = Conversions.ToString(dR["it_teymd"] + "").Trim();
                        if (ibymd == ymd)
                        {
                            isIbymd = true;
                        }
                        if (teymd == ymd)
                        {
                            isTeymd = true;
                        }
                        ++cnt;
                    }
                    rtn = (cnt >= 2 && isIbymd && isTeymd);
                }

                return rtn;
            }

            /// <summary>
            /// Convert.ToString turns a null object into an empty string, so absent model fields
            /// are written as ''.
            /// </summary>
            private static string SqlText(object value)
            {
                return modCommon.SqlStr(Convert.ToString(value));
            }
        }
    }

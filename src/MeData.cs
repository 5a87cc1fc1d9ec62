/*
 * Reads and writes rows of the me table through modCommon's shared connection and WSREC.DBDir.
 * GetList runs a SELECT built from caller text and turns each row into a MeModel, and GetModel
 * keeps the first of those. Add sends one message to every computer that ComputerListSeek finds
 * for a bu/sebu pair, upserting one row per recipient through Insert.
 */
using Dapper;
using FarPoint.Win;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;

namespace lanviNix
{
    public class MeData
    {
        public MeData()
        {
        }

        /// <summary>
        /// With no match the result is a default MeModel whose fields are all null.
        /// </summary>
        public static MeModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<MeModel> lists = GetList(fromQuery, whereQuery);
            return lists.Count > 0 ? lists[0] : new MeModel();
        }

        public static List<MeModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<MeModel> lists = new List<MeModel>();
            // whereQuery is appended right after "WHERE 1 = 1 ", so it must begin with a
            // connector: " AND me_chk = '0'" yields "WHERE 1 = 1  AND me_chk = '0'". A null
            // whereQuery returns every row.
            string sqlQuery = $@"
    SELECT {fromQuery} FROM me
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sqlQuery += whereQuery;
            }

            string dbDir = modCommon.WSREC.DBDir;
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, sqlQuery, dbDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    lists.Add(new MeModel(dr));
                }
            }
            dt.Dispose();

            return lists;
        }

        public static long Insert(MeModel me)
        {
            long id = 0;
            // MySQL upsert: when the values collide with an existing key, that row's columns are
            // overwritten instead. songsin, susin and neyong go in unescaped, so callers pass them
            // already run through SqlString, as Add does. me_time comes from the server clock,
            // e.g. "14:03:27 123456", not from the model's time field.
            string sqlQuery = string.Format(@"
INSERT me SET 
 me_ymd = '{0}'
, me_gubun = '{1}'
, me_songsin = '{2}'
, me_susin = '{3}'
, me_time = DATE_FORMAT(NOW(6), '%H:%i:%s %f')
, me_neyong = '{4}'
, me_chk = '{5}'
, me_datagubun = '{6}'
, me_etc1 = '{7}'
, me_etc2 = '{8}'
, me_etc3 = '{9}'
, me_etc4 = '{10}'
, me_etc5 = '{11}'
ON DUPLICATE KEY UPDATE
me_ymd = VALUES(me_ymd)
,me_gubun = VALUES(me_gubun)
,me_songsin = VALUES(me_songsin)
,me_susin = VALUES(me_susin)
,me_time = VALUES(me_time)
,me_neyong = VALUES(me_neyong)
,me_chk = VALUES(me_chk)
,me_datagubun = VALUES(me_datagubun)
,me_etc1 = VALUES(me_etc1)
,me_etc2 = VALUES(me_etc2)
,me_etc3 = VALUES(me_etc3)
,me_etc4 = VALUES(me_etc4)
,me_etc5 = VALUES(me_etc5) ", modCommon.SqlString(me.ymd), modCommon.SqlString(me.gubun), me.songsin, me.susin, me.neyong, modCommon.SqlString(me.chk), modCommon.SqlString(me.datagubun), modCommon.SqlString(me.etc1), modCommon.SqlString(me.etc2), modCommon.SqlString(me.etc3), modCommon.SqlString(me.etc4), modCommon.SqlString(me.etc5));

            string dbDir = modCommon.WSREC.DBDir;

            modCommon.My_EXECUTE(modCommon.myCon, sqlQuery, dbDir);
            return id;
        }

        public static void Add(string neyong, string ymd, string bu, string sebu = null, string dataGubun = null)
        {
            if ((neyong?.Trim() ?? "") != "")
            {
                List<String> pcList = new List<string>();

                // pcList is filled through ref, and if it stays empty nothing is inserted; blank
                // or null neyong skips the lookup entirely.
                clsCommon.ComputerListSeek(ref pcList, bu, sebu);

                if (pcList.Count != 0)
                {
                    foreach (var item in pcList)
                    {
                        String time = DateTime.Now.ToString("HH:mm:ss fffffff");

                        // Sender is this machine's name and chk starts at "0"; gubun and the etc
                        // fields stay unset.
                        MeModel meModel = new MeModel()
                        {
                            ymd = ymd,
                            songsin = modCommon.SqlString(My.MyProject.Computer.Name),
                            susin = modCommon.SqlString(item),
                            time = time,
                            neyong = modCommon.SqlString(neyong),
                            chk = "0",
                            datagubun = dataGubun,
                        };
                        MeData.Insert(meModel);
                    }
                }
            }
        }
    }
}

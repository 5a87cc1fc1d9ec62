/*
 * Reads and writes rows of the incompletedtul table, one row per combination of chart, ymd and
 * mrfcode, with dul_auto as the row key. Text values pass through Escape and are placed inside
 * quotes in SQL built with string.Format, while numbers such as the key go in unquoted. When Auto
 * is 0, Save relies on GetAuto to find an existing key, so Chart, Ymd and Mrfcode must be set
 * before Save is called. GetList and the reader constructor turn query rows into instances, and
 * Delete needs only a key.
 */
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class IncompleteDtUlModel
    {
        /// <summary>
        /// Row key. Save passes this field by reference to My_EXECUTE, so that call may overwrite
        /// it before Save decides whether to put the looked-up key back.
        /// </summary>
        private long _Auto;
        private string _Chart;
        private string _Ymd;
        private string _Mrfcode;
        private string _Title;
        private List<lanviNix.IncompleteDtLiModel> _DtLiList;

        public long Auto
        {
            get => _Auto;
            set => _Auto = value;
        }

        public string Chart
        {
            get => _Chart;
            set => _Chart = value;
        }

        public string Ymd
        {
            get => _Ymd;
            set => _Ymd = value;
        }

        public string Mrfcode
        {
            get => _Mrfcode;
            set => _Mrfcode = value;
        }

        public string Title
        {
            get => _Title;
            set => _Title = value;
        }

        public List<lanviNix.IncompleteDtLiModel> DtLiList
        {
            get => _DtLiList;
            set => _DtLiList = value;
        }

        public IncompleteDtUlModel()
        {
            
        }

        /// <summary>
        /// The reader must already be on a row, meaning Read returned true; GetList calls this once
        /// per row.
        /// </summary>
        public IncompleteDtUlModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        /// <summary>
        /// Turns null into an empty string before escaping, so every text value reaches the SQL as
        /// an escaped, possibly empty, quoted string.
        /// </summary>
        private static string Escape(string value) => MySqlHelper.EscapeString(value ?? "");

        /// <summary>
        /// Finds the key of the row that matches all three of Chart, Ymd and Mrfcode, reading only
        /// the first row returned.
        /// </summary>
        public long GetAuto()
        {
            var sql = string.Format(@"
SELECT dul_auto FROM incompletedtul
WHERE dul_chart = '{0}'
AND dul_ymd = '{1}'
AND dul_mrfcode = '{2}' ", Escape(Chart), Escape(Ymd), Escape(Mrfcode));

            using (var dr = MyReader(myCon, sql, lanviNix.modCommon.WSREC.DBDir))
            {
                // With no matching row the fallback 0 is returned, which Save treats as meaning no
                // existing row.
                return Conversions.ToLong(dr.Read() ? dr["dul_auto"] : 0);
            }
        }

        /// <summary>
        /// When Auto is 0, the existing key is looked up first so an upsert reuses that row instead
        /// of adding a duplicate; a nonzero Auto is sent as it is and updates that row.
        /// </summary>
        public void Save()
        {
            // Example: Auto is 0 and row 42 already exists for the same chart, ymd and mrfcode, so
            // temp becomes 42 and the statement targets dul_auto 42. With no such row temp stays
            // 0, and 0 is sent as dul_auto.
            var temp = Auto == 0 ? GetAuto() : Auto;
            var qry = string.Format(@"
INSERT incompletedtul SET 
  dul_auto = {0}
, dul_chart = '{1}'
, dul_ymd = '{2}'
, dul_mrfcode = '{3}'
, dul_title = '{4}'
ON DUPLICATE KEY UPDATE
dul_auto = VALUES(dul_auto)
,dul_chart = VALUES(dul_chart)
,dul_ymd = VALUES(dul_ymd)
,dul_mrfcode = VALUES(dul_mrfcode)
,dul_title = VALUES(dul_title) ", temp, Escape(Chart), Escape(Ymd), Escape(Mrfcode), Escape(Title));

            // _Auto is passed by reference, so after this call Auto holds whatever My_EXECUTE
            // wrote into it.
            My_EXECUTE(myCon, qry, lanviNix.modCommon.WSREC.DBDir, ref _Auto);

            // A key known before the call is put back, so Auto ends up as that key whatever the
            // call wrote. When temp is 0, the value left by the call is kept.
            if (temp > 0)
                Auto = temp;
        }

        /// <summary>
        /// Removes the rows whose dul_auto equals the key; the long is formatted unquoted and needs
        /// no escaping.
        /// </summary>
        public static void Delete(long auto)
        {
            var qry = string.Format(@"
DELETE FROM incompletedtul
WHERE dul_auto = {0} ", auto);

            My_EXECUTE(myCon, qry, lanviNix.modCommon.WSREC.DBDir);
        }

        /// <summary>
        /// Returns the rows for one chart whose dul_ymd lies between ibymd and teymd, both ends
        /// included, or an empty list. The bounds are compared as strings, so they must have the
        /// same fixed-width format as the stored values to order correctly.
        /// </summary>
        public static List<IncompleteDtUlModel> GetList(string chart, string ibymd, string teymd)
        {
            var sql = string.Format(@"
SELECT * FROM incompletedtul
WHERE dul_chart = '{0}'
AND dul_ymd >= '{1}'
AND dul_ymd <= '{2}' ", Escape(chart), Escape(ibymd), Escape(teymd));

            var list = new List<IncompleteDtUlModel>();

            using (var dr = MyReader(myCon, sql, lanviNix.modCommon.WSREC.DBDir))
            {
                while (dr.Read())
                {
                    list.Add(new IncompleteDtUlModel(dr));
                }
            }

            return list;
        }
    }
}

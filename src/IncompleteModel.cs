/*
 * Saves and loads the incomplete row for one chart and ibymd. Besides its key columns, that row
 * carries two optional groups: a check group (ic_chk, ic_user, ic_indate, ic_note) and a doc group
 * (ic_docchk and its three partners). Save builds an INSERT with ON DUPLICATE KEY UPDATE piece by
 * piece, adding each group only when its flag field is non-empty, and then records a log entry
 * through CsLog.Save. GetModel reads the row back or returns null.
 */
using System.Data;
using MySql.Data.MySqlClient;
using ConvenientLib.Common.Sqls;
using ConvenientLib.Common;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class IncompleteModel
    {
        /// <summary>
        /// Row key. Save sends it as it is, with no lookup, and passes this field by reference to
        /// My_EXECUTE.
        /// </summary>
        private long _Auto;
        private string _Chart;
        private string _Ibymd;
        private string _Chk;
        private string _User;
        private string _Indate;
        private string _Note;
        private string _Docchk;
        private string _Docuser;
        private string _Docindate;
        private string _DocNote;

        public long Auto { get => _Auto; set => _Auto = value; }
        public string Chart { get => _Chart; set => _Chart = value; }
        public string Ibymd { get => _Ibymd; set => _Ibymd = value; }
        public string Chk { get => _Chk; set => _Chk = value; }
        public string User { get => _User; set => _User = value; }
        public string Indate { get => _Indate; set => _Indate = value; }
        public string Note { get => _Note; set => _Note = value; }
        public string Docchk { get => _Docchk; set => _Docchk = value; }
        public string Docuser { get => _Docuser; set => _Docuser = value; }
        public string Docindate { get => _Docindate; set => _Docindate = value; }
        public string DocNote { get => _DocNote; set => _DocNote = value; }

        public IncompleteModel()
        {
            
        }

        public IncompleteModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

        private static string Escape(string value) => MySqlHelper.EscapeString(value ?? "");

        public void Save()
        {
            // The key from before the call is kept here because My_EXECUTE may overwrite _Auto; it
            // also decides the log kind.
            var temp = Auto;
            // The doc group's user wins: a non-empty Docchk logs Docuser even when Chk is also
            // set, and an empty Docchk logs User.
            var logUser = string.IsNullOrEmpty(Docchk) ? User : Docuser;

            var qry = string.Format(@"
INSERT incomplete SET 
  ic_auto = {0}
, ic_chart = '{1}'
, ic_ibymd = '{2}' ", Auto, Escape(Chart), Escape(Ibymd));

            // The check group is added only when Chk is non-empty. With an empty Chk, its four
            // columns are left out of both the insert and the update list, so an existing row
            // keeps its stored values for them.
            if (!string.IsNullOrEmpty(Chk))
            {
                // ic_indate comes from the server clock as a 14-digit yyyyMMddHHmmss string, not
                // from this object's Indate.
                qry += string.Format(@"
, ic_chk = '{0}'
, ic_user = '{1}' 
, ic_indate = DATE_FORMAT(NOW(), '%Y%m%d%H%i%s')
, ic_note = '{2}'", Escape(Chk), Escape(User), SqlStr(Note, 0));
            }

            if (!string.IsNullOrEmpty(Docchk))
            {
                qry += string.Format(@"
, ic_docchk = '{0}'
, ic_docuser = '{1}' 
, ic_docindate = DATE_FORMAT(NOW(), '%Y%m%d%H%i%s')
, ic_docnote = '{2}'", Escape(Docchk), Escape(Docuser), SqlStr(DocNote, 0));
            }

            // Each VALUES() entry copies the inserted value onto an existing row. The group lists
            // added below must match the groups added above, so that only columns present in the
            // insert are overwritten.
            qry += @"
ON DUPLICATE KEY UPDATE
 ic_auto = VALUES(ic_auto)
,ic_chart = VALUES(ic_chart)
,ic_ibymd = VALUES(ic_ibymd) ";

            if (!string.IsNullOrEmpty(Chk))
            {
                qry += @"
,ic_chk = VALUES(ic_chk)
,ic_user = VALUES(ic_user)
,ic_indate = VALUES(ic_indate)
,ic_note = VALUES(ic_note)";
            }

            if (!string.IsNullOrEmpty(Docchk))
            {
                qry += @"
,ic_docchk = VALUES(ic_docchk)
,ic_docuser = VALUES(ic_docuser)
,ic_docindate = VALUES(ic_docindate)
,ic_docnote = VALUES(ic_docnote)";
            }

            // _Auto is passed by reference, so the call may replace it, for example after
            // inserting with key 0.
            My_EXECUTE(myCon, qry, lanviNix.modCommon.WSREC.DBDir, ref _Auto);

            // A nonzero key from before the call is restored; a key of 0 keeps whatever the call
            // wrote.
            if (temp > 0)
                Auto = temp;

            // A nonzero key before saving is logged as an update and 0 as an insert. The filter
            // handed to CsLog uses Auto after the call, so an insert is logged under the key left
            // in Auto.
            var option = temp > 0 ? SaveLogKind.UPDATE : SaveLogKind.INSERT;
            CsLog.Save(lanviNix.modCommon.WSREC.DBDir, "incomplete", option, logUser, string.Format("AND ic_auto = {0}", Auto));
        }

        /// <summary>
        /// Returns the first row matching chart and ibymd, or null when there is none, so callers
        /// must check for null.
        /// </summary>
        public static IncompleteModel GetModel(string chart, string ibymd)
        {
            var sql = string.Format(@"
SELECT * FROM incomplete
WHERE ic_chart = '{0}'
AND ic_ibymd = '{1}'", Escape(chart), Escape(ibymd));

            using (var dr = MyReader(myCon, sql, lanviNix.modCommon.WSREC.DBDir))
            {
                return dr.Read() ? new IncompleteModel(dr) : null;
            }
        }
    }
}

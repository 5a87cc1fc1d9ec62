/*
 * Reads and writes toorecord rows keyed by the integer tr_gdauto. Save checks for the row, loads
 * it and calls IsEqual, then calls Update with the record's Upuser or Insert with its User. The
 * includeRecord flag runs through Save, IsEqual, Insert and Update together: when false, tr_record
 * and tr_notes are left out of the comparison and out of both SQL statements, so those columns are
 * neither compared nor written. Update and Delete record the change with CsLog.Save using a
 * tr_gdauto condition.
 */
using System.Collections.Generic;
using cspModels.Cs2002;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class ToorecordRepository
    {
        #region basic

        public static bool Exists(int gdauto)
        {
            const string sql = @"SELECT 1 FROM toorecord WHERE tr_gdauto = @gdauto ";
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { gdauto } , "cs2002") ;
        }

        public static TooRecord FindByGdAuto(int gdauto)
        {
            const string sql = @"SELECT * FROM toorecord WHERE tr_gdauto = @gdauto ";
            return modCommon.DpQueryFirst<TooRecord>(modCommon.myCon, sql, new { gdauto }, "cs2002") ;
        }

        /// <summary>
        /// The list is bound to a single IN parameter. Ordering uses only the day part of
        /// tr_indate, so rows from the same day are ordered by tr_stime descending, not by the time
        /// of insertion.
        /// </summary>
        public static List<TooRecord> FindByGdAutoList(List<long> gdAutoList)
        {
            const string sql = @"SELECT * FROM toorecord 
                         WHERE tr_gdauto IN @gdAutoList 
                         ORDER BY DATE_FORMAT(tr_indate, '%Y%m%d') DESC , tr_stime DESC ";
            return  (List<TooRecord>)modCommon.DpQuery<TooRecord>(modCommon.myCon, sql, new { gdAutoList }, "cs2002") ;
        }


        /// <summary>
        /// The user recorded depends on the branch: an existing row is updated under tr.Upuser, a
        /// new one is inserted under tr.User. Passing includeRecord false both ignores Record and
        /// Notes when comparing and leaves them out of the write, so a change only in those two
        /// fields causes no Update.
        /// </summary>
        public static void Save(TooRecord tr, bool includeRecord = true)
        {
            if (Exists(tr.Gdauto))
            {
                if (IsEqual(FindByGdAuto(tr.Gdauto), tr, includeRecord) == false)
                {
                    Update(tr, tr.Upuser, includeRecord);
                }
            }
            else
            {
                Insert(tr, tr.User, includeRecord);
            }
        }


        public static object Insert(TooRecord tr, string userId, bool includeRecord = true)
        {
            // The column list and the VALUES list are built in the same order with the same
            // includeRecord check; both optional appends must stay paired or the column and value
            // counts stop matching.
            StringBuilder sb = new StringBuilder(@"
REPLACE INTO toorecord (
tr_gdauto, tr_machine, tr_stime, tr_snurse, tr_place, tr_bloodkind, tr_priming, tr_anticoagulant, tr_initial, tr_maintenance, 
tr_total, tr_dialyzer, tr_etime, tr_enurse, tr_type, tr_amount, tr_epo, tr_anticoagulant_stop_time, tr_total_time, tr_drywt, 
tr_prewt, tr_postwt, tr_wt_gain, tr_target_uf, tr_total_uf");
            if (includeRecord)
            {
                sb.Append ( ", tr_record, tr_notes" );
            }
            // Each appended piece starts with a comma, which keeps the lists well formed whether
            // or not the record and notes columns were added.
            sb.Append(@", tr_user, tr_indate ) VALUES (
@gdauto, @machine, @stime, @snurse, @place, @bloodkind, @priming, @anticoagulant, @initial, @maintenance, 
@total, @dialyzer, @etime, @enurse, @type, @amount, @epo, @anticoagulantstoptime, @totaltime, @drywt,
@prewt, @postwt, @wtgain, @targetuf, @totaluf");
            if (includeRecord)
            {
                sb.Append(", @record, @notes");
            }
            // tr_indate is set on the server as a 14-character string of year, month, day, hour,
            // minute and second, not taken from tr.
            sb.Append(", @user, DATE_FORMAT(NOW(), '%Y%m%d%H%i%s'))");

            // Returns whatever DpExecute returns, boxed as object; no CsLog entry is written on
            // this path.
            return modCommon.DpExecute(modCommon.myCon, sb.ToString(), tr, "cs2002") ;
        }


        public static void Update(TooRecord tr, string userId, bool includeRecord = true)
        {
            // Every fragment ends with a comma except the last one before WHERE, so the optional
            // record and notes block can be inserted or skipped without leaving a stray comma.
            StringBuilder sb = new StringBuilder(@"
UPDATE toorecord SET 
tr_machine = @machine,
tr_stime = @stime,
tr_snurse = @snurse,
tr_place = @place,
tr_bloodkind = @bloodkind,
tr_priming = @priming,
tr_anticoagulant = @anticoagulant,
tr_initial = @initial,
tr_maintenance = @maintenance,
tr_total = @total,
tr_dialyzer = @dialyzer,
tr_etime = @etime,
tr_enurse = @enurse,
tr_type = @type,
tr_amount = @amount,
tr_epo = @epo,
tr_anticoagulant_stop_time = @anticoagulantstoptime,
tr_total_time = @totaltime,
tr_drywt = @drywt,
tr_prewt = @prewt,
tr_postwt = @postwt,
tr_wt_gain = @wtgain,
tr_target_uf = @targetuf,
tr_total_uf = @totaluf,");
            // When includeRecord is false, tr_record and tr_notes are not in the SET list, so
            // their stored values stay as they were.
            if (includeRecord) sb.Append(@"
tr_record = @record,
tr_notes = @notes,");
            
            // tr_update gets the same 14-character server timestamp format that Insert writes into
            // tr_indate.
            sb.Append(@"
tr_upuser = @upuser,
tr_update = DATE_FORMAT(NOW(), '%Y%m%d%H%i%s')
WHERE tr_gdauto = @gdauto");
            modCommon.DpExecute(modCommon.myCon, sb.ToString(), tr, "cs2002") ;

            // Gdauto is an int, so it is written into the log condition unquoted and without
            // escaping.
            CsLog.Save(modCommon.WSREC.DBDir, "toorecord", SaveLogKind.Update, userId, $"AND tr_gdauto = {tr.Gdauto} ");
        }


        public static void Delete(int gdauto, string userId)
        {
            // Logged before the DELETE runs, while the row still exists.
            CsLog.Save(modCommon.WSREC.DBDir, "toorecord", SaveLogKind.Delete, userId, $"AND tr_gdauto = {gdauto} ");

            const string sql = @"DELETE FROM toorecord WHERE tr_gdauto = @gdauto";
            modCommon.DpExecute(modCommon.myCon, sql, new { gdauto }, "cs2002") ;
        }


        #endregion

        #region private method

        /// <summary>
        /// String fields use ordinal CompareString, where null equals empty, and numeric fields use
        /// !=. With includeRecord false, Record and Notes are skipped.
        /// </summary>
        public static bool IsEqual(TooRecord prev, TooRecord tr, bool includeRecord = true)
        {
            // The key is compared first; Save only calls this with a row loaded by the same
            // gdauto, so in practice the later fields decide the result.
            if(prev.Gdauto != tr.Gdauto)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Machine, tr.Machine, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Stime, tr.Stime, false) != 0)
            {
                return false ;
            }
            else if(Operators.CompareString(prev.Snurse, tr.Snurse, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Place, tr.Place, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Bloodkind, tr.Bloodkind, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Priming, tr.Priming, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Anticoagulant, tr.Anticoagulant, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Initial, tr.Initial, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Maintenance, tr.Maintenance, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Total, tr.Total, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Dialyzer, tr.Dialyzer, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Etime, tr.Etime, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Enurse, tr.Enurse, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Type, tr.Type, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Amount, tr.Amount, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.Epo, tr.Epo, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.AnticoagulantStopTime, tr.AnticoagulantStopTime, false) != 0)
            {
                return false;
            }
            else if(prev.TotalTime != tr.TotalTime)
            {
                return false;
            }
            else if(prev.Drywt != tr.Drywt)
            {
                return false;
            }
            else if(prev.Prewt != tr.Prewt)
            {
                return false;
            }
            else if(prev.Postwt != tr.Postwt)
            {
                return false;
            }
            else if(prev.WtGain != tr.WtGain)
            {
                return false;
            }
            else if(Operators.CompareString(prev.TargetUf, tr.TargetUf, false) != 0)
            {
                return false;
            }
            else if(Operators.CompareString(prev.TotalUf, tr.TotalUf, false) != 0)
            {
                return false;
            }
            else if(includeRecord && (Operators.CompareString(prev.Record, tr.Record, false) != 0 || Operators.CompareString(prev.Notes, tr.Notes, false) != 0))
            {
                return false; 
            }
            else
            {
                return true;
            }
        }
        #endregion
    }
}

/*
 * Looks up patient group assignments in the patientgroup table, ignoring rows whose pg_dc is '1'.
 * FindGroup loads all such rows into a DataTable once, at construction, and keys the table by five
 * columns. GetLatestGroup does not use that table; it runs its own query each time. The standard
 * dispose pattern releases the DataTable when the finder is disposed.
 */
using System;
using System.Data;
namespace lanviNix {
    public class PatientGroupRepository {
        public PatientGroupRepository() {
        }
        public class FindGroup : IDisposable {
            private DataTable _dt;
            private bool      disposedValue;

            public FindGroup() {
                SetDataTable();
            }

            private void SetDataTable() {
                var query = @"
SELECT pg_itauto, pg_chart, pg_ibymd, pg_psygubun, pg_ymd, pg_group FROM patientgroup 
WHERE pg_dc <> '1' ";
                _dt            = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
                // A five-column primary key means no two loaded rows may share all five values;
                // setting the key throws if they do.
                _dt.PrimaryKey = new[] {
                                           _dt.Columns["pg_itauto"],
                                           _dt.Columns["pg_chart"],
                                           _dt.Columns["pg_ibymd"],
                                           _dt.Columns["pg_psygubun"],
                                           _dt.Columns["pg_ymd"]
                                       };
            }

            /// <summary>
            /// Returns pg_group from the row with the latest pg_ymd on or before ymd, read from the
            /// cs2002 database. The DESC order puts that row first for DpQueryFirst.
            /// </summary>
            public string GetLatestGroup(long itAuto, string chart, string ibymd, string psyGubun, string ymd) {
                var query =
                    @" SELECT pg_group FROM patientgroup 
                 WHERE pg_dc <> '1'
                 AND pg_itauto = @itAuto 
                 AND pg_chart = @chart 
                 AND pg_ibymd = @ibymd
                 AND pg_psygubun = @psyGubun 
                 AND pg_ymd <= @ymd 
                 ORDER BY pg_ymd DESC ";

                return modCommon.DpQueryFirst<string>(modCommon.myCon, query, new {itAuto, chart, ibymd, psyGubun, ymd},
                                                      "cs2002");
            }

            /// <summary>
            /// disposedValue makes a second Dispose call do nothing, and the DataTable is disposed
            /// only when disposing is true.
            /// </summary>
            protected virtual void Dispose(bool disposing) {
                if (!disposedValue) {
                    if (disposing) {
                        _dt?.Dispose();
                    }

                    disposedValue = true;
                }
            }

            public void Dispose() {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }
    }
}

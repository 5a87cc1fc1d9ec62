/*
 * Passes a patient chart request to a tablet machine through records stored by clsBaseList under
 * the "TabletPC" category and a computer name. CallTablet writes a "mrfCode|chart" record keyed by
 * this machine's name. A PatientLoadDemon polls its computer's record once a second, parses it
 * into Info, deletes the record and raises ChartLoad. The record acts as a one-slot mailbox that
 * the demon empties after each delivery.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace lanviNix {

    public class TabletPC {
        /// <summary>
        /// Category key shared by the writer in CallTablet and the reader in PatientLoadDemon.
        /// </summary>
        public const string callGubun = "TabletPC";

        public class PatientLoadDemon {

            public struct Info {
                public string mrfCode;
                public string chart;
                public string ymd;

                /// <summary>
                /// "this = default" assigns every field first, so ymd stays null; for "M01|12345",
                /// mrfCode is "M01" and chart is "12345".
                /// </summary>
                public Info(string blMyung) {
                    this = default;
                    string[] instance = Strings.Split ( blMyung, "|", -1 );
                    mrfCode = instance[0]?.Trim ();
                    chart = modCommon.get<string> ( instance, 1 )?.Trim ();
                }
            }
            public delegate void ChartLoadEventHandler(Info info);

            public event ChartLoadEventHandler ChartLoad;

            private Timer _timer;

            private readonly string computerName;

            private Timer timer {

                get {
                    return _timer;
                }


                // Assigning the property moves the Tick handler from the old timer to the new one,
                // so timer_Tick is wired without further code.
                [MethodImpl ( MethodImplOptions.Synchronized )]
                set {
                    EventHandler value2 = timer_Tick;
                    if (_timer != null) {
                        _timer.Tick -= value2;
                    }

                    _timer = value;
                    if (_timer != null) {
                        _timer.Tick += value2;
                    }
                }
            }

            public PatientLoadDemon(string computerName) {
                // Clears any leftover request for this computer so a stale chart is not raised on
                // the first tick.
                clsBaseList.Delete ( callGubun, computerName );
                this.computerName = computerName;
                // CompareString treats null as "", so a null or empty computer name starts no
                // timer and the demon stays idle.
                if (Operators.CompareString ( computerName, null, false ) != 0) {
                    // A Windows Forms timer raises Tick on the creating thread and needs a running
                    // message loop.
                    timer = new Timer () { Interval = 1000
                    };
                    timer.Start ();
                }
            }

            private void timer_Tick(object sender, EventArgs e) {
                try {
                    string @string = clsBaseList.Seeks ( callGubun, computerName, "bl_myung" );
                    Info info = new Info ( @string );

                    // The record is deleted before the event is raised, so the same chart is not
                    // delivered again on the next tick.
                    if (Operators.CompareString ( info.chart, "", false ) != 0) {
                        clsBaseList.Delete ( callGubun, computerName );

                        Console.WriteLine ( "PatientLoadDemon timer_Tick : " + info.chart );
                        ChartLoadEventHandler chartLoadEvent = ChartLoad;
                        chartLoadEvent?.Invoke ( info );
                    }
                } catch (Exception ex) {
                    // Errors from the lookup, the parsing or any ChartLoad handler are swallowed,
                    // and polling simply continues on the next tick.
                    ProjectData.SetProjectError ( ex );
                    ProjectData.ClearProjectError ();
                }
            }

            public void Dispose() {
                if (timer != null) {
                    timer.Stop ();
                    timer.Dispose ();
                }
            }
        }

        public static void CallTablet(string mrfCode, string chart) {

            // A null chart also compares equal to "", so null and empty charts write nothing.
            if (Operators.CompareString ( chart, "", false ) != 0) {
                // The value uses the "|" format that Info splits, with mrfCode first and chart
                // second.
                clsBaseList.Replace ( callGubun, modCommon.SqlStr ( My.MyProject.Computer.Name, 0 ), Strings.Join ( new string[2] {
                    mrfCode,
                    chart
                }, "|" ) );
            }
        }

    }

}

/*
 * Runs xUnit facts for the EMR records against the live databases. They cover form definitions,
 * field positions and counters, form bodies with their log tables, fixed-form scores and read
 * rights, incomplete-record checklists, certificate and signature checks, nursing notes, vital
 * signs, flow sheets, eye, glasses and optic records, psychiatric therapy, lab codes, BMI and the
 * tablet call mailbox. Each fact deletes rows under its own t18 codes or 18000xxx charts before
 * inserting, so it can be rerun, and then reads back through the data classes what raw SQL or
 * those classes wrote. WSREC and BaseListR settings are changed by reading a copy, editing it and
 * assigning it back, and the saved copy is restored in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>
    /// The Program collection keeps xUnit from running these facts in parallel with other classes
    /// in it. That matters because they share modCommon.myCon, WSREC and BaseListR.
    /// </summary>
    [Collection("Program")]
    public class EmrRecordTests
    {
        /// <summary>
        /// Shared user for the eye-code log and the sign permission checks. Its ID t18_doc is what
        /// eyeexamcodelog must record.
        /// </summary>
        static readonly cspVarSetup.clsVarSetup.userRecord User = new cspVarSetup.clsVarSetup.userRecord { ID = "t18_doc", Name = "Doc18" };

        [Fact]
        public void FormDefinitionsAttributesItemsAndOrderSetsAreRead()
        {
            Sql("DELETE FROM mrform WHERE mrf_code = 'T18A'; DELETE FROM mrattr WHERE mra_code = 'T18A'; DELETE FROM mrattrsitem WHERE mrai_code = 'T18A'; DELETE FROM mrso WHERE mrso_code = 'T18A'", "emr");
            // The two mrattrsitem rows go in with sequence 2 before 1, so the ordered read below
            // must give low before high.
            Sql("INSERT INTO mrform SET mrf_code = 'T18A', mrf_name = 'form 18', mrf_kind = 'K18'; INSERT INTO mrattr SET mra_code = 'T18A', mra_name = 'CS18BP'; INSERT INTO mrattrsitem SET mrai_code = 'T18A', mrai_sequence = 2, mrai_item = 'high'; INSERT INTO mrattrsitem SET mrai_code = 'T18A', mrai_sequence = 1, mrai_item = 'low'; INSERT INTO mrso SET mrso_code = 'T18A', mrso_name = 'so18'", "emr");
            var form = MRFormData.GetModel("T18A");
            Assert.Equal(new[] { "form 18", "K18" }, new[] { form.name, form.kind });
            Assert.Single(MRFormData.GetList("*", "AND mrf_code = 'T18A'"));
            using (var spr = new FpSpread())
            {
                spr.Sheets[0].RowCount = 2; spr.Sheets[0].ColumnCount = 2;
                // The cell's Tag carries the attribute name CS18BP. GetModelFromSpreadTag finds
                // the mrattr row for it, code T18A, while an untagged cell gives a model whose
                // code is null.
                spr.Sheets[0].Cells[1, 1].Tag = "CS18BP";
                Assert.Equal("T18A", MrAttrData.GetModelFromSpreadTag(spr, 1, 1).code);
                Assert.Null(MrAttrData.GetModelFromSpreadTag(spr, 0, 0).code);
            }
            Assert.Equal(new[] { "low", "high" }, MrattrsitemData.GetList("*", "AND mrai_code = 'T18A' ORDER BY mrai_sequence").Select(x => x.item).ToArray());
            Assert.Equal("so18", MrsoData.GetModel("*", "AND mrso_code = 'T18A'").Name);
        }

        [Fact]
        public void FieldPositionsFormListAndClassCountersAreKept()
        {
            Sql("DELETE FROM emrfield WHERE ef_mrfcode = 'T18B'; DELETE FROM mrfbase WHERE mrf_gubun = 't18'", "emr");
            new EmrFieldModel { Index = 2, Gubun = "I", Mrfcode = "T18B", Fieldname = "pain", Row = 3, Col = 4 }.Save();
            // The same index, gubun, form and field saved again keeps one position, and the second
            // save's 5, 6 wins.
            new EmrFieldModel { Index = 2, Gubun = "I", Mrfcode = "T18B", Fieldname = "pain", Row = 5, Col = 6 }.Save();
            // GetRowColDictOfIncomplete maps each field name to its (row, col) pair.
            Assert.Equal((5, 6), EmrFieldModel.GetRowColDictOfIncomplete("T18B")["pain"]);
            EmrFieldModel.Delete(2, "I", "T18B");
            Assert.Empty(EmrFieldModel.GetRowColDictOfIncomplete("T18B"));

            EmrFormListRepository.DeleteAllByIndex("t18");
            EmrFormListRepository.Save(new EmrFormListModel { Index = "t18", Code = "A", Name = "first" });
            // The same index and code saved twice leaves one row whose name is the later one.
            EmrFormListRepository.Save(new EmrFormListModel { Index = "t18", Code = "A", Name = "again" });
            Assert.Equal(new[] { "again" }, EmrFormListRepository.GetAllByIndex("t18").Select(x => x.Name).ToArray());
            // Here DeleteAllByIndex has one row to remove and returns true.
            Assert.True(EmrFormListRepository.DeleteAllByIndex("t18"));
            Assert.Empty(EmrFormListRepository.GetAllByIndex("t18"));

            // With no mrfbase row for the key, all three counters read 99999999.
            Assert.Equal((99999999, 99999999, 99999999), MrfBaseRepository.GetDups("t18", "1", "", ""));
            MrfBaseRepository.Save("t18", "1", "", "", 1, 0, 0);
            // The second Save for the same key overwrites the first, leaving (2, 0, 0) in one row.
            MrfBaseRepository.Save("t18", "1", "", "", 2, 0, 0);
            Assert.Equal((2, 0, 0), MrfBaseRepository.GetDups("t18", "1", "", ""));
            // UpdateDup takes the three values first and the key after. The middle value stays 0
            // after -1 is passed, 3 and 7 are stored, and null key parts reach the row saved with
            // empty strings.
            MrfBaseRepository.UpdateDup(3, -1, 7, "t18", "1", null, null);
            Assert.Equal((3, 0, 7), MrfBaseRepository.GetDups("t18", "1", "", ""));
            Assert.Equal(1L, Convert.ToInt64(One("SELECT COUNT(*) FROM mrfbase WHERE mrf_gubun = 't18'", "emr")));
        }

        [Fact]
        public void ViewerCatalogueAddsThePsychiatricFormsForPsychiatricHospitals()
        {
            var saved = modCommon.WSREC;
            try
            {
                // Setup191 "1" gives 54 viewer entries and "3" gives 67, which is 13 more.
                var ws = modCommon.WSREC; ws.Setup191 = "1"; modCommon.WSREC = ws;
                Assert.Equal(54, EmrViewerData.GetList().Count);
                ws.Setup191 = "3"; modCommon.WSREC = ws;
                Assert.Equal(67, EmrViewerData.GetList().Count);
                // Index 01 maps to a non-empty label.
                Assert.NotEqual("", EmrViewerData.IndexToString("01"));
            }
            finally { modCommon.WSREC = saved; }
        }

        [Fact]
        public void FormBodiesAndHeadersAreReadFromTheTablesAndTheirLogs()
        {
            string src = "emrform", db = "emr", table = "emrfT18C"; bool create = true;
            // All the arguments go by ref, including the shared connection, so the names are held
            // in locals.
            modCommon.TableExist(ref modCommon.myCon, ref src, ref db, ref table, ref create);   // the form's table and its log, as Save makes them
            Sql("DELETE FROM emrfT18C WHERE emrf_chart = '18000001'; DELETE FROM emrchartforms WHERE ecf_chart = '18000001'", "emr");
            Sql("DELETE FROM emrflogT18C WHERE emrf_chart = '18000001'; DELETE FROM emrchartformslog WHERE ecf_chart = '18000001'", "emrlog");
            // Ins returns the inserted row's key, and that key is the ecfauto shared by the body
            // rows and the logs below.
            long ecf = Ins("INSERT INTO emrchartforms SET ecf_chart = '18000001', ecf_mrfcode = 'T18C', ecf_saup = '01', ecf_ymd = '20260118'", "emr");
            // Two bodies, dup 1 and 2, sit under one ecfauto. GetList gives them in order and
            // GetModel picks one by dup.
            Sql($"INSERT INTO emrfT18C SET emrf_ecfauto = {ecf}, emrf_dup = 1, emrf_chart = '18000001', emrf_html = 'p1'; INSERT INTO emrfT18C SET emrf_ecfauto = {ecf}, emrf_dup = 2, emrf_chart = '18000001', emrf_html = 'p2'", "emr");
            Assert.Equal(new[] { "p1", "p2" }, EMRF_Data.GetList("T18C", ecf).Select(x => x.html).ToArray());
            Assert.Equal("p2", EMRF_Data.GetModel("T18C", ecf, 2).html);

            // start sits two seconds before now and is the lower time bound for the log read
            // below.
            var start = DateTime.Now.AddSeconds(-2);
            EMRF_Data.SaveLog(SaveLogKind.Update, "T18C", "t18_doc", $"AND emrf_ecfauto = {ecf}");
            // Both SaveLog calls copy the current rows that match their AND clause into the log
            // tables, one for the bodies and one for the header.
            EMRChartFormsData.SaveLog(SaveLogKind.Update, "t18_doc", $"AND ecf_auto = {ecf}");
            // The log of a saved set is read from its time on, as one set.
            Assert.Equal(new[] { "p1", "p2" }, EMRF_Data.GetList("T18C", ecf, readLog: true, logDatetime: start).Select(x => x.html).ToArray());
            // Both bodies were copied, so the log table holds two rows for this ecfauto.
            Assert.Equal(2, EMRFLog_Data.GetList("T18C", "*", $"AND emrf_ecfauto = {ecf}").Count);
            // logAuto is the newest header log row for the chart, and reading by it must give back
            // the original ecf and a log time no earlier than start.
            long logAuto = Convert.ToInt64(One("SELECT MAX(ecf_logauto) FROM emrchartformslog WHERE ecf_chart = '18000001'", "emrlog"));
            var logged = EMRChartFormsData.GetList(readLog: true, logAuto: logAuto).Single();
            Assert.Equal(ecf, logged.Auto);
            Assert.True(logged.LogDatetime >= start);
            Assert.Equal("T18C", EMRChartFormsData.GetModel(ecf).mrfCode);
        }

        [Fact]
        public void FixedFormScoresAndTheMmseReadingRight()
        {
            Sql("DELETE FROM fixedform WHERE ff_chart = '18000002'; DELETE FROM fixedformauth WHERE ffa_id LIKE 't18_%'");
            // The B1 rows on 0105 and 0107 score 10 and 14. There is also a D1 row with ff_dc 1
            // and a Z1 row, and only B1 produces a key in the dictionaries below.
            Sql(@"INSERT INTO fixedform SET ff_chart = '18000002', ff_ibymd = '20260101', ff_gubun = 'B1', ff_ymd = '20260105', ff_time = '0900', ff_score = '10', ff_dc = '0';
                  INSERT INTO fixedform SET ff_chart = '18000002', ff_ibymd = '20260101', ff_gubun = 'B1', ff_ymd = '20260107', ff_time = '0800', ff_score = '14', ff_dc = '0';
                  INSERT INTO fixedform SET ff_chart = '18000002', ff_ibymd = '20260101', ff_gubun = 'D1', ff_ymd = '20260108', ff_time = '0800', ff_score = '25', ff_dc = '1';
                  INSERT INTO fixedform SET ff_chart = '18000002', ff_ibymd = '20260101', ff_gubun = 'Z1', ff_ymd = '20260106', ff_time = '0800', ff_score = '1', ff_dc = '0'");
            var dict = FixedFormRepository.GetLatestDict("18000002", "20260101", "20260110");
            Assert.Equal(new[] { "욕창" }, dict.Keys.ToArray());
            Assert.Equal("14", dict["욕창"].Score);
            // Ending the range at 20260106 leaves out the 0107 row, so the latest B1 score falls
            // back to 10.
            Assert.Equal("10", FixedFormRepository.GetLatestDict("18000002", "20260101", "20260106")["욕창"].Score);
            // Reading by chart and end date alone also gives the 0107 score of 14.
            Assert.Equal("14", FixedFormRepository.GetLatestDictbyWe("18000002", "20260110")["욕창"].Score);

            // The three D1 rows grant auth only, read only and neither. t18_none below has no row
            // at all.
            Sql("INSERT INTO fixedformauth SET ffa_id = 't18_a', ffa_formcode = 'D1', ffa_auth = '1', ffa_read = '0'; INSERT INTO fixedformauth SET ffa_id = 't18_r', ffa_formcode = 'D1', ffa_auth = '0', ffa_read = '1'; INSERT INTO fixedformauth SET ffa_id = 't18_n', ffa_formcode = 'D1', ffa_auth = '0', ffa_read = '0'");
            // The auth service is taken from the program's service container, not built by hand.
            var auth = Bootstrapper.GetRequiredService<IFixedFormAuthService>();
            // Either ffa_auth or ffa_read set to 1 allows the MMSE read. A row with neither set,
            // or no row, denies it.
            Assert.Equal(new[] { true, true, false, false }, new[] { "t18_a", "t18_r", "t18_n", "t18_none" }.Select(auth.HasMMSEReadAuth).ToArray());
        }

        [Fact]
        public void IncompleteChecklistTitlesKindsAndConfirmations()
        {
            Sql("DELETE FROM incompleteul WHERE ul_title LIKE 't18%'; DELETE FROM incompleteli WHERE li_ultitle LIKE 't18%'; DELETE FROM incomplete WHERE ic_chart = '18000003'");
            new IncompleteUlModel { Title = "t18 B", Auth = 1, Dup = 901 }.Save();
            new IncompleteUlModel { Title = "t18 A", Auth = 0, Dup = 900 }.Save();
            // Both the dup values and the titles put A, B, C in the same order, so the GetTitles
            // assert does not tell the two orderings apart. The same holds for the kinds below.
            new IncompleteUlModel { Title = "t18 C", Auth = 0, Dup = 902 }.Save();
            new IncompleteLiModel { UlTitle = "t18 A", Kind = "sign", Dup = 2 }.Save();
            new IncompleteLiModel { UlTitle = "t18 A", Kind = "date", Dup = 1 }.Save();
            new IncompleteLiModel { UlTitle = "t18 B", Kind = "name", Dup = 1 }.Save();
            Assert.Equal(new[] { "t18 A", "t18 B", "t18 C" }, IncompleteUlModel.GetTitles().Where(t => t.StartsWith("t18")).ToArray());
            Assert.Equal(new[] { "date", "sign" }, IncompleteLiModel.GetKinds("t18 A").ToArray());
            // Titles come grouped with their kinds; a title without kinds is left out.
            var groups = IncompleteUlModel.GetList().Where(u => u.Title.StartsWith("t18")).ToList();
            // t18 C has no kinds and drops out, and each kept title's kinds are joined with commas
            // here.
            Assert.Equal(new[] { "t18 A:date,sign", "t18 B:name" }, groups.Select(u => u.Title + ":" + string.Join(",", u.LiList.Select(l => l.Kind))).ToArray());
            // Delete by title removes every kind under t18 A.
            IncompleteLiModel.Delete("t18 A");
            Assert.Empty(IncompleteLiModel.GetKinds("t18 A"));

            // The staff confirmation and then the doctor's: each keeps the other's fields.
            new IncompleteModel { Chart = "18000003", Ibymd = "20260101", Chk = "1", User = "t18_nurse", Note = "n" }.Save();
            // The first save made a new record. Its Auto is read back so the doctor's save below
            // targets the same row.
            var ic = IncompleteModel.GetModel("18000003", "20260101");
            new IncompleteModel { Auto = ic.Auto, Chart = "18000003", Ibymd = "20260101", Docchk = "1", Docuser = "t18_doc", DocNote = "d" }.Save();
            ic = IncompleteModel.GetModel("18000003", "20260101");
            Assert.Equal(new[] { "1", "t18_nurse", "1", "t18_doc" }, new[] { ic.Chk, ic.User, ic.Docchk, ic.Docuser });
            // Each of the two saves writes one incompletelog row in cs2002log.
            Assert.Equal(2L, Convert.ToInt64(One($"SELECT COUNT(*) FROM incompletelog WHERE ic_auto = {ic.Auto}", "cs2002log")));
            // A date with no record gives null rather than an empty model.
            Assert.Null(IncompleteModel.GetModel("18000003", "20990101"));
        }

        [Fact]
        public void CertCheckBlocksPrintingWhileARecordIsUnsigned()
        {
            Sql($"DELETE FROM emrcert{Y} WHERE ec_chart = '18000004'");
            // The record is inserted with ec_status 0, not yet signed.
            Sql($"INSERT INTO emrcert{Y} SET ec_chart = '18000004', ec_saup = '01', ec_index = '01', ec_code = '01', ec_ymd = '{Y}0110', ec_status = '0', ec_dc = '0'");
            string s30 = modCommon.WSREC.Setup30; bool use = modCommon.BaseListR.EMR인증.사용;
            try
            {
                var ws = modCommon.WSREC; ws.Setup30 = "Y"; modCommon.WSREC = ws;
                // Both settings are switched on for the check. Their old values were taken just
                // before the try.
                var bl = modCommon.BaseListR; bl.EMR인증.사용 = true; modCommon.BaseListR = bl;
                var check = new lanviNix.Cert.EMRCertCheck(RequestKind.진료_진료기록) { saup = "01", chart = "18000004", sYmd = $"{Y}0101", eYmd = $"{Y}1231", weibgu = "0", jinchal = "" };
                string shown = null;
                // While the record is unsigned, CertCheck shows a dialog and returns false. The
                // closer records the dialog's title and control count so the fact can prove it was
                // shown.
                Assert.False(ClosingModals(() => check.CertCheck(), f => shown = f.Text + f.Controls.Count));
                Assert.NotNull(shown);
                // The check only reads the record, so its status stays 0.
                Assert.Equal("0", EMRCertData.GetModel($"emrcert{Y}", "*", "AND ec_chart = '18000004'").status);
                Sql($"UPDATE emrcert{Y} SET ec_status = '1' WHERE ec_chart = '18000004'");
                // After status becomes 1, CertCheck is called without a closer, so it must pass
                // without raising any dialog.
                Assert.True(check.CertCheck());
            }
            finally
            {
                var ws = modCommon.WSREC; ws.Setup30 = s30; modCommon.WSREC = ws;
                var bl = modCommon.BaseListR; bl.EMR인증.사용 = use; modCommon.BaseListR = bl;
                Sql($"DELETE FROM emrcert{Y} WHERE ec_chart = '18000004'");
            }
        }

        [Fact]
        public void SignatureFromThePadIsStoredUnderItsKeyAndReadBack()
        {
            // Signatures are read from a table named by the current year.
            var tbl = "emrsign" + DateTime.Now.Year;
            // The pad stand-in saves a drawing when OK is pressed.
            Action<Form> sign = f =>
            {
                // signed is a private field on the pad form, set by reflection. Forms without it
                // are left untouched.
                var field = f.GetType().GetField("signed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (field == null) return;
                field.SetValue(f, true);
                // The first button on the pad is clicked to confirm.
                f.Controls.OfType<Button>().First().PerformClick();
            };
            string file = "", key = "", jinchal = "01", docKey = "0";
            var doctor = new cspVarSetup.clsVarSetup.userRecord { ID = "t18_doc", Name = "Doc18", Bu = "06", Jinchal = "01" };
            // Request fills file, key, jinchal and docKey through ref.
            Assert.True(ClosingModals(() => clsSign.Request(doctor, DateTime.Now.ToString("yyyyMMdd"), "t18prog", ref file, ref key, ref jinchal, ref docKey), sign));
            // The key starts with the current yyyyMM. Its part after the first six characters is
            // the es_auto of the stored row, which is how the next lines find it.
            Assert.StartsWith(DateTime.Now.ToString("yyyyMM"), key);
            Assert.Equal(key, docKey);
            Assert.Equal("Doc18", One($"SELECT es_usernmae FROM {tbl} WHERE es_auto = {long.Parse(key.Substring(6))}"));
            Assert.NotNull(clsSign.GetEmrSignImage(key));
            // A key that matches no stored signature gives null.
            Assert.Null(clsSign.GetEmrSignImage("12"));

            // Mode 1 (Setup240 Y, Setup136 not 1): a closed pad refuses the save; mode 0 lets it through.
            var saved = modCommon.WSREC;
            try
            {
                // The next call runs under a closer that does nothing, so nothing is signed.
                var ws = modCommon.WSREC; ws.Setup240 = "Y"; ws.Setup136 = "0"; modCommon.WSREC = ws;
                string k = "", d = "";
                Assert.False(ClosingModals(() => clsSign.Permission(User, "t18prog", "20260118", ref k, ref d)));
                ws.Setup240 = "N"; modCommon.WSREC = ws;
                // With Setup240 N, Permission passes without any dialog.
                Assert.True(clsSign.Permission(User, "t18prog", "20260118", ref k, ref d));
                // In this mode Check reports EMRSIGN 0.
                Assert.Equal(0, clsSign.Check(User, "t18prog").EMRSIGN);
            }
            finally { modCommon.WSREC = saved; }
        }

        [Fact]
        public void KardexProgressNotesAndNursingRecordsAreReadWithTheirLogs()
        {
            Sql("DELETE FROM kardex WHERE kar_chart = '18000005'; DELETE FROM kardexlog WHERE kar_chart = '18000005'; DELETE FROM progressnote WHERE prog_chart = '18000005'; DELETE FROM progressnotelog WHERE prog_chart = '18000005'; DELETE FROM ns WHERE ns_chart = '18000005'; DELETE FROM nslogs WHERE ns_chart = '18000005'");
            long kar = Ins("INSERT INTO kardex SET kar_chart = '18000005', kar_ymd = '20260105', kar_shift = 'D', kar_hd = 3");
            var k = KardexData.GetModel("*", "AND kar_chart = '18000005'");
            // kar_hd comes back as an int, and hasData is true for a loaded row.
            Assert.Equal(new object[] { kar, "D", 3, true }, new object[] { k.auto, k.shift, k.hd, k.hasData });
            KardexData.LogSave("U", "t18_nurse", kar);
            // LogSave takes either a row auto or an AND clause. The two calls write U then D, read
            // back in kar_logauto order.
            KardexData.LogSave("D", "t18_nurse", "AND kar_chart = '18000005'");
            Assert.Equal("U,D", string.Join(",", modCommon.My_SELECT(modCommon.myCon, "SELECT kar_loggubun FROM kardexlog WHERE kar_chart = '18000005' ORDER BY kar_logauto", "cs2002").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));

            long prog = Ins("INSERT INTO progressnote SET prog_chart = '18000005', prog_ymd = '20260105', prog_gubun = 'P'");
            Sql($"INSERT INTO progressnotelog SET prog_auto = {prog}, prog_chart = '18000005', prog_loggubun = 'U'");
            Assert.Equal("P", ProgressNoteData.GetModel("*", "AND prog_chart = '18000005'").gubun);
            // The third argument true reads from progressnotelog, giving the log's U and a log
            // time in the current year.
            var logged = ProgressNoteData.GetModel("*", "AND prog_chart = '18000005'", true);
            // auto is an int on the model, hence the cast.
            Assert.Equal(new object[] { (int)prog, "U", DateTime.Now.Year }, new object[] { logged.auto, logged.loggubun, logged.logdatetime.Year });

            long ns = Ins("INSERT INTO ns SET ns_chart = '18000005', ns_ymd = '20260105', ns_time = '0800'");
            Sql($"INSERT INTO nslogs SET ns_auto = {ns}, ns_chart = '18000005', ns_logindex = 'U'");
            Assert.Equal("0800", NsData.GetModel("*", "AND ns_chart = '18000005'").time);
            // With true the read goes to nslogs, and the log row carries the ns row's auto.
            Assert.Equal(ns, NsData.GetList("*", "AND ns_chart = '18000005'", true).Single().auto);
        }

        /// <summary>
        /// Records each notification and prefixes color: for the colored kind, so the order and
        /// kind of calls can be asserted.
        /// </summary>
        class Watcher : IProgressNoteObserver
        {
            public List<string> Seen = new List<string>();
            public void UpdateProgress(string p) => Seen.Add(p);
            public void UpdateProgressWithColor(string p) => Seen.Add("color:" + p);
        }

        [Fact]
        public void ProgressNoteSubjectReachesTheObserversOfTheGivenScreen()
        {
            var subject = new ProgressNoteSubject();
            var a = new Watcher(); var b = new Watcher();
            var screen = new Control();
            subject.Subscribe(a);
            // a is subscribed with no screen and b under screen. Notify reaches both, while
            // NotifyWithColor for screen reaches only b.
            subject.Subscribe(screen, b);
            subject.Notify("all");
            subject.NotifyWithColor(screen, "b only");
            // After a leaves, b is still subscribed, so HasObservers stays true and the later
            // Notify reaches only b.
            subject.Unsubscribe(a);
            subject.Notify("after");
            Assert.Equal(new[] { "all" }, a.Seen);
            Assert.Equal(new[] { "all", "color:b only", "after" }, b.Seen);
            Assert.True(subject.HasObservers);
        }

        [Fact]
        public void OnDutyRecordsHandOverTextAndTheDoctorsSign()
        {
            Sql("DELETE FROM onduty WHERE od_id = 't18_doc'; DELETE FROM ondutyto WHERE odto_name = 't18 doc'; DELETE FROM doctor WHERE doctor_code = 'T18'");
            long od = Ins("INSERT INTO onduty SET od_id = 't18_doc', od_ymd = '20260111', od_dc = '0', od_ingye = 'quiet'");
            // This second duty row has od_dc 1, and GetByIdAndYmd gives null for its date.
            Ins("INSERT INTO onduty SET od_id = 't18_doc', od_ymd = '20260112', od_dc = '1'");
            Sql($"DELETE FROM ondutylist WHERE odl_odauto = {od}; INSERT INTO ondutylist SET odl_odauto = {od}, odl_chart = '18000006', odl_text = 'fever'");
            Assert.Equal(od, OnDutyRepository.GetByIdAndYmd("t18_doc", "20260111").Auto);
            Assert.Null(OnDutyRepository.GetByIdAndYmd("t18_doc", "20260112"));
            // The range read includes the 0111 row.
            Assert.Contains(OnDutyRepository.GetAllByYmdRange("20260110", "20260112"), x => x.Auto == od);
            Assert.Equal("fever", OnDutyListRepository.GetListByOpAuto(od).Single().Text);

            Sql("INSERT INTO ondutyto SET odto_ymd = '20260111', odto_name = 't18 doc', odto_ingye = 'day one', odto_dc = '0'; INSERT INTO ondutyto SET odto_ymd = '20260112', odto_name = 't18 doc', odto_ingye = 'day two', odto_dc = '0'");
            // Read from 0111, the text holds both days. Each day is a header of dashed date and
            // name in 【 】, then CRLF, then its text.
            var text = OnDutyToRepository.GetInsuText("20260111");
            Assert.Contains("【 2026-01-11 - t18 doc 】\r\nday one", text);
            Assert.Contains("【 2026-01-12 - t18 doc 】\r\nday two", text);

            var png = new System.IO.MemoryStream(); new Bitmap(8, 4).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            // Two rows for doctor T18: one named old from 20250101, and a signed one named Kim
            // from 20260101. Blob_To_Str writes the PNG into the SQL text.
            Sql($"INSERT INTO doctor SET doctor_code = 'T18', doctor_saup = '01', doctor_ymd = '20250101', doctor_name = 'old'; INSERT INTO doctor SET doctor_code = 'T18', doctor_saup = '01', doctor_ymd = '20260101', doctor_name = 'Kim', doctor_sign = {modCommon.Blob_To_Str(png.ToArray())}");
            string name = ""; Image sign = null;
            // On 20260111 the row from 20260101 applies, so the load gives Kim and the
            // 8-pixel-wide sign.
            Assert.True(OnDutyRepository.SignLoad_doctor("T18", "20260111", ref name, ref sign));
            Assert.Equal("Kim", name);
            Assert.Equal(8, sign.Width);
            // 20240101 is before both rows' dates, so nothing loads and the call returns false.
            Assert.False(OnDutyRepository.SignLoad_doctor("T18", "20240101", ref name, ref sign));
            Sql("DELETE FROM doctor WHERE doctor_code = 'T18'");
        }

        [Fact]
        public void RestraintBatchSignListsTheUnsignedAndSignsThem()
        {
            Sql("DELETE FROM restraint WHERE rr_chart = '18000007'; DELETE FROM it WHERE it_chart = '18000007'");
            Sql("INSERT INTO it SET it_chart = '18000007', it_ibymd = '20260101', it_teymd = '', it_gubun = '1'");
            long rr = Ins("INSERT INTO restraint SET rr_chart = '18000007', rr_ibymd = '20260101', rr_ymd = '20260113', rr_dc = '0', rr_field1 = '1', rr_jinchal = '01', rr_efisign = '', rr_rlisign = ''");
            // The list is narrowed to this chart because the date range can hold other patients'
            // rows.
            Func<List<RestRaintModel>> list = () => RestRaintRepository.GetBatchRRSignList("0", "20260110", "20260115", "'1'", "01", "").Where(x => x.Chart == "18000007").ToList();
            Assert.Single(list());
            // Without a sign image, UpdateRRSign returns false.
            Assert.False(RestRaintRepository.UpdateRRSign(new List<double> { rr }, new List<double>(), "Kim", null));
            Assert.True(RestRaintRepository.UpdateRRSign(new List<double> { rr }, new List<double>(), "Kim", new Bitmap(6, 6)));
            // Signing the id through the first list alone leaves the row listed.
            Assert.Single(list());
            RestRaintRepository.UpdateRRSign(new List<double>(), new List<double> { rr }, "Lee", new Bitmap(6, 6));
            // It drops out only after the second list signs it too, and the name given there is
            // stored as rr_rlindicator.
            Assert.Empty(list());
            Assert.Equal("Lee", One($"SELECT rr_rlindicator FROM restraint WHERE rr_auto = {rr}"));
        }

        [Fact]
        public void VitalSignsAreComparedAndCancelledWithTheirLog()
        {
            Sql("DELETE FROM vs WHERE vs_chart = '18000008'");
            Sql("DELETE FROM vslog WHERE vs_chart = '18000008'", "cs2002log");
            long a = Ins("INSERT INTO vs SET vs_chart = '18000008', vs_ibymd = '20260101', vs_ymd = '20260114', vs_time = '0800', vs_hulap1 = '80', vs_dc = '0'");
            // a and b differ in time and vs_hulap1, so their compare models must be unequal.
            long b = Ins("INSERT INTO vs SET vs_chart = '18000008', vs_ibymd = '20260101', vs_ymd = '20260114', vs_time = '1200', vs_dc = '0'");
            var repo = new VsRepository("t18_nurse");
            var before = repo.GetModelToCompare(a);
            // Two reads of the same row must compare equal.
            Assert.True(VsModel.IsEqaul(before, repo.GetModelToCompare(a)));
            Assert.False(VsModel.IsEqaul(before, repo.GetModelToCompare(b)));
            Assert.Equal("80", VsData.GetModel("*", $"AND vs_auto = {a}").hulap1);
            // DeleteOne cancels the row rather than removing it: vs_dc becomes 1 and the
            // repository's user goes into vs_dcuser.
            repo.DeleteOne(a, "sign1");
            Assert.Equal(new object[] { "1", "t18_nurse" }, modCommon.My_SELECT(modCommon.myCon, $"SELECT vs_dc, vs_dcuser FROM vs WHERE vs_auto = {a}", "cs2002").Rows[0].ItemArray);
            // Delete by chart, admission and date cancels the day's remaining row, b.
            repo.Delete("18000008", "20260101", "20260114", "sign2");
            Assert.Equal("1", One($"SELECT vs_dc FROM vs WHERE vs_auto = {b}"));
            // Each cancel writes one vslog row, two in all.
            Assert.Equal(2L, Convert.ToInt64(One("SELECT COUNT(*) FROM vslog WHERE vs_chart = '18000008'", "cs2002log")));
        }

        [Fact]
        public void FlowSheetItemsAndValuesAreInsertedChangedAndDeleted()
        {
            Sql("DELETE FROM ts_base WHERE tb_name = 't18 item'");
            TsbaseRepository.Save(new cspModels.Cs2002.Tsbase { Name = "t18 item", Seq = 5, Dc = "0" }, "t18_nurse");
            var item = TsbaseRepository.FindByName("t18 item");
            // Saving under an existing name updates that item, so Seq goes from 5 to 6 and the
            // auto found above still matches.
            TsbaseRepository.Save(new cspModels.Cs2002.Tsbase { Name = "t18 item", Seq = 6, Dc = "0" }, "t18_nurse");
            Assert.Equal(6, TsbaseRepository.FindByName(item.Auto).Seq);
            Assert.True(TsbaseRepository.Exists("t18 item") && TsbaseRepository.Exists(item.Auto));

            // tb is the item's auto narrowed to int, the type the value repository takes.
            int th = 1800009, tb = (int)item.Auto;
            // Clearing every value under th first lets the Exists check start from nothing.
            TsvalueRepository.Delete(th, "t18_nurse");
            Assert.False(TsvalueRepository.Exists(tb, th));
            TsvalueRepository.Save(new cspModels.Cs2002.Tsvalue { TbAuto = tb, ThAuto = th, Value = "5cc" }, "t18_nurse");
            // The second save for the same item and header replaces the value, leaving one row.
            TsvalueRepository.Save(new cspModels.Cs2002.Tsvalue { TbAuto = tb, ThAuto = th, Value = "7cc" }, "t18_nurse");
            Assert.Equal("7cc", TsvalueRepository.GetValue(tb, th));
            Assert.Equal(1L, Convert.ToInt64(One($"SELECT COUNT(*) FROM ts_value WHERE tv_thauto = {th}")));
            TsvalueRepository.Delete(tb, th, "t18_nurse");
            // After the delete, GetValue gives null rather than an empty string.
            Assert.Null(TsvalueRepository.GetValue(tb, th));
            TsbaseRepository.Delete("t18 item", "t18_nurse");
            Assert.False(TsbaseRepository.Exists("t18 item"));
        }

        [Fact]
        public void DeliveryRowsAreReadAndCopiedToTheirLog()
        {
            Sql("DELETE FROM md WHERE md_chart = '18000010'; DELETE FROM mdlogs WHERE md_chart = '18000010'");
            long md = Ins("INSERT INTO md SET md_saup = '01', md_chart = '18000010', md_ymd = '20260115', md_yscode = 'Y18', md_dc = '0', md_jyauto = 1800010");
            Assert.Equal("Y18", MdData.GetModel("*", "AND md_chart = '18000010'").yscode);
            // SaveLog copies row md into mdlogs with logindex U.
            MdData.SaveLog("U", false, md);
            Assert.Equal("U", One("SELECT md_logindex FROM mdlogs WHERE md_chart = '18000010'"));
        }

        [Fact]
        public void EyeExamProgressCodesOrdersAndSubItems()
        {
            Sql("DELETE FROM eyeexam WHERE ee_chart LIKE '1800001_'; DELETE FROM eyeexamsub WHERE ees_code = 'T18'; DELETE FROM eyeexamorder WHERE eeo_code = 'T18'; DELETE FROM eyeexamcode WHERE eec_code = 'T18'");
            // 18000011 has state 2, and 18000012 has an empty state but ee_chk 1. 18000013 has no
            // row.
            Sql("INSERT INTO eyeexam SET ee_chart = '18000011', ee_ymd = '20260116', ee_state = '2', ee_dc = '0'; INSERT INTO eyeexam SET ee_chart = '18000012', ee_ymd = '20260116', ee_state = '', ee_chk = '1', ee_dc = '0'");
            Sql("INSERT INTO eyeexamsub SET ees_eeauto = 18, ees_code = 'T18', ees_left = '1.0', ees_right = '0.8'; INSERT INTO eyeexamorder SET eeo_code = 'T18', eeo_dup = 1, eeo_yscode = 'Y1'");
            bool link = modCommon.BaseListR.검안실.안과검사환자연동;
            try
            {
                // The link flag is switched on for the cell check and put back in finally.
                var bl = modCommon.BaseListR; bl.검안실.안과검사환자연동 = true; modCommon.BaseListR = bl;
                var cells = new EyeExamData.ProgressCell("20260116", new[] { "18000011", "18000012", "18000013" });
                using (var spr = new FpSpread())
                {
                    spr.Sheets[0].RowCount = 3; spr.Sheets[0].ColumnCount = 1;
                    for (int r = 0; r < 3; r++) cells.SetCell(spr.Sheets[0].Cells[r, 0], "1800001" + (r + 1));
                    // State 2 shows 검사대기 in blue and the ee_chk row shows 검사완료. The chart with no
                    // row leaves its cell null.
                    Assert.Equal(new object[] { "검사대기", "검사완료", null }, Enumerable.Range(0, 3).Select(r => spr.Sheets[0].Cells[r, 0].Value).ToArray());
                    Assert.Equal(Color.Blue, spr.Sheets[0].Cells[0, 0].ForeColor);
                }
            }
            finally { var bl = modCommon.BaseListR; bl.검안실.안과검사환자연동 = link; modCommon.BaseListR = bl; }

            var sub = EyeExamSubData.GetModel("*", "AND ees_code = 'T18'");
            Assert.Equal(new[] { "1.0", "0.8" }, new[] { sub.left, sub.right });
            // IsEqual holds for two separate reads of the same row.
            Assert.True(EyeExamSubModel.IsEqual(sub, EyeExamSubData.GetModel("*", "AND ees_code = 'T18'")));
            Assert.Contains("T18", EyeExamOrderData.GetCodeList());
            Assert.Equal("Y1", EyeExamOrderData.GetModel("*", "AND eeo_code = 'T18'").yscode);
            // Save returns the new eec_auto and writes a log row under User's ID.
            long eec = EyeExamCodeData.Save(new EyeExamCodeModel { code = "T18", rowindex = 2, colindex = 3 }, User);
            Assert.Equal(new[] { 2, 3 }, new[] { EyeExamCodeData.GetModel("*", "AND eec_code = 'T18'").rowindex, EyeExamCodeData.GetModel("*", "AND eec_code = 'T18'").colindex });
            Assert.Equal("t18_doc", One($"SELECT eec_loguser FROM eyeexamcodelog WHERE eec_auto = {eec}", "cs2002log"));
        }

        [Fact]
        public void GlassesPrescriptionSplitsEyesComparesAndKeepsItsSignature()
        {
            Sql("DELETE FROM glasses WHERE gl_chart = '18000014'");
            var m = new GlassesModel { SignImage = new Bitmap(10, 5) };
            // GetValue packs the right and left values into one string, and GetRightAndLeft splits
            // them back. Two empties give an empty string.
            string sph = GlassesModel.GetValue("-1.00", "-1.25");
            Assert.Equal("", GlassesModel.GetValue("", ""));
            Assert.Equal(new[] { "-1.00", "-1.25" }, GlassesModel.GetRightAndLeft(sph));
            // A lone value containing a slash comes back whole, with null as the second entry.
            Assert.Equal(new[] { "a/b", null }, GlassesModel.GetRightAndLeft("a/b"));
            // m.sign is the byte form of the 10×5 SignImage, written as a blob literal and decoded
            // back to width 10 on read.
            Sql($"INSERT INTO glasses SET gl_chart = '18000014', gl_ymd = '20260117', gl_sph = '{sph}', gl_sign = {modCommon.Blob_To_Str(m.sign)}");
            var g = GlassesData.GetModel("*", "AND gl_chart = '18000014'");
            Assert.Equal(10, g.SignImage.Width);
            Assert.Equal(true, GlassesModel.IsEqual(g, GlassesData.GetList("*", "AND gl_chart = '18000014'").Single()));
            // Changing sph on other leaves g as it was read, so the compare sees the left value
            // differ.
            var other = g; other.sph = GlassesModel.GetValue("-1.00", "-2.00");
            Assert.Equal(false, GlassesModel.IsEqual(g, other));
        }

        [Fact]
        public void OpticWorkOrderCreatesItsTwoEyeRowsAndIsCancelledWithThem()
        {
            Sql("DELETE FROM optic_work WHERE ow_chart = '18000015'; DELETE FROM optic_input WHERE in_chart = '18000015'");
            Assert.False(OpticWorkData.OpticWorkExists("L", "18000015", "20260118"));
            var ow = new OpticWorkModel { gubun = "L", chart = "18000015", ymd = "20260118", suname = "Kim", inuser = "t18_opt" };
            // Insert returns the new ow_auto, which the eye rows hang from.
            long auto = OpticWorkData.Insert(ow);
            Assert.True(auto > 0);
            // Insert adds the two eye rows under the work order. Read in in_dup order they give 우
            // then 좌.
            OpticInputData.Insert(auto, "L", "18000015", "20260118", "t18_opt");
            Assert.True(OpticWorkData.OpticWorkExists("L", "18000015", "20260118"));
            var eyes = OpticInputData.GetList("*", $"AND in_owauto = {auto} ORDER BY in_dup");
            Assert.Equal(new[] { "우", "좌" }, eyes.Select(x => x.rl).ToArray());
            // UpDateInputAuto sets inauto on the first eye row only.
            OpticInputData.UpDateInputAuto(eyes[0].auto, 77);
            Assert.Equal(77L, OpticInputData.GetModel("*", $"AND in_auto = {eyes[0].auto}").inauto);
            // UpdateStateToDate writes a 14-character stamp into state.
            OpticWorkData.UpdateStateToDate(auto);
            Assert.Equal(14, OpticWorkData.GetModel("*", $"AND ow_auto = {auto}").state.Length);
            // Delete works from the model, so the auto is set on it first.
            ow.auto = auto;
            // Deleting the work order also removes its eye rows.
            OpticWorkData.Delete(ow);
            Assert.False(OpticWorkData.OpticWorkExists("L", "18000015", "20260118"));
            Assert.Empty(OpticInputData.GetList("*", $"AND in_owauto = {auto}"));
        }

        [Fact]
        public void EyeOperationRecordIsSavedChangedAndDeletedWithItsLog()
        {
            Sql("DELETE FROM eyeop WHERE eo_chart = '18000016'");
            Sql("DELETE FROM eyeoplog WHERE eo_chart = '18000016'", "cs2002log");
            // The doctor's sign is stored as bytes from a 7×7 bitmap.
            var sign = modCommon.Image2Byte(new Bitmap(7, 7));
            long auto = EyeOpData.Save("t18_doc", new EyeOpModel { Chart = "18000016", Ymd = "20260119", Kind = "A", Opeye = "R", Doctorsign = sign });
            var eo = EyeOpData.GetModel("*", $"AND eo_auto = {auto}");
            Assert.Equal(new[] { "18000016", "R" }, new[] { eo.Chart, eo.Opeye });
            Assert.Equal(7, eo.DoctorSignImage.Width);
            eo.Opeye = "L";
            // Saving a loaded model keeps its auto and updates the row instead of adding one.
            Assert.Equal(auto, EyeOpData.Save("t18_doc", eo));
            Assert.Equal(new[] { "L" }, EyeOpData.GetList("*", "AND eo_chart = '18000016'").Select(x => x.Opeye).ToArray());
            EyeOpData.Delete("t18_doc", auto);
            Assert.Empty(EyeOpData.GetList("*", "AND eo_chart = '18000016'"));
            // The save, the update and the delete leave three log rows.
            Assert.Equal(3L, Convert.ToInt64(One("SELECT COUNT(*) FROM eyeoplog WHERE eo_chart = '18000016'", "cs2002log")));
        }

        [Fact]
        public void PsychiatricTherapyHistoriesBatchSignsAndConsultDoctor()
        {
            Sql("DELETE FROM psygrouptherapy WHERE pg_gubun = 't18'; DELETE FROM psysingletherapy WHERE ps_chart = '18000017'; DELETE FROM consult WHERE con_chart = '18000017'");
            long pg = Ins("INSERT INTO psygrouptherapy SET pg_gubun = 't18', pg_ymd = '20260120', pg_theme = 'theme', pg_jinchal = '01', pg_cancel = '0'");
            Ins("INSERT INTO psygrouptherapy SET pg_gubun = 't18', pg_ymd = '20260121', pg_theme = 'gone', pg_cancel = '1'");
            // The cancelled row, pg_cancel 1, is left out of the histories.
            var hist = new PsyGroupTherapyRepository("t18").GetHistories(0, 10);
            Assert.Equal(new[] { "20260120:theme" }, hist.Select(h => h.Ymd + ":" + h.Theme).ToArray());
            // Auto comes back as a double, hence the cast.
            Assert.Equal((double)pg, hist[0].Auto);

            long ps = Ins($"INSERT INTO psysingletherapy SET ps_chart = '18000017', ps_pgauto = {pg}, ps_ymd = '20260120', ps_gubun = 'G1', ps_cancel = '0', ps_etc7 = ''");
            // Looked up by group auto with false, the unsigned single session is listed.
            Assert.Equal((double)ps, PsySingleTherapyRepository.GetBatchSignList(pg, false).Single().Auto);
            Assert.Single(PsySingleTherapyRepository.GetBatchSignList("20260120", "20260120", new[] { "G1" }, false).Where(x => x.Chart == "18000017"));
            // Once the doctor's sign is stored, the row leaves the unsigned list for G1. It
            // appears in the list asked with true and no kinds.
            PsySingleTherapyRepository.UpdateDoctorSign(ps, "202601000001", "t18_doc");
            Assert.Empty(PsySingleTherapyRepository.GetBatchSignList("20260120", "20260120", new[] { "G1" }, false).Where(x => x.Chart == "18000017"));
            Assert.Single(PsySingleTherapyRepository.GetBatchSignList("20260120", "20260120", null, true).Where(x => x.Chart == "18000017"));
            Assert.Equal("G1", PsySingleTherapyData.GetModel("*", $"AND ps_auto = {ps}").Gubun);

            Sql("INSERT INTO consult SET con_chart = '18000017', con_kwamok = '03', con_ymd = '20260101', con_endymd = '20260131', con_tojinchal = ' 02 ', con_dc = '0'");
            string jinchal = "x";
            // 20260201 is after con_endymd, so no consult matches.
            Assert.False(ConsultRepository.TryGetConsultPsyJinchal("18000017", "20260201", ref jinchal));
            Assert.True(ConsultRepository.TryGetConsultPsyJinchal("18000017", "20260115", ref jinchal));
            // 20260115 falls inside the consult, and the padded ' 02 ' comes back trimmed.
            Assert.Equal("02", jinchal);
        }

        [Fact]
        public void KcGridSaveReplacesEditedRowsAndDeletesHiddenOnes()
        {
            Sql("DELETE FROM kc WHERE kc_chart = '18000019'");
            long a = Ins("INSERT INTO kc SET kc_chart = '18000019', kc_ymd = '20260101', kc_kctime = '0900', kc_1 = '36'");
            long b = Ins("INSERT INTO kc SET kc_chart = '18000019', kc_ymd = '20260102', kc_kctime = '0900', kc_1 = '37'");
            var list = KcData.GetDisplayList("18000019");
            // GetDisplayList gives the newest first, b then a.
            Assert.Equal(new[] { b, a }, list.Select(x => x.auto).ToArray());
            using (var spr = new FpSpread())
            {
                var sv = spr.Sheets[0];
                sv.ColumnCount = 13; sv.RowCount = 4;
                string[] tags = { "검사일자", "시간", "UserName" };
                // Columns 0 to 2 are tagged 검사일자, 시간 and UserName, and columns 3 to 12 are tagged
                // kc1 to kc10 (i = 3 gives kc1).
                for (int i = 0; i < 13; i++) sv.Columns[i].Tag = i < 3 ? tags[i] : "kc" + (i - 2);
                for (int r = 0; r < 2; r++)
                {
                    // Each loaded row keeps its model in the first cell's Tag, and the cells show
                    // its date, time and kc1 value.
                    sv.Cells[r, 0].Tag = list[r];
                    sv.Cells[r, 0].Value = modCommon.sFormat(list[r].ymd, "0000-00-00"); sv.Cells[r, 1].Value = "09:00"; sv.Cells[r, 3].Value = list[r].kc1;
                }
                var save = new KcData.SpreadSave(sv);
                // SpreadSave is built on the freshly filled sheet, so both change checks start
                // false.
                Assert.False(save.DataChange);
                Assert.False(save.DataChanged("18000019"));
                // Row 0 (b) edited; row 1 (a) moved to another day and then deleted (hidden); a new row 2.
                sv.Cells[0, 3].Value = "38";
                sv.Cells[1, 0].Value = "2026-01-03"; sv.Rows[1].Visible = false;
                sv.Cells[2, 0].Value = "2026-01-04"; sv.Cells[2, 1].Value = "10:00"; sv.Cells[2, 3].Value = "39";
                Assert.True(save.DataChange);
                // Changing b in the database behind the sheet makes DataChanged report a change
                // made elsewhere.
                Sql($"UPDATE kc SET kc_1 = '40' WHERE kc_auto = {b}");
                Assert.True(save.DataChanged("18000019"));
                Assert.True(save.Save("18000019", "1", "t18_nurse"));
            }
            var after = KcData.GetList("*", "AND kc_chart = '18000019' ORDER BY kc_ymd");
            // After the save, b (0102) keeps its auto and holds 38, a is gone, and the new 0104
            // row holds 39 with the saving user. The ':username' part is added only for rows other
            // than b.
            Assert.Equal(new[] { "20260102:38", "20260104:39:t18_nurse" }, after.Select(x => x.ymd + ":" + x.kc1 + (x.auto == b ? "" : ":" + x.username)).ToArray());
        }

        [Fact]
        public void LabCodesResultsScreeningReportsAndBmi()
        {
            Sql("DELETE FROM kgs WHERE gs_code = 'T18'; DELETE FROM la WHERE la_key = 't18'; DELETE FROM khealth_report WHERE patientId = '18000020'");
            KgsRepository.Save(new KgsModel { Code = "T18", Dup = 1, Subcode = "S", Myung = "glucose" });
            // Update sets Tat by code, subcode and dup, and gs_myung keeps the value from the
            // first save.
            KgsRepository.Update(new cspModels.Cs2002.Kgs { Code = "T18", Subcode = "S", Dup = "1", Tat = "30" });
            Assert.Equal("30", KgsRepository.Find().Single(x => x.Code == "T18").Tat);
            Assert.Equal("glucose", One("SELECT gs_myung FROM kgs WHERE gs_code = 'T18'"));
            KgsRepository.Delete("T18");
            Assert.DoesNotContain(KgsRepository.Find(), x => x.Code == "T18");

            Sql("INSERT INTO la SET la_key = 't18', la_yscode = 'Y18', la_dup = 2");
            Assert.Equal("Y18", LaData.GetModel("la", "*", "AND la_key = 't18'").yscode);

            var kr = new KHealthReportModel { OrganizationId = "12345678", PatientId = "18000020", AccessionNumber = "A1", ReportDoctor = "Kim", Conclusion = "normal", CompleteYn = "Y" };
            Assert.False(KHealthReportRepository.Exists("12345678", "18000020", "A1"));
            // The first save for this organisation, patient and accession returns true. The second
            // save changes conclusion on the same row.
            Assert.True(KHealthReportRepository.Save(kr));
            kr.Conclusion = "recheck";
            KHealthReportRepository.Save(kr);
            Assert.Equal("recheck/", One("SELECT CONCAT(conclusion, '/', completeYn) FROM khealth_report WHERE patientId = '18000020'"));

            // 70 kg over 1.72 m squared is 70 / 2.9584 = 23.66 to two places.
            Assert.Equal("23.66", CalculateUtils.CalculateBMI("70", "172"));
            // A weight that is not a number, height 10 (a BMI of 7000) and weight 1 (about 0.35)
            // each give an empty string.
            Assert.Equal(new[] { "", "", "" }, new[] { CalculateUtils.CalculateBMI("x", "170"), CalculateUtils.CalculateBMI("70", "10"), CalculateUtils.CalculateBMI("1", "170") });
        }

        [Fact]
        public void TabletVisitsImagesAndTheChartCallMailbox()
        {
            Sql("DELETE FROM tablet_patient WHERE tp_chart = '18000021'", "emr");
            long tp = Ins("INSERT INTO tablet_patient SET tp_chart = '18000021', tp_ymd = '20260121', tp_kind = 'K'", "emr");
            Sql($"DELETE FROM tablet_image WHERE ti_tpauto = {tp}", "emr");
            // The stored image is compressed PNG bytes of a 12×9 bitmap, and both readers must
            // give that size back.
            var img = modCommon.CompressByte(modCommon.Image2Byte(new Bitmap(12, 9)));
            long ti = Ins($"INSERT INTO tablet_image SET ti_tpauto = {tp}, ti_image = {modCommon.Blob_To_Str(img)}", "emr");
            Ins($"INSERT INTO tablet_image SET ti_tpauto = {tp}, ti_image = {modCommon.Blob_To_Str(img)}", "emr");
            Assert.Equal("K", TabletPatientData.GetModel("*", "AND tp_chart = '18000021'").Kind);
            Assert.Single(TabletPatientData.GetList("*", "AND tp_chart = '18000021'"));
            var model = TabletImageData.GetModel("*", $"AND ti_auto = {ti}");
            Assert.Equal(new long[] { tp, 12 }, new long[] { model.Tpauto, model.GetBitmap().Width });
            Assert.Equal(9, TabletImageData.GetImageByAuto(ti).Height);
            // Two image rows were added under tp, so both come back.
            Assert.Equal(2, TabletImageData.GetImagesByTpAuto(tp).Count);

            // One desk asks the tablet (by its computer name) to open a form for a chart.
            string me = Environment.MachineName;
            var seen = new List<TabletPC.PatientLoadDemon.Info>();
            // The demon listens under this machine's name, and CallTablet addresses it by form
            // code and chart.
            var demon = new TabletPC.PatientLoadDemon(me);
            try
            {
                demon.ChartLoad += i => seen.Add(i);
                TabletPC.CallTablet("T18F", "18000021");
                var until = DateTime.Now.AddSeconds(5);
                // The request's arrival is polled for up to five seconds, and DoEvents pumps
                // Windows messages between the checks.
                while (seen.Count == 0 && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                Assert.Equal(new[] { "T18F/18000021" }, seen.Select(i => i.mrfCode + "/" + i.chart).ToArray());
                // After delivery, the bl_myung value kept for this machine reads empty.
                Assert.Equal("", clsBaseList.Seeks("TabletPC", me, "bl_myung"));
            }
            finally { demon.Dispose(); }
        }
    }
}

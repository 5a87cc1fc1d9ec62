/*
 * Tests that an order saved through OrderSave appears in the visit, order, work-line, chart, gd04
 * and receipt-summary tables, and that OrderDelete marks those rows stopped. The constructor and
 * Dispose both delete every row for the one test chart, plus the doctor and item code seeded by
 * Rows. As a result, each test starts from the same state and leaves nothing behind. Rows seeds
 * the doctor, patient and priced item that the save looks up. Site settings on modCommon.WSREC are
 * switched for a test and put back in a finally block.
 */
using lanviNix;
using lanviNix.Jinryo;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Visits and orders: a physical-therapy order saved and stopped as the echart screens do.</summary>
    [Collection("Program")]
    public class OrderTests : System.IDisposable
    {
        /// <summary>
        /// Chart is the key every cleanup deletes by, and the same value is passed as 12000011 to
        /// the Replace calls. Jin is the database that holds the jr, jy, sy and ji year tables.
        /// </summary>
        const string Chart = "12000011", Jin = "jin01";
        /// <summary>
        /// The order day: the year prefix Y followed by 0105, which lies inside the open second
        /// period that the inpatient test seeds.
        /// </summary>
        static readonly string Ymd = Y + "0105";

        /// <summary>
        /// Passed as the order's row to OrderSave and OrderDelete; the tests only ever use these
        /// default values.
        /// </summary>
        public class OrderRow { public long auto { get; set; } = 12011; public string sTime { get; set; } = "0900"; public string eTime { get; set; } = "0930"; }

        /// <summary>
        /// Reads the first column of the first row as a long from the named database, so it serves
        /// both COUNT(*) queries and single amounts such as jy_kumak.
        /// </summary>
        static long Count(string db, string sql) => modCommon.DpQueryFirst<long>(modCommon.myCon, sql, null, db);

        /// <summary>
        /// Calling Dispose from the constructor clears rows a failed earlier run may have left, so
        /// the asserted counts of exactly 1 hold. xUnit calls Dispose again after each test.
        /// </summary>
        public OrderTests() => Dispose();
        public void Dispose()
        {
            // Each tuple is a database, a table and that table's chart column. The ji table is
            // cleared through its jy_chart column.
            foreach (var (db, t, c) in new[] { (Jin, $"jr{Y}01", "jr_chart"), (Jin, $"jy{Y}01", "jy_chart"), (Jin, $"sy{Y}01", "sy_chart"), (Jin, $"ji{Y}01", "jy_chart"),
                                               ("cs2002", $"ch{Y}01", "ch_chart"), ("cs2002", "gd04", "gd_chart"), ("cs2002", "sd", "sd_chart"), ("cs2002", $"sn{Y}", "sn_chart"), ("cs2002", "wj", "wj_chart"), ("cs2002", "ich", "ch_chart"), ("cs2002", "it", "it_chart") })
                modCommon.My_EXECUTE(modCommon.myCon, $"DELETE FROM {t} WHERE {c} = '{Chart}'", db);
            // The item code and the doctor are matched by code, not by chart, so they are removed
            // separately.
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM yj WHERE ys_code = 'T12PT'", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM ys WHERE ys_code = 'T12PT'", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM doctor WHERE doctor_code = 'T12D'", "cs2002");
        }

        static void Rows()
        {
            // The doctor, patient, item priced at 1500 and its ys row are what OrderSave finds
            // through "T12D", Chart and "T12PT".
            modCommon.My_EXECUTE(modCommon.myCon, "INSERT INTO doctor (doctor_code, doctor_myung, doctor_kwamok, doctor_saup, doctor_ymd, doctor_jungji) VALUES ('T12D', '김의사', '01', '01', '20200101', '')", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, $"INSERT INTO wj (wj_chart, wj_suname, wj_sex, wj_birthday) VALUES ('{Chart}', '테스트', '1', '19800101')", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, "INSERT INTO yj (ys_code, jk_code, jk_kormyung, ys_hcode, ys_mcode, jk_bodanga, jk_ymd, ys_jungji) VALUES ('T12PT', 'T12PT', '온열치료', '05', '10', 1500, '20200101', '')", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, "INSERT INTO ys (ys_code, ys_ilto, ys_haesu, ys_yongbup, ys_jungji) VALUES ('T12PT', '1', '1', '', '')", "cs2002");
        }

        [Fact]
        public void PhysicalTherapyOrderIsSavedWithItsVisitChartAndPaymentRowThenStopped()
        {
            Rows();
            // Site settings the seed XML leaves out: copy order lines into ji (204), no md records (206).
            var (s204, s206) = (modCommon.WSREC.Setup204, modCommon.WSREC.Setup206);
            (modCommon.WSREC.Setup204, modCommon.WSREC.Setup206) = ("Y", "N");
            // The try/finally restores both settings even when an assert fails, since WSREC is
            // shared by every test in the Program collection.
            try { SaveAndStop(); } finally { (modCommon.WSREC.Setup204, modCommon.WSREC.Setup206) = (s204, s206); }
        }

        static void SaveAndStop()
        {
            var user = new cspVarSetup.clsVarSetup.userRecord { ID = "t12_user" };
            // Save returns the new jy row id, and the asserts below use it to find every row made
            // for this order. The inpatient test passes "1" and "" where this call passes "2" and
            // "00".
            long jyAuto = new OrderSave(OrderLocation.물리치료실, new OrderRow(), user, "01", Ymd, Chart, "2", "00", "T12D", "T12PT", "").Save();
            Assert.True(jyAuto > 0);
            Assert.Equal(1, Count(Jin, $"SELECT COUNT(*) FROM jr{Y}01 WHERE jr_chart = '{Chart}' AND jr_dc <> '1'"));
            // The amount equals the 1500 price seeded for T12PT in Rows.
            Assert.Equal(1500, Count(Jin, $"SELECT jy_kumak FROM jy{Y}01 WHERE jy_auto = {jyAuto}"));
            Assert.Equal(1, Count(Jin, $"SELECT COUNT(*) FROM sy{Y}01 WHERE sy_jyauto = {jyAuto}"));
            // This ji copy exists because Setup204 is "Y" for this test.
            Assert.Equal(1, Count(Jin, $"SELECT COUNT(*) FROM ji{Y}01 WHERE jy_oauto = {jyAuto}"));
            // ch_gdauto > 0 checks that the chart line was tied to a gd row when it was written.
            Assert.Equal(1, Count("cs2002", $"SELECT COUNT(*) FROM ch{Y}01 WHERE ch_jyauto = {jyAuto} AND ch_gdauto > 0"));
            Assert.Equal(1500, Count("cs2002", $"SELECT sd_chongkumak FROM sd WHERE sd_chart = '{Chart}'"));
            // The receipt summary written on its own, as a screen asks for it, finds the visit's lines too.
            modCommon.My_EXECUTE(modCommon.myCon, $"DELETE FROM sd WHERE sd_chart = '{Chart}'", "cs2002");
            // Because sd was just deleted, this assert depends only on SaveSd rebuilding the
            // summary from the visit's lines.
            new OrderSave(OrderLocation.물리치료실, new OrderRow(), user, "01", Ymd, Chart, "2", "00", "T12D", "T12PT", "").SaveSd();
            Assert.Equal(1500, Count("cs2002", $"SELECT sd_chongkumak FROM sd WHERE sd_chart = '{Chart}'"));
            // After a payment, the outpatient discount leaves 비급여 out of its base, as before one: (1500 - 500) / 2 + 1000.
            modCommon.My_EXECUTE(modCommon.myCon, $"UPDATE wj SET wj_wedc = '50' WHERE wj_chart = '{Chart}'", "cs2002");
            // Adds a second line of 1000 to the same visit with jy_gu '2', copying jy_jrauto and
            // the chart from the saved order's row.
            modCommon.My_EXECUTE(modCommon.myCon, $"INSERT INTO jy{Y}01 (jy_jrauto, jy_chart, jy_gu, jy_kumak, jy_dc) SELECT jy_jrauto, jy_chart, '2', 1000, '0' FROM jy{Y}01 WHERE jy_auto = {jyAuto}", Jin);
            // Records a 500 cash payment for the visit, with its keys copied from the jr row in
            // the Jin database.
            modCommon.My_EXECUTE(modCommon.myCon, $@"INSERT INTO sn{Y} (sn_saup, sn_weibgu, sn_chart, sn_yuhyung, sn_jymd, sn_jinchal, sn_sunapgu, sn_cash)
                SELECT jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_ymd, jr_jinchal, '1', 500 FROM {Jin}.jr{Y}01 WHERE jr_chart = '{Chart}'", "cs2002");
            new OrderSave(OrderLocation.물리치료실, new OrderRow(), user, "01", Ymd, Chart, "2", "00", "T12D", "T12PT", "").SaveSd();
            Assert.Equal(1500, Count("cs2002", $"SELECT sd_sunapkumak FROM sd WHERE sd_chart = '{Chart}'"));

            // Takes the jyAuto returned by Save. The asserts show the rows are kept and marked
            // with dc '1', not removed.
            new OrderDelete(OrderLocation.물리치료실, new OrderRow(), user, "01", Ymd, Chart, "2", "00", "T12D", "T12PT", jyAuto, "").Delete();
            Assert.Equal("1", modCommon.DpQueryFirst<string>(modCommon.myCon, $"SELECT jy_dc FROM jy{Y}01 WHERE jy_auto = {jyAuto}", null, Jin));
            Assert.Equal(0, Count(Jin, $"SELECT COUNT(*) FROM ji{Y}01 WHERE jy_oauto = {jyAuto} AND jy_dc <> '1'"));
            Assert.Equal(0, Count("cs2002", $"SELECT COUNT(*) FROM ch{Y}01 WHERE ch_jyauto = {jyAuto} AND ch_dc <> '1'"));
            Assert.Equal(0, Count("cs2002", $"SELECT COUNT(*) FROM gd04 WHERE gd_chart = '{Chart}' AND gd_dc <> '1'"));
        }

        [Fact]
        public void InpatientOrderWithoutAClaimTypeTakesTheTypeOfTheStay()
        {
            Rows();
            long itAuto = 0;
            // The ref overload returns the new it row id, which both ich periods point to.
            modCommon.My_EXECUTE(modCommon.myCon, $"INSERT INTO it (it_chart, it_ibymd, it_teymd, it_fymd, it_gongsang) VALUES ('{Chart}', '{Y}0101', '', '{Y}0101', '0')", "cs2002", ref itAuto);
            // Two periods of one stay: 0101 to 0103 with type '00', then from 0104 with no end and
            // type '05'. The order day 0105 falls in the second period, so '05' is expected.
            modCommon.My_EXECUTE(modCommon.myCon, $@"INSERT INTO ich (ch_itauto, ch_chart, ch_ibymd, ch_startymd, ch_endymd, ch_yuhyung) VALUES
                ({itAuto}, '{Chart}', '{Y}0101', '{Y}0101', '{Y}0103', '00'), ({itAuto}, '{Chart}', '{Y}0101', '{Y}0104', '', '05')", "cs2002");
            var user = new cspVarSetup.clsVarSetup.userRecord { ID = "t12_user" };
            // Passes an empty claim type, so Save has to take it from the stay.
            Assert.True(new OrderSave(OrderLocation.물리치료실, new OrderRow(), user, "01", Ymd, Chart, "1", "", "T12D", "T12PT", "").Save() > 0);
            Assert.Equal("05", modCommon.DpQueryFirst<string>(modCommon.myCon, $"SELECT jr_yuhyung FROM jr{Y}01 WHERE jr_chart = '{Chart}'", null, Jin));
        }

        [Fact]
        public void OrientalLinesAreNotCopiedIntoTheWorkTables()
        {
            var s204 = modCommon.WSREC.Setup204;
            modCommon.WSREC.Setup204 = "Y";
            try
            {
                // The constructor has already removed every row for this chart, and 12000011 is
                // that chart as a number.
                SyData.Replace("A", "물리치료실", Jin, Ymd, true, 12000011);
                JiData.Replace(Jin, Ymd, true, 12000011);
            }
            finally { modCommon.WSREC.Setup204 = s204; }
            // No sy row exists for the chart after both Replace calls, even with ji copying
            // switched on.
            Assert.Equal(0, Count(Jin, $"SELECT COUNT(*) FROM sy{Y}01 WHERE sy_chart = '{Chart}'"));
        }
    }
}

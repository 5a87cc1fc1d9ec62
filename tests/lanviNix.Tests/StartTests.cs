/*
 * Checks what the program's start-up leaves in the shared settings, and the sign-in,
 * contract-check and main-window paths, against the test database. DbConLoad2 loads the baselist
 * table into modCommon.BaseListR, so the fact that seeds baselist reloads it again after deleting
 * its rows. A successful SignIn is expected to fill the out record and also set the active user
 * service and clsBaseList's user.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using lanviNix;
using MySql.Data.MySqlClient;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void DbConLoadReadsTheSetupRecords()
        {
            // None of these values is seeded here; they come from the setup records loaded before
            // the facts run.
            Assert.Equal("cs2002", modCommon.WSREC.DBDir);
            Assert.Equal("jin", modCommon.WSREC.JinryoDir);
            Assert.Equal("12345678", modCommon.WKSREC[1].Yoyangno);
        }

        [Fact]
        public void SetupLoadFillsTheBaselistSettings()
        {
            // The rows cover a flag, an integer day count, a comma list, a FixedForm key, a coded
            // item list and a list of named items.
            Sql(@"REPLACE INTO baselist (bl_gubun, bl_code, bl_myung) VALUES ('EMR인증', '사용', ''), ('기간', '퇴원후기간_일', '30'),
('열람', '외래조회기간', '0,1,0'), ('FixedForm', 'FallGubun', '2'), ('기초검사', '2', '체온'), ('검안실항목', 'A', '시력')");
            try
            {
                Assert.True(modCommon.DbConLoad2());
                var r = modCommon.BaseListR;
                Assert.True(r.EMR인증.사용);
                // 수납마감 has no row, so its flag stays false.
                Assert.False(r.수납마감.사용);
                Assert.Equal((30, "0,1,0", "2"), (r.기간.퇴원후기간_일, r.열람.외래조회기간, r.FixedForm_FallGubun));
                // bl_code '2' lands at index 1 and index 0 stays null, so the code gives the
                // item's position.
                Assert.Equal(("체온", null), (r.기초검사항목[1].Myung, r.기초검사항목[0].Myung));
                Assert.Equal("시력", Assert.Single(r.검안실.항목).Value);
            }
            finally
            {
                Sql("DELETE FROM baselist WHERE bl_gubun IN ('EMR인증', '기간', '열람', 'FixedForm', '기초검사', '검안실항목')");
                // Reloads after the delete so that later facts see baselist without these rows.
                modCommon.DbConLoad2();
            }
        }

        [Fact]
        public void TheStartsSignInMakesTheMemberTheActiveUserAndTheBaselistUser()
        {
            Assert.False(chsMain.SignInForm.SignIn("admin", "wrong", out _));
            Assert.True(chsMain.SignInForm.SignIn("admin", "admin", out var usrR));
            Assert.Equal(("admin", "관리자", "00", "9"), (usrR.ID, usrR.Name, usrR.Bu, usrR.Part));
            Assert.Equal("admin", Bootstrapper.GetRequiredService<IActiveUser>().UsrR.ID);
            Assert.Equal("관리자", clsBaseList._mUsrR.Name);
        }

        [Fact]
        public void SignInRefusesLockedAndStoppedMembers()
        {
            // Stored passwords are the Sha256 of the plain text, so SignIn is given "pw".
            string pass = ConvenientLib.Common.Cryption.Encrypt.Sha256("pw");
            string today = DateTime.Now.ToString("yyyyMMdd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyyMMdd");
            // user_lock 'Y' refuses sign-in. A user_jungji of today refuses it, while tomorrow
            // still allows it.
            Sql($@"REPLACE INTO member (user_id, user_pass, user_name, user_lock, user_jungji) VALUES
('st_locked', '{pass}', '잠금', 'Y', ''), ('st_stopped', '{pass}', '정지', '', '{today}'), ('st_later', '{pass}', '예정', '', '{tomorrow}')");
            Assert.False(chsMain.SignInForm.SignIn("st_locked", "pw", out _));
            Assert.False(chsMain.SignInForm.SignIn("st_stopped", "pw", out _));
            Assert.True(chsMain.SignInForm.SignIn("st_later", "pw", out _));
            Assert.True(chsMain.SignInForm.SignIn("admin", "admin", out _));
        }

        [Fact]
        public void TheStartsContractCheckRefusesAndCpmTakesNoContract()
        {
            // Both inserts into the cpm database are expected to fail with MySqlException.
            Assert.Throws<MySqlException>(() => Sql("INSERT INTO cs (cs_gubun, cs_code) VALUES ('001', '12345678')", "cpm"));
            Assert.Throws<MySqlException>(() => Sql("INSERT INTO asa (asa_code, asa_startymd) VALUES ('12345678', '20240101')", "cpm"));
            Assert.False(chsMain.Program.AsContractCheck(out string message));
            // The refusal message includes 12345678, the Yoyangno read at start-up.
            Assert.Contains("12345678", message);
        }

        [Fact]
        public void MainWindowListsMembersThatShareAName()
        {
            // Two members share the same name, so the list must keep both.
            Sql("REPLACE INTO member (user_id, user_name) VALUES ('st_same1', '동명'), ('st_same2', '동명')");
            int items = -1;
            using (var main = new chsMain.MainForm(new cspVarSetup.clsVarSetup.userRecord { ID = "admin", Name = "관리자" }))
            {
                var menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "대화상자");
                var line = menu.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == "사용자 목록");
                // The item count is read while the list dialog is shown modally.
                ClosingModals(() => { line.PerformClick(); return 0; }, f => { if (f is frmListDialog) items = f.Controls.Find("lb", true).OfType<ListBox>().Single().Items.Count; });
            }
            // The dialog lists exactly as many entries as GetIdAndNames returns, including both
            // members with the same name.
            Assert.Equal(MemberRepository.GetIdAndNames().Count, items);
        }
    }
}

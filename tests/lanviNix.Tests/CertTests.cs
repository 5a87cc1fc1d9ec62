/*
 * Exercises the certificate gate in clsCert and the reading-permission calls in cls열람 against the
 * test database. The first test changes Setup30 and Setup32, checks what Permission and Login do
 * under each setting and restores both settings in finally. It then stores three signing requests
 * for chart 13000005 and reads their rows back. The second test checks which windows the
 * reading-permission calls open.
 */
using System.Linq;
using System.Windows.Forms;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because these tests
    /// change the shared static modCommon.WSREC.
    /// </summary>
    [Collection("Program")]
    public class CertTests
    {
        [Fact]
        public void CertificateGateSignsInThroughTheModuleAndRequestStoresTheSignedDocument()
        {
            var user = new cspVarSetup.clsVarSetup.userRecord { ID = "t13_doc", Name = "Doc" };
            // Both settings are saved so that finally can put them back for the other tests that
            // read the same static record.
            string s30 = modCommon.WSREC.Setup30, s32 = modCommon.WSREC.Setup32;
            try
            {
                // Setup30 "Y" with mode 1: every save asks for the certificate login.
                modCommon.WSREC.Setup30 = "Y"; modCommon.WSREC.Setup32 = "1";
                Assert.True(clsCert.Permission(ref user));
                Assert.True(user.certYes && user.certSave && user.certIndex == 1);
                var nobody = new cspVarSetup.clsVarSetup.userRecord();
                // A record with no ID and no name is expected to be refused.
                Assert.False(clsCert.Login(ref nobody, true, false));
                // Setup30 off: no login is asked for.
                modCommon.WSREC.Setup30 = "N";
                var other = new cspVarSetup.clsVarSetup.userRecord();
                Assert.True(clsCert.Permission(ref other));
                Assert.False(other.certYes);
            }
            finally { modCommon.WSREC.Setup30 = s30; modCommon.WSREC.Setup32 = s32; }

            // Clearing the chart first lets a rerun start from no rows. The table name carries
            // TestDb's Y.
            Sql($"DELETE FROM emrcert{Y} WHERE ec_chart = '13000005'");
            Assert.True(clsCert.Request(user, "1", "T13A", "01", "1", "13000005", "1", $"{Y}0105", 1, "test", "Kim", "M", "40", "", "<doc>1</doc>", true, "E"));
            Assert.True(clsCert.Request(user, "1", "T13B", "01", "1", "13000005", "1", $"{Y}0105", 2, "test", "Kim", "M", "40", "", "<doc>2</doc>", false, "E"));
            Assert.False(clsCert.Request(user, "1", "T13C", "01", "1", "13000005", "1", $"{Y}0105", 3, "test", "Kim", "M", "40", "", "", true, "E"));
            // T13A was requested with true and is stored with status 1, a non-empty ec_encryption
            // and the user's ID. T13B was requested with false and is stored with status 0 and no
            // encryption. T13C had empty XML, so Request returned false and no row exists.
            Assert.Equal("1", One($"SELECT ec_status FROM emrcert{Y} WHERE ec_chart = '13000005' AND ec_code = 'T13A' AND ec_encryption <> '' AND ec_ecuser = 't13_doc'"));
            Assert.Equal("0", One($"SELECT ec_status FROM emrcert{Y} WHERE ec_chart = '13000005' AND ec_code = 'T13B' AND ec_encryption = ''"));
            Assert.Null(One($"SELECT ec_status FROM emrcert{Y} WHERE ec_chart = '13000005' AND ec_code = 'T13C'"));
            Sql($"DELETE FROM emrcert{Y} WHERE ec_chart = '13000005'");
        }

        [Fact]
        public void ReadingPermissionRequestsOpenTheManagementModule()
        {
            var user = new cspVarSetup.clsVarSetup.userRecord { ID = "t13_doc", Name = "Doc" };
            // The form count is taken before the calls so that Skip keeps only the windows these
            // calls open, assuming new forms are added at the end.
            int before = Application.OpenForms.Count;
            cls열람.Request(user);
            cls열람.Permit(user);
            cls열람.Request(user, "13000005");
            var opened = Application.OpenForms.Cast<Form>().Skip(before).ToList();
            // Each title is reduced to the text after its last dot, up to the first space. Request
            // without a chart is expected to open the Permit window; only Request with a chart
            // opens Request.
            Assert.Equal(new[] { "Permit", "Permit", "Request" }, opened.Select(f => f.Text.Split('.').Last().Split(' ')[0]).ToArray());
            // The windows are closed so that later tests counting OpenForms do not see them.
            opened.ForEach(f => f.Close());
        }
    }
}

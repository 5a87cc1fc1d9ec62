using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void DbConLoadReadsTheSetupRecords()
        {
            Assert.Equal("cs2002", modCommon.WSREC.DBDir);
            Assert.Equal("jin", modCommon.WSREC.JinryoDir);
            Assert.Equal("12345678", modCommon.WKSREC[1].Yoyangno);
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
    }
}

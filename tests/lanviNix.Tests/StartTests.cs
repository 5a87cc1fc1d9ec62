using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void DbConLoadReadsTheSetupRecordsAndTheSeededMemberSignsIn()
        {
            Assert.Equal("cs2002", modCommon.WSREC.DBDir);
            Assert.Equal("jin", modCommon.WSREC.JinryoDir);
            Assert.Equal("12345678", modCommon.WKSREC[1].Yoyangno);
            Assert.True(MemberRepository.VerifyLogin("admin", "admin"));
            Assert.False(MemberRepository.VerifyLogin("admin", "wrong"));
        }
    }
}

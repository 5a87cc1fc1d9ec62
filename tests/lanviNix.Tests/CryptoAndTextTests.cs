using System.Text;
using lanviNix;
using lanviNix.EnumList;
using Xunit;

namespace lanviNix.Tests
{
    public class CryptoAndTextTests
    {
        [Fact]
        public void Aes128RoundTripsKoreanTextWithALongKey()
        {
            var crypto = new CsCrypto(CryptoKind.AES128);
            var cipher = crypto.Encrypt("홍길동 010-1234-5678", "a-key-longer-than-sixteen-bytes", Encoding.UTF8);
            Assert.NotEqual("홍길동 010-1234-5678", cipher);
            Assert.Equal("홍길동 010-1234-5678", crypto.Decrypt(cipher, "a-key-longer-than-sixteen-bytes", Encoding.UTF8));
        }

        [Fact]
        public void SaveLogKindAliasesMapToTheirLogLetters()
        {
            Assert.Equal("U", SaveLog.ConvertToString(SaveLogKind.Modify));
            Assert.Equal("U", SaveLog.ConvertToString(SaveLogKind.UPDATE));
            Assert.Equal("A", SaveLog.ConvertToString(SaveLogKind.Insert));
            Assert.Equal("D", SaveLog.ConvertToString(SaveLogKind.Delete));
        }
    }
}

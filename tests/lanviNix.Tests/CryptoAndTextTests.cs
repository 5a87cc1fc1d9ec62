/*
 * Checks the encryption, log-kind, XML, zip, struct-reflection and herbal-code helpers with plain
 * input and expected output, without the database or UI. Each test is a round trip or a mapping
 * check: encrypt then decrypt, serialize then parse, extract a good archive and a path-escaping
 * one, copy fields between structs, and look up codes for a disease name.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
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
            // A key longer than 16 bytes must still work with AES-128, and Korean text must
            // survive the UTF-8 round trip.
            var crypto = new CsCrypto(CryptoKind.AES128);
            var cipher = crypto.Encrypt("홍길동 010-1234-5678", "a-key-longer-than-sixteen-bytes", Encoding.UTF8);
            Assert.NotEqual("홍길동 010-1234-5678", cipher);
            Assert.Equal("홍길동 010-1234-5678", crypto.Decrypt(cipher, "a-key-longer-than-sixteen-bytes", Encoding.UTF8));
        }

        [Fact]
        public void SaveLogKindAliasesMapToTheirLogLetters()
        {
            // Modify and UPDATE both map to U, Insert maps to A, and Delete maps to D.
            Assert.Equal("U", SaveLog.ConvertToString(SaveLogKind.Modify));
            Assert.Equal("U", SaveLog.ConvertToString(SaveLogKind.UPDATE));
            Assert.Equal("A", SaveLog.ConvertToString(SaveLogKind.Insert));
            Assert.Equal("D", SaveLog.ConvertToString(SaveLogKind.Delete));
        }

        [Fact]
        public void DataTableSurvivesTheXmlStringRoundTrip()
        {
            var dt = new DataTable();
            dt.Columns.Add("wj_chart", typeof(string));
            dt.Columns.Add("wj_age", typeof(int));
            dt.Rows.Add("00000123", 41);
            // The table name given on writing and the int column type both come back after
            // parsing.
            var back = CsXML.XmlStringToDataTable(CsXML.DataTableToXmlString(dt, "wj"));
            Assert.Equal("wj", back.TableName);
            Assert.Equal("00000123", back.Rows[0]["wj_chart"]);
            Assert.Equal(41, back.Rows[0]["wj_age"]);
        }

        [Fact]
        public void ZipExtractsIntoTheFolderAndRefusesEntriesThatLeaveIt()
        {
            // A fresh folder under the temp path for this run.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var good = Path.Combine(dir, "good.zip");
            using (var zip = ZipFile.Open(good, ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("sub/a.txt").Open())) w.Write("hello");
            var bad = Path.Combine(dir, "bad.zip");
            // The entry name "../escape.txt" points outside the extraction folder.
            using (var zip = ZipFile.Open(bad, ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("../escape.txt").Open())) w.Write("x");

            Assert.True(CsZip.ExtractToDirectory(good, Path.Combine(dir, "out")));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "out", "sub", "a.txt")));
            // An escaping entry makes extraction return false, and no file appears outside the
            // target folder.
            Assert.False(CsZip.ExtractToDirectory(bad, Path.Combine(dir, "out2")));
            Assert.False(File.Exists(Path.Combine(dir, "escape.txt")));
        }

        private struct Pair { public string Code; public int Count; }
        private struct OtherPair { public string code; public long count; }

        [Fact]
        public void StructHelpersCopyMatchingFieldsAndSetByNameIgnoringCase()
        {
            // Fields are matched by name ignoring case, so Code reaches code; Count is int but
            // count is long, so count stays 0.
            var copy = CsConvert.StructToStruct<OtherPair>(new Pair { Code = "A01", Count = 3 });
            Assert.Equal("A01", copy.code);
            Assert.Equal(0L, copy.count);   // the field types differ, so it is not copied
            var p = new Pair();
            // The struct is passed by ref, so the change lands in p; the field name is matched
            // ignoring case.
            CsReflection.SetStructValue(ref p, "code", "B02");
            Assert.Equal("B02", p.Code);
            Assert.Equal("B02", CsReflection.GetStructValue(p, "CODE"));
        }

        [Fact]
        public void HerbsDiseaseMapsToItsDiagnosisCodes()
        {
            // A known disease gives flag 1 and a single diagnosis code.
            var (flag, codes) = ConvertHerbsUtils.DiseaseToSkCodes("안면신경마비");
            Assert.Equal("1", flag);
            Assert.Equal(new[] { "G510" }, codes);
            // An unknown name gives an empty flag and a null code array.
            var (none, noCodes) = ConvertHerbsUtils.DiseaseToSkCodes("없는질환");
            Assert.Equal("", none);
            Assert.Null(noCodes);
        }
    }
}

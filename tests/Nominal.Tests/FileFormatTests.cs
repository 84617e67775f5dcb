/*
 * Checks three file formats the program reads or writes: an OFX bank statement in SGML form read
 * as XML, ABA payment lines of fixed width, and text encrypted and decrypted with a key derived
 * from a passphrase.
 */
using System.IO;
using System.Linq;
using AccountingProject;
using Xunit;

namespace Nominal.Tests
{
    public class FileFormatTests
    {
        [Fact]
        public void OfxStatementInSgmlReadsAsXml()
        {
            string file = Path.GetTempFileName();
            // The first transaction leaves its elements unclosed and holds a bare ampersand, while
            // the second closes them; after the header lines and the blank line, both must come
            // out as the same element shape.
            File.WriteAllText(file, "OFXHEADER:100\r\nDATA:OFXSGML\r\nVERSION:102\r\n\r\n<OFX><BANKMSGSRSV1><STMTTRNRS><STMTRS><BANKTRANLIST>\r\n" +
                "<STMTTRN><TRNTYPE>DEBIT<DTPOSTED>20240305120000<TRNAMT>-12.50<NAME>Coffee & Co</STMTTRN>\r\n" +
                "<STMTTRN><TRNTYPE>CREDIT</TRNTYPE><DTPOSTED>20240306<TRNAMT>100.00</TRNAMT><NAME>Refund</NAME></STMTTRN>\r\n" +
                "</BANKTRANLIST></STMTRS></STMTTRNRS></BANKMSGSRSV1></OFX>\r\n");
            try
            {
                var tx = ImportOfx.toXElement(file).Descendants("STMTTRN").ToList();
                Assert.Equal(new[] { "-12.50", "100.00" }, tx.Select(t => t.Element("TRNAMT").Value));
                Assert.Equal(new[] { "Coffee & Co", "Refund" }, tx.Select(t => t.Element("NAME").Value));
                // The posted date keeps its time part exactly as written, so toXElement passes
                // values through unchanged.
                Assert.Equal("20240305120000", tx[0].Element("DTPOSTED").Value);
            }
            finally
            {
                // The temporary file is removed even when an assertion above fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void AbaLinesKeepTheirWidthForLongNames()
        {
            var aba = new ABACreator();
            aba.setHeader("CBA", "Nominal Accounting Pty Limited", 123456, "PAYMENTS", new System.DateTime(2024, 3, 5));
            aba.addRecord("062-000", "12345678", 12345, "Harbourside Property Management Trust", "Rent March 2024 unit 4B", "062-001", "87654321", "Nominal Accounting Pty Limited");
            // Splitting on CRLF with RemoveEmptyEntries drops the empty piece after the last line
            // break; every record line must still be exactly 120 characters, although the payee
            // and remitter names are long.
            foreach (string line in aba.generateABA().Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries))
                Assert.Equal(120, line.Length);
        }

        [Fact]
        public void SavedLoginsDecryptWithTheSameKeyOnly()
        {
            string cipher = RijndaelSimple.Encrypt("s3cret pass", "phrase", "saltvalue", "SHA1", 2, "0123456789abcdef", 256);
            Assert.NotEqual("s3cret pass", cipher);
            Assert.Equal("s3cret pass", RijndaelSimple.Decrypt(cipher, "phrase", "saltvalue", "SHA1", 2, "0123456789abcdef", 256));
            // ThrowsAny also accepts subclasses of CryptographicException; a wrong passphrase must
            // fail with an exception instead of returning wrong text.
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(
                () => RijndaelSimple.Decrypt(cipher, "other", "saltvalue", "SHA1", 2, "0123456789abcdef", 256));
        }
    }
}

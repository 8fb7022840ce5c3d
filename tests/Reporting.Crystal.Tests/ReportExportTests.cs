/*
 * Exports report classes from three reporting assemblies through Crystal Reports and checks the
 * exported text. One test binds the same two rows and title to CSV, PDF and RTF reports. The other
 * binds one wide row to the discrepancy report and checks that its PDF lines fit the page.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Reporting.Crystal.Tests
{
    [TestClass]
    public class ReportExportTests
    {
        /// <summary>
        /// Binds two rows and the Title parameter, then exports in the given format. The stream is
        /// read as ISO-8859-1, which maps each byte to one character, so a binary PDF still reads
        /// as searchable text.
        /// </summary>
        static string Export(ReportDocument report, ExportFormatType format)
        {
            report.SetDataSource(new[] { new { Account = "ACC-001", Amount = 125m }, new { Account = "ACC-002", Amount = 7m } });
            report.SetParameterValue("Title", "Monthly");
            using (var reader = new StreamReader(report.ExportToStream(format), Encoding.GetEncoding("ISO-8859-1")))
                return reader.ReadToEnd();
        }

        [TestMethod]
        public void ReportClassesOfEachAssemblyExportTheBoundRows()
        {
            var csv = Export(new AccAuthorization.Reporting.Crystal.CachedAccAuthReportByCompany().CreateReport(), ExportFormatType.CharacterSeparatedValues);
            // Amount 125m is written as 125, without decimals, and each line ends in CRLF.
            StringAssert.Contains(csv, "Account,Amount\r\nACC-001,125\r\nACC-002,7\r\n");

            var pdf = Export(new Reconciliation.Reporting.Crystal.CachedRecVerifyBalances().CreateReport(), ExportFormatType.PortableDocFormat);
            StringAssert.StartsWith(pdf, "%PDF-1.4");
            // In a PDF content stream, a string followed by the ' operator is shown on the next
            // line, so this finds a drawn line.
            StringAssert.Contains(pdf, "(Title: Monthly) '");
            StringAssert.Contains(pdf, "(ACC-002    7) '");

            var rtf = Export(new Cash.Reporting.Crystal.CachedClaimLetterTemplate().CreateReport(), ExportFormatType.WordForWindows);
            StringAssert.Contains(rtf, @"ACC-001\tab 125\par");
        }

        [TestMethod]
        public void DiscrepancyAnalysisReportPdf_OfALongRow_ShowsItsDifferenceWithinThePage()
        {
            var report = new Cash.Reporting.Crystal.CachedDiscrepancyAnalysisReport().CreateReport();
            report.SetDataSource(new[] { new { AccountDescription = "H10 bank account 1", AccountCode = "H10BA1", AccountId = "FR7630006000011234567890189",
                BankDescription = "H10 Bank", CompanyDescription = "H10 Company", TransactionDate = "12/22/2026", BankBalance = 0m,
                CashBalance = -250.75m, Difference = 250.75m, IsBankBalanceAvailable = true, DecimalsNumber = 2m } });
            string pdf;
            using (var reader = new StreamReader(report.ExportToStream(ExportFormatType.PortableDocFormat), Encoding.GetEncoding("ISO-8859-1")))
                pdf = reader.ReadToEnd();

            // 9pt Courier: 96 characters fill the 523pt between the A4 page's margins.
            var shown = Regex.Matches(pdf, @" \((.*?)\) '").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // A Courier glyph is 0.6 em wide, which is 5.4pt at 9pt; 523 / 5.4 is about 96.9, so
            // 96 whole characters fit.
            Assert.IsTrue(shown.All(l => l.Length <= 96), string.Join("\n", shown));
            Assert.IsTrue(shown.Any(l => l.Contains("-250.75    250.75")), string.Join("\n", shown));
            // The width check above holds only because Courier is fixed-width.
            StringAssert.Contains(pdf, "/BaseFont /Courier");
        }
    }
}

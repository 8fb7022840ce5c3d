/*
 * Exports report classes from three assemblies after binding the same two anonymous rows and a
 * Title parameter, and checks the text each format carries: CSV lines, the PDF header with title
 * and row, and an RTF row.
 */
using System.IO;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Reporting.Crystal.Tests
{
    [TestClass]
    public class ReportExportTests
    {
        static string Export(ReportDocument report, ExportFormatType format)
        {
            report.SetDataSource(new[] { new { Account = "ACC-001", Amount = 125m }, new { Account = "ACC-002", Amount = 7m } });
            report.SetParameterValue("Title", "Monthly");
            // ISO-8859-1 maps every byte to exactly one character, so binary PDF content can still
            // be searched as a string.
            using (var reader = new StreamReader(report.ExportToStream(format), Encoding.GetEncoding("ISO-8859-1")))
                return reader.ReadToEnd();
        }

        [TestMethod]
        public void ReportClassesOfEachAssemblyExportTheBoundRows()
        {
            var csv = Export(new AccAuthorization.Reporting.Crystal.CachedAccAuthReportByCompany().CreateReport(), ExportFormatType.CharacterSeparatedValues);
            // Decimals are written without trailing zeros, and rows end with CRLF.
            StringAssert.Contains(csv, "Account,Amount\r\nACC-001,125\r\nACC-002,7\r\n");

            var pdf = Export(new Reconciliation.Reporting.Crystal.CachedRecVerifyBalances().CreateReport(), ExportFormatType.PortableDocFormat);
            StringAssert.StartsWith(pdf, "%PDF-1.4");
            StringAssert.Contains(pdf, "(Title: Monthly) '");
            StringAssert.Contains(pdf, "(ACC-002    7) '");

            var rtf = Export(new Cash.Reporting.Crystal.CachedClaimLetterTemplate().CreateReport(), ExportFormatType.WordForWindows);
            StringAssert.Contains(rtf, @"ACC-001\tab 125\par");
        }
    }
}

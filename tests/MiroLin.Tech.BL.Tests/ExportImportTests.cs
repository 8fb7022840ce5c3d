/*
 * Checks the two grid exports on data held in memory: the Excel export of Structure objects, which
 * is read back with ClosedXML, and the PDF writer, which is fed a small HTML page. The PDF writer
 * is reached through reflection, by its full type name and its static non-public Write method.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using ClosedXML.Excel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.PDF;

namespace MiroLin.Tech.BL.Tests
{
    [TestClass]
    public class ExportImportTests
    {
        /// <summary>The grid's Excel export: a header row, then one row per entity with its plain values.</summary>
        [TestMethod]
        public void ExcelExportWritesOneRowPerEntity()
        {
            var structures = new[] { new Structure { Code = "S1", UsedIn = StructureUsageType.Import }, new Structure { Code = "S2", Active = false } };
            using (var stream = ExcelImportHelper.ExportDataToExcel(structures, new ExcelSettings { SheetName = "Structures" }, typeof(Structure)))
            using (var workbook = new XLWorkbook(stream))
            {
                var sheet = workbook.Worksheet("Structures");
                // The Code column is found by its header text in row 1, so the test does not
                // depend on the column order.
                var codeColumn = sheet.Row(1).CellsUsed().Single(c => c.GetString() == "Code").Address.ColumnNumber;
                Assert.AreEqual("S1", sheet.Cell(2, codeColumn).GetString());
                Assert.AreEqual("S2", sheet.Cell(3, codeColumn).GetString());
                // Three used rows: the header and one row for each structure.
                Assert.AreEqual(3, sheet.LastRowUsed().RowNumber());
            }
        }

        /// <summary>The grid's PDF export holds the text its page shows, not its scripts' and styles' text.</summary>
        [TestMethod]
        public void PdfExportLeavesOutThePageScriptText()
        {
            var html = "<html><head><style>td { color: red }</style><script>window.locale = {\"Bank\":\"Bank\"};</script></head><body><table><tr><td>BNK1</td></tr></table></body></html>";
            var write = typeof(PdfExporter).Assembly.GetType("MiroLin.Tech.BL.Tickets.TicketPdfWriter").GetMethod("Write", BindingFlags.NonPublic | BindingFlags.Static);
            // The PDF bytes are read as Windows-1252 text so that plain strings in the content can
            // be searched; the arguments other than the HTML and the page settings are null or
            // zero.
            var pdf = Encoding.GetEncoding(1252).GetString((byte[])write.Invoke(null, new object[] { html, null, 0, null, 0, new PdfPageSettings() }));
            StringAssert.Contains(pdf, "BNK1");
            // Neither the script's text nor the style rule may appear anywhere in the output.
            Assert.IsFalse(pdf.Contains("window.locale") || pdf.Contains("color: red"));
        }
    }
}

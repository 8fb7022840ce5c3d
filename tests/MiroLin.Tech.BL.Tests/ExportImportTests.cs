/*
 * Exports two Structure entities to an Excel stream and reads it back with ClosedXML to check the
 * sheet's layout.
 */
using System.Linq;
using ClosedXML.Excel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;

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
                // The Code column is found by its header text in row 1, so the check does not
                // depend on column order.
                var codeColumn = sheet.Row(1).CellsUsed().Single(c => c.GetString() == "Code").Address.ColumnNumber;
                Assert.AreEqual("S1", sheet.Cell(2, codeColumn).GetString());
                Assert.AreEqual("S2", sheet.Cell(3, codeColumn).GetString());
                // Header in row 1, S1 in row 2, S2 in row 3: for two entities the last used row is
                // 3.
                Assert.AreEqual(3, sheet.LastRowUsed().RowNumber());
            }
        }
    }
}

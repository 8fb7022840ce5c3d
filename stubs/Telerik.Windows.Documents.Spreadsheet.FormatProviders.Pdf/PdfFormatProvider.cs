// Stand-in for Telerik Document Processing's spreadsheet PDF export: each exported sheet's rows as
// tab-separated lines in Helvetica on pages of the sheet's orientation; no cell layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.Export;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.Export
{
    public class PdfExportSettings
    {
        public PdfExportSettings(ExportWhat exportWhat, bool ignorePrintArea)
        {
            ExportWhat = exportWhat;
            IgnorePrintArea = ignorePrintArea;
        }

        public ExportWhat ExportWhat { get; }
        public bool IgnorePrintArea { get; }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        public PdfExportSettings ExportSettings { get; set; } = new PdfExportSettings(ExportWhat.EntireWorkbook, false);

        public void Export(Workbook workbook, Stream output)
        {
            // Any setting other than EntireWorkbook, Selection included, exports only the active
            // sheet, and IgnorePrintArea is never read; Telerik's provider honours the selection
            // and the print area.
            var sheets = ExportSettings.ExportWhat == ExportWhat.EntireWorkbook ? workbook.Worksheets.ToList() : new List<Worksheet> { workbook.ActiveWorksheet };
            var pages = new List<(Worksheet Sheet, List<string> Lines)>();
            foreach (var sheet in sheets.Where(s => s != null))
            {
                var lines = sheet.Rows.Select(r => string.Join("\t", r)).ToList();
                for (int p = 0; p == 0 || p * 60 < lines.Count; p++)
                    pages.Add((sheet, lines.Skip(p * 60).Take(60).ToList()));
            }
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            foreach (var (sheet, lines) in pages)
            {
                var setup = sheet.WorksheetPageSetup;
                bool landscape = setup.PageOrientation == PageOrientation.Landscape;
                // The page is always A4 (595 by 842 points, swapped for landscape), and only the
                // left and top margins are used; Telerik's export applies PaperType, FitToPages
                // and all four margins.
                int width = landscape ? 842 : 595, height = landscape ? 595 : 842;
                var text = "BT /F1 9 Tf 12 TL " + (int)setup.Margins.Left + " " + (height - (int)setup.Margins.Top - 9) + " Td"
                    + string.Concat(lines.Select(l => " (" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ") + ") '")) + " ET";
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objs.Count + 2) + " 0 R >>");
                objs.Add("<< /Length " + Latin1.GetByteCount(text) + " >>\nstream\n" + text + "\nendstream");
            }
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++) { offsets.Add(sb.Length); sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = sb.Length;
            sb.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objs.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            var bytes = Latin1.GetBytes(sb.ToString());
            output.Write(bytes, 0, bytes.Length);
        }
    }
}

// Stand-in for Telerik Document Processing: a workbook of worksheets holding their rows of cell
// texts and the page setup the PDF export applies.
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        public IList<Worksheet> Worksheets { get; } = new List<Worksheet>();
        /// <summary>
        /// Always the first worksheet, or null if there is none; in Telerik's workbook the active
        /// worksheet can be set.
        /// </summary>
        public Worksheet ActiveWorksheet => Worksheets.Count > 0 ? Worksheets[0] : null;
    }

    public class Worksheet
    {
        public string Name { get; set; }
        public IList<IList<string>> Rows { get; } = new List<IList<string>>();
        public WorksheetPageSetup WorksheetPageSetup { get; } = new WorksheetPageSetup();
    }

    public class WorksheetPageSetup
    {
        public PageOrientation PageOrientation { get; set; }
        public PageMargins Margins { get; set; } = new PageMargins(36, 36, 36, 36);
        public PaperTypes PaperType { get; set; }
        public bool FitToPages { get; set; }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.Printing
{
    public class PageMargins
    {
        public PageMargins(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public enum ExportWhat
    {
        ActiveSheet,
        EntireWorkbook,
        Selection
    }
}

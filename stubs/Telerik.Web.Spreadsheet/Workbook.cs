// Stand-in for Telerik.Web.Spreadsheet: the workbook the Kendo UI spreadsheet posts as JSON (sheets,
// rows, cells with value and formula); saved as .xlsx through EPPlus or turned into the document
// model the PDF export writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using OfficeOpenXml;

namespace Telerik.Web.Spreadsheet
{
    public class Workbook
    {
        [JsonProperty("sheets")]
        public List<Worksheet> Sheets { get; set; } = new List<Worksheet>();

        public static Workbook FromJson(string json) => JsonConvert.DeserializeObject<Workbook>(json ?? "{}") ?? new Workbook();

        public void Save(Stream stream, string extension)
        {
            if (!string.Equals(extension, ".xlsx", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException(extension);
            using (var package = new ExcelPackage())
            {
                foreach (var sheet in Sheets)
                {
                    // Only cell values, formulas, row heights and hidden flags are read from the
                    // JSON and written; cell styles, number formats, column widths and merged
                    // cells, which Telerik's own workbook carries into the file, are dropped here.
                    var ws = package.Workbook.Worksheets.Add(string.IsNullOrEmpty(sheet.Name) ? "Sheet" + (package.Workbook.Worksheets.Count + 1) : sheet.Name);
                    foreach (var (row, r) in sheet.Positioned())
                    {
                        if (row.Height.HasValue) ws.Row(r + 1).Height = row.Height.Value;
                        if (row.Hidden == true) ws.Row(r + 1).Hidden = true;
                        foreach (var (cell, c) in row.Positioned())
                        {
                            if (!string.IsNullOrEmpty(cell.Formula)) ws.Cells[r + 1, c + 1].Formula = cell.Formula.TrimStart('=');
                            else ws.Cells[r + 1, c + 1].Value = cell.Value;
                        }
                    }
                }
                package.SaveAs(stream);
            }
        }

        public Telerik.Windows.Documents.Spreadsheet.Model.Workbook ToDocument()
        {
            var document = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            foreach (var sheet in Sheets)
            {
                var ws = new Telerik.Windows.Documents.Spreadsheet.Model.Worksheet { Name = sheet.Name };
                foreach (var (row, r) in sheet.Positioned().Where(x => x.Item1.Hidden != true))
                {
                    var texts = new List<string>();
                    foreach (var (cell, c) in row.Positioned())
                    {
                        while (texts.Count < c) texts.Add("");
                        texts.Add(Convert.ToString(cell.Value));
                    }
                    ws.Rows.Add(texts);
                }
                document.Worksheets.Add(ws);
            }
            return document;
        }
    }

    public class Worksheet
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("rows")] public List<Row> Rows { get; set; } = new List<Row>();

        // A row or cell without an index follows the one before it.
        internal IEnumerable<(Row, int)> Positioned()
        {
            int next = 0;
            foreach (var row in Rows) { next = row.Index ?? next; yield return (row, next++); }
        }
    }

    public class Row
    {
        [JsonProperty("index")] public int? Index { get; set; }
        [JsonProperty("height")] public double? Height { get; set; }
        [JsonProperty("hidden")] public bool? Hidden { get; set; }
        [JsonProperty("cells")] public List<Cell> Cells { get; set; } = new List<Cell>();

        internal IEnumerable<(Cell, int)> Positioned()
        {
            int next = 0;
            foreach (var cell in Cells) { next = cell.Index ?? next; yield return (cell, next++); }
        }
    }

    public class Cell
    {
        [JsonProperty("index")] public int? Index { get; set; }
        [JsonProperty("value")] public object Value { get; set; }
        [JsonProperty("formula")] public string Formula { get; set; }
    }
}

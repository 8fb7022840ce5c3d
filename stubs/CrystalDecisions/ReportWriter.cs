// Stand-in for the CrystalDecisions export engine: writes a report's bound rows (and parameter values) as CSV, text,
// RTF or a plain one-font PDF, computed from the data given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CrystalDecisions.Shared
{
    internal static class ReportWriter
    {
        public static byte[] Write(ExportFormatType format, string title, IEnumerable<KeyValuePair<string, object>> parameters, object data)
        {
            var table = Rows(data);
            // Excel output is the same CSV bytes in this stub, unlike Crystal Reports, which
            // writes an Excel workbook.
            if (format == ExportFormatType.CharacterSeparatedValues || format == ExportFormatType.Excel)
                return Encoding.UTF8.GetBytes(string.Concat(table.Select(r => string.Join(",", r.Select(Csv)) + "\r\n")));
            var lines = new List<string> { title };
            lines.AddRange(parameters.Select(p => p.Key + ": " + Convert.ToString(p.Value)));
            lines.Add("");
            lines.AddRange(table.Select(r => string.Join("\t", r)));
            switch (format)
            {
                case ExportFormatType.Text: return Encoding.UTF8.GetBytes(string.Join("\r\n", lines));
                case ExportFormatType.RichText:
                case ExportFormatType.WordForWindows: return Encoding.ASCII.GetBytes(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 " + string.Join("\\par\r\n", lines.Select(Rtf)) + "}");
                case ExportFormatType.PortableDocFormat: return Pdf(lines);
                // Other formats, such as HTML or XML, throw in this stub, while Crystal Reports
                // can export them.
                default: throw new NotSupportedException("Export format " + format + " is not supported.");
            }
        }

        // Header row (column or property names) followed by one row per bound record.
        static List<string[]> Rows(object data)
        {
            if (data is DataSet ds) data = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            if (data is DataTable dt)
                return new[] { dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() }
                    .Concat(dt.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(Convert.ToString).ToArray())).ToList();
            var items = (data as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var props = items.Count == 0 ? new System.Reflection.PropertyInfo[0]
                : items[0].GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            return new[] { props.Select(p => p.Name).ToArray() }
                .Concat(items.Select(i => props.Select(p => Convert.ToString(p.GetValue(i))).ToArray())).ToList();
        }

        static string Csv(string s) => s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? s : "\"" + s.Replace("\"", "\"\"") + "\"";

        static string Rtf(string s) => string.Concat(s.Select(c => c == '\\' || c == '{' || c == '}' ? "\\" + c
            : c == '\t' ? "\\tab " : c > 127 ? "\\u" + (short)c + "?" : c.ToString()));

        // A4 pages of 60 lines of at most 96 characters in 9pt Courier (a longer line goes on over the next lines, broken
        // before a blank where it can); text outside Latin-1 shows as '?'.
        static byte[] Pdf(List<string> lines)
        {
            lines = lines.SelectMany(l => Regex.Matches(l.Replace("\t", "    "), ".{1,96}(?=\\s|$)|.{96}").Cast<Match>().Select(m => m.Value).DefaultIfEmpty("")).ToList();
            var pages = Enumerable.Range(0, Math.Max(1, (lines.Count + 59) / 60)).Select(p => lines.Skip(p * 60).Take(60)).ToList();
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>" };
            foreach (var page in pages)
            {
                var text = "BT /F1 9 Tf 12 TL 36 806 Td" + string.Concat(page.Select(l => " (" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '")) + " ET";
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objs.Count + 2) + " 0 R >>");
                objs.Add("<< /Length " + Latin1.GetByteCount(text) + " >>\nstream\n" + text + "\nendstream");
            }
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++) { offsets.Add(sb.Length); sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = sb.Length;
            sb.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objs.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Latin1.GetBytes(sb.ToString());
        }

        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
    }
}

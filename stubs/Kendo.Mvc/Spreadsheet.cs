// Stand-in for Kendo.Mvc: the spreadsheet sheet, row, cell and style builders a grid model fills,
// recorded under the option names of the Kendo UI client spreadsheet.
using System;
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Spreadsheet builders that each pass a setting to the inherited Set under the option name the
    /// client spreadsheet reads. The column, row and cell factories keep every builder they create
    /// in their list, in the order of the Add calls, and each row owns one cell factory, which
    /// Cells hands to the caller's delegate. TextAlign and VerticalAlign store the enum's name with
    /// its first letter lowercased, so Center is stored as "center".
    /// </summary>
    public enum SpreadsheetTextAlign { Left, Center, Right, Justify }
    public enum SpreadsheetVerticalAlign { Top, Center, Bottom, Middle }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class SpreadsheetDefaultCellStyleSettingsBuilder : OptionsBuilder<SpreadsheetDefaultCellStyleSettingsBuilder>
    {
        public SpreadsheetDefaultCellStyleSettingsBuilder Color(string v) => Set("color", v);
        public SpreadsheetDefaultCellStyleSettingsBuilder FontFamily(string v) => Set("fontFamily", v);
        public SpreadsheetDefaultCellStyleSettingsBuilder FontSize(string v) => Set("fontSize", v);
    }

    public class SpreadsheetSheetBuilder : OptionsBuilder<SpreadsheetSheetBuilder>
    {
        public SpreadsheetSheetBuilder FrozenRows(double v) => Set("frozenRows", v);
        public SpreadsheetSheetBuilder FrozenColumns(double v) => Set("frozenColumns", v);
    }

    public class SpreadsheetBorderStyleBuilder : OptionsBuilder<SpreadsheetBorderStyleBuilder>
    {
        public SpreadsheetBorderStyleBuilder Color(string v) => Set("color", v);
        public SpreadsheetBorderStyleBuilder Size(string v) => Set("size", v);
    }

    public class SpreadsheetSheetColumnBuilder : OptionsBuilder<SpreadsheetSheetColumnBuilder>
    {
        public SpreadsheetSheetColumnBuilder Width(double v) => Set("width", v);
    }

    public class SpreadsheetSheetColumnFactory
    {
        public IList<SpreadsheetSheetColumnBuilder> Columns { get; } = new List<SpreadsheetSheetColumnBuilder>();

        public SpreadsheetSheetColumnBuilder Add()
        {
            var column = new SpreadsheetSheetColumnBuilder();
            Columns.Add(column);
            return column;
        }
    }

    public class SpreadsheetSheetRowFactory
    {
        public IList<SpreadsheetSheetRowBuilder> Rows { get; } = new List<SpreadsheetSheetRowBuilder>();

        public SpreadsheetSheetRowBuilder Add()
        {
            var row = new SpreadsheetSheetRowBuilder();
            Rows.Add(row);
            return row;
        }
    }

    public class SpreadsheetSheetRowBuilder : OptionsBuilder<SpreadsheetSheetRowBuilder>
    {
        public SpreadsheetSheetRowCellFactory CellFactory { get; } = new SpreadsheetSheetRowCellFactory();

        public SpreadsheetSheetRowBuilder Height(double v) => Set("height", v);
        public SpreadsheetSheetRowBuilder Index(double v) => Set("index", v);

        public SpreadsheetSheetRowBuilder Cells(Action<SpreadsheetSheetRowCellFactory> configure)
        {
            configure?.Invoke(CellFactory);
            return this;
        }
    }

    public class SpreadsheetSheetRowCellFactory
    {
        public IList<SpreadsheetSheetRowCellBuilder> Cells { get; } = new List<SpreadsheetSheetRowCellBuilder>();

        public SpreadsheetSheetRowCellBuilder Add()
        {
            var cell = new SpreadsheetSheetRowCellBuilder();
            Cells.Add(cell);
            return cell;
        }
    }

    public class SpreadsheetSheetRowCellBuilder : OptionsBuilder<SpreadsheetSheetRowCellBuilder>
    {
        private static string Name(Enum v) => char.ToLowerInvariant(v.ToString()[0]) + v.ToString().Substring(1);

        public SpreadsheetSheetRowCellBuilder Value(object v) => Set("value", v);
        public SpreadsheetSheetRowCellBuilder Formula(string v) => Set("formula", v);
        public SpreadsheetSheetRowCellBuilder Comment(string v) => Set("comment", v);
        public SpreadsheetSheetRowCellBuilder Format(string v) => Set("format", v);
        public SpreadsheetSheetRowCellBuilder Enable(bool v) => Set("enable", v);
        public SpreadsheetSheetRowCellBuilder Wrap(bool v) => Set("wrap", v);
        public SpreadsheetSheetRowCellBuilder Bold(bool v) => Set("bold", v);
        public SpreadsheetSheetRowCellBuilder Italic(bool v) => Set("italic", v);
        public SpreadsheetSheetRowCellBuilder Underline(bool v) => Set("underline", v);
        public SpreadsheetSheetRowCellBuilder Color(string v) => Set("color", v);
        public SpreadsheetSheetRowCellBuilder Background(string v) => Set("background", v);
        public SpreadsheetSheetRowCellBuilder FontFamily(string v) => Set("fontFamily", v);
        public SpreadsheetSheetRowCellBuilder FontSize(double v) => Set("fontSize", v);
        public SpreadsheetSheetRowCellBuilder Index(double v) => Set("index", v);
        public SpreadsheetSheetRowCellBuilder TextAlign(SpreadsheetTextAlign v) => Set("textAlign", Name(v));
        public SpreadsheetSheetRowCellBuilder VerticalAlign(SpreadsheetVerticalAlign v) => Set("verticalAlign", Name(v));
        public SpreadsheetSheetRowCellBuilder BorderTop(Action<SpreadsheetBorderStyleBuilder> configure) => Nested("borderTop", configure);
        public SpreadsheetSheetRowCellBuilder BorderBottom(Action<SpreadsheetBorderStyleBuilder> configure) => Nested("borderBottom", configure);
        public SpreadsheetSheetRowCellBuilder BorderLeft(Action<SpreadsheetBorderStyleBuilder> configure) => Nested("borderLeft", configure);
        public SpreadsheetSheetRowCellBuilder BorderRight(Action<SpreadsheetBorderStyleBuilder> configure) => Nested("borderRight", configure);
    }
}

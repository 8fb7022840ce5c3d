using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Newtonsoft.Json;

namespace RALRENEX.Web.Models.Schedule
{
    /// <summary>An action offered over a schedule: its caption, the url it posts to and the client handler that runs it.</summary>
    public class PaymentScheduleAction
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Handler { get; set; }
    }

    /// <summary>
    /// A schedule drawn as a Kendo spreadsheet: a caption row, one row per item of Data (a column's Formula reads the other
    /// columns by [[Name]], their 1-based position), the totals row and GetLastEmptyRows() free rows. Init() fills the
    /// columns and the actions (edit or view only) once Data and Editable are set.
    /// </summary>
    public abstract class BasePaymentScheduleModel<TItem> : IBasePaymentScheduleModel
        where TItem : BaseScheduleItem
    {
        public IList<TItem> Data { get; } = new List<TItem>();
        public IReadOnlyList<PaymentScheduleColumn> Columns { get; private set; } = new PaymentScheduleColumn[0];
        public IReadOnlyList<PaymentScheduleAction> Actions { get; private set; } = new PaymentScheduleAction[0];
        public bool? Editable { get; set; }

        public void Init()
        {
            Columns = FillColumns();
            Actions = Editable == false ? FillActionsForViewOnly() : FillActionsForEdit();
        }

        protected byte GetCcyDecimalsNumber() => Data.Count == 0 ? (byte)2 : Data[0].CcyDecimals;

        protected virtual IReadOnlyList<PaymentScheduleColumn> FillColumns() =>
            new[] { new PaymentScheduleColumn { Name = nameof(BaseScheduleItem.Id), ColType = typeof(string), Caption = "Id", IsHidden = true } };

        protected virtual IReadOnlyList<PaymentScheduleAction> FillActionsForEdit() => new PaymentScheduleAction[0];
        protected virtual IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly() => new PaymentScheduleAction[0];

        protected abstract string GetOnChangeHandler();
        protected abstract string GetOnDeleteRowHandler();
        protected virtual string GetOnRecalculateHandler() => null;
        protected virtual string GetOnInsertRowHandler() => null;

        public virtual string GetValidateUrl() => null;
        public virtual string GetRecalculateAllUrl() => null;
        public virtual string GetScheduleExortModalUrl() => null;
        public virtual string GetStyle() => "height:400px;";
        public virtual int GetLastEmptyRows() => 0;

        public string OnChange() => GetOnChangeHandler();
        public string OnDeleteRow() => GetOnDeleteRowHandler();
        public string OnInsertRow() => GetOnInsertRowHandler();
        public string OnRecalculate() => GetOnRecalculateHandler();

        public double GetRowHeight() => 20;
        public string GetChangedColor() => "#fff2cc";
        public string GetVerticalAlign() => "top";
        public string[] GetMergedCells() => new string[0];
        public string GetHiddenRows() => "";
        public string GetHiddenColumns() => string.Join(",", Columns.Select((c, i) => c.IsHidden ? i : -1).Where(i => i >= 0));
        public int GetDataEndColumn() => Columns.Count - 1;
        public int GetDataEndRow() => Data.Count;
        public bool IsEmpty() => Data.Count == 0;

        /// <summary>The schedule's rows as posted back with the card (a hidden input named after the field's prefix).</summary>
        public string GetDataInputsTemplate(string htmlFieldPrefix) =>
            $"<input type=\"hidden\" name=\"{HttpUtility.HtmlAttributeEncode(htmlFieldPrefix)}\" value=\"{HttpUtility.HtmlAttributeEncode(JsonConvert.SerializeObject(Data))}\" />";

        public void ConfigureDefaultCellStyle(SpreadsheetDefaultCellStyleSettingsBuilder styleBuilder) =>
            styleBuilder.FontFamily("Arial").FontSize("12");

        public void BindColumnsDynamic(SpreadsheetSheetColumnFactory colFactory)
        {
            foreach (var col in Columns)
                colFactory.Add().Width(col.IsHidden ? 0 : 110);
        }

        public void BindRowsDynamic(SpreadsheetSheetRowFactory rowFactory)
        {
            rowFactory.Add().Height(GetRowHeight()).Cells(cells =>
            {
                foreach (var col in Columns)
                    cells.Add().Value(col.Caption).Bold(true).Enable(false).BorderBottom(ConfigBStyle).BorderRight(ConfigBStyle);
            });
            var row = 1;
            foreach (var item in Data)
            {
                var current = row++;
                rowFactory.Add().Height(GetRowHeight()).Cells(cells =>
                {
                    foreach (var col in Columns)
                    {
                        var cell = cells.Add().Enable(Editable != false && item.IsEditable && !col.ReadOnly).BorderRight(ConfigBStyle);
                        if (!string.IsNullOrEmpty(col.Format)) cell.Format(col.Format);
                        if (!string.IsNullOrEmpty(col.Formula)) cell.Formula(ResolveFormula(col.Formula));
                        else cell.Value(typeof(TItem).GetProperty(col.Name)?.GetValue(item));
                    }
                });
            }
            row = AddTotalsRow(rowFactory, row, 1, row - 1);
            for (var i = 0; i < GetLastEmptyRows(); i++)
                rowFactory.Add().Height(GetRowHeight()).Cells(cells => { foreach (var col in Columns) cells.Add().Enable(Editable != false && !col.ReadOnly); });
        }

        /// <summary>Adds the totals row (the sum of rows startRow..endRow in each IncludeInTotal column) at curRowIndex; returns the next row's index.</summary>
        protected virtual int AddTotalsRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex, int startRow, int endRow)
        {
            if (rowFactory == null) throw new ArgumentNullException(nameof(rowFactory));
            rowFactory.Add().Height(GetRowHeight()).Cells(cells =>
            {
                for (var j = 0; j < Columns.Count; j++)
                {
                    var cell = cells.Add().Bold(true).Enable(false).BorderTop(ConfigBStyle).BorderRight(ConfigBStyle);
                    if (Columns[j].IncludeInTotal)
                        cell.Formula(endRow < startRow ? "0" : $"SUM({GetCoords(j, startRow)}:{GetCoords(j, endRow)})");
                }
            });
            return curRowIndex + 1;
        }

        protected static void ConfigBStyle(SpreadsheetBorderStyleBuilder border) => border.Color("#ccc").Size("1");

        /// <summary>A cell's A1 address from its 0-based column and row.</summary>
        protected static string GetCoords(int col, int row)
        {
            var name = "";
            for (var c = col + 1; c > 0; c = (c - 1) / 26)
                name = (char)('A' + (c - 1) % 26) + name;
            return name + (row + 1).ToString(CultureInfo.InvariantCulture);
        }

        private string ResolveFormula(string formula)
        {
            for (var j = 0; j < Columns.Count; j++)
                formula = formula.Replace("[[" + Columns[j].Name + "]]", (j + 1).ToString(CultureInfo.InvariantCulture));
            return formula;
        }
    }

    /// <summary>The schedule of a transaction: rows of payment schedule items, with the deal's interest mode and end date.</summary>
    public abstract class BaseScheduleModel<TItem> : BasePaymentScheduleModel<TItem>
        where TItem : BasePaymentScheduleItem
    {
        protected bool PrepaidInterests { get; set; }
        protected DateTime EndDate { get; set; }
    }
}

/*
 * Describes what a payment schedule model must supply to be shown as a Kendo spreadsheet. This
 * covers row height, default cell style, dynamically bound columns and rows, merged and hidden
 * ranges, and the data end bounds. It also covers strings for the change, insert, delete and
 * recalculate events, and URLs for export, validation and full recalculation.
 */
using Kendo.Mvc.UI.Fluent;
using MiroLin.Web.ViewModels;
using System.Web;

namespace RALRENEX.Web.Models.Schedule
{
    public interface IBasePaymentScheduleModel
    {
        double GetRowHeight();
        string GetChangedColor();
        void ConfigureDefaultCellStyle(SpreadsheetDefaultCellStyleSettingsBuilder styleBuilder);
        void BindColumnsDynamic(SpreadsheetSheetColumnFactory colFactory);
        void BindRowsDynamic(SpreadsheetSheetRowFactory rowFactory);

        string GetVerticalAlign();
        string[] GetMergedCells();
        string GetHiddenRows();
        string GetHiddenColumns();
        int GetDataEndColumn();
        int GetDataEndRow();
        int GetLastEmptyRows();

        string OnChange();
        string OnDeleteRow();

        string OnInsertRow();
        string OnRecalculate();

        string GetScheduleExortModalUrl();
        string GetDataInputsTemplate(string htmlFieldPrefix);

        /// <summary>
        /// Editable is nullable, so an unset state stays distinct from true and false.
        /// </summary>
        bool? Editable { get; set; }
        string GetValidateUrl();
        string GetRecalculateAllUrl();
        bool IsEmpty();
        string GetStyle();
    }
}

using System.Linq;
using BRADEREX.Cash.BL.Reporting;
using Kendo.Mvc.UI.Fluent;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    /// <summary>
    /// Columns of the bank account analysis grid: the chosen layout's visible columns in their order,
    /// and every statement field in the detail grid.
    /// </summary>
    public class BankAccountAnalysisGridModel
    {
        private readonly BankAccountAnalysisStructure _structure;

        public BankAccountAnalysisGridModel(BankAccountAnalysisStructure structure)
        {
            _structure = structure;
        }

        public void BindColumns(GridColumnFactory<BankAccountAnalysisDTO> columns)
        {
            foreach (var col in _structure.Columns.Where(c => !c.IsHiden).OrderBy(c => c.Order))
            {
                var column = columns.Bound(col.PredefinedColCode);
                if (!string.IsNullOrEmpty(col.DisplayName))
                    column.Title(col.DisplayName);
            }
        }

        public void BindDetailColumns(GridColumnFactory<StatementDTO> columns)
        {
            foreach (var property in typeof(StatementDTO).GetProperties())
                columns.Bound(property.PropertyType, property.Name);
        }
    }
}

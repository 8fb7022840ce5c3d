/*
 * Sets the export and import fields for financial lines with a schedule, loosening the variable
 * rate fields.
 */
using System.Linq.Expressions;
using MiroLin.Tech.BL.ExportImport;
using RALRENEX.BL.Data.FinLines.Schedule;


namespace RALRENEX.BL.Setup
{
    public abstract class FinLineExportImportFields<TEnt, TSchedule> : ExportImportFieldsConfig<TEnt>
        where TEnt : BaseFinancialLine<TEnt, TSchedule>
        where TSchedule : FinLineSchedule<TEnt>
    {
        protected FinLineExportImportFields()
        {
            // An imported line may leave out the variable rate and its code.
            NotRequired(e => e.Rates.VarRate);
            NotRequired(e => e.Rates.VarRate.Code);
        }
    }
}

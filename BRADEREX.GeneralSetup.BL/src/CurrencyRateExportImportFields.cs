/*
 * Marks both currencies of a currency rate, and their Ids, as required fields for export and
 * import.
 */
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateExportImportFields : ExportImportFieldsConfig<CurrencyRate>
    {
        public CurrencyRateExportImportFields()
        {
            Required(e => e.CurrTo);
            Required(e => e.CurrTo.Id);

            Required(e => e.CurrFrom);
            Required(e => e.CurrFrom.Id);
        }
    }
}

/*
 * Turns off both JSON export and JSON import for currency rates in its Init override.
 */
using MiroLin.Tech.BL.ExportImport.JSON;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateJSONExportImportConfiguration : JSONExportImportConfiguration<CurrencyRate>
    {
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.No);
            SetImportAvailability(JSONExportImportAvailability.No);
        }
    }
}

/*
 * Marks CounterPartyAccount as available for both JSON export and JSON import when the
 * configuration is initialised.
 */
using MiroLin.Tech.BL.ExportImport.JSON;

namespace BRADEREX.GeneralSetup.BL
{
    public class CounterPartyAccountJSONExportImportConfiguration : JSONExportImportConfiguration<CounterPartyAccount>
    {
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

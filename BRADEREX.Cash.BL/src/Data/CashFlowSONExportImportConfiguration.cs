/*
 * Lets cash flows be moved as JSON: Init marks export and import as available and sets nothing
 * else.
 */
using MiroLin.Tech.BL.ExportImport.JSON;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowSONExportImportConfiguration : JSONExportImportConfiguration<CashFlow>
    {
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);

            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

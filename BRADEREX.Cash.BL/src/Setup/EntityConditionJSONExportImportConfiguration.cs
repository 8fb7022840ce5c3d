/*
 * Enables both JSON export and JSON import for CashGridStructure.
 */
using MiroLin.Tech.BL.ExportImport.JSON;

namespace BRADEREX.Cash.BL.Setup
{
    public class EntityConditionJSONExportImportConfiguration : JSONExportImportConfiguration<CashGridStructure>
    {
        #region Overrides of ExportImportConfiguration

        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }

        #endregion
    }
}

/*
 * Turns on both JSON export and JSON import for UserValidator entities by marking each as
 * available when the configuration is initialised.
 */
using MiroLin.Tech.BL.ExportImport.JSON;

namespace MiroLin.Tech.BL.Validation
{
    public class CashFlowSONExportImportConfiguration : JSONExportImportConfiguration<UserValidator>
    {
        /// <inheritdoc />
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

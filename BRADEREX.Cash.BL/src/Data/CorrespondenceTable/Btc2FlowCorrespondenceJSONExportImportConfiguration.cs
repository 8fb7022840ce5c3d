/*
 * Makes the correspondence table between bank statement types and flow codes exportable and
 * importable as JSON by setting both availabilities to Available when Init runs.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.ExportImport.JSON;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public class Btc2FlowCorrespondenceJSONExportImportConfiguration
        : JSONExportImportConfiguration<Btc2FlowCorrespondence>
    {
        public override void Init()
        {
            // Export and import are both limited to admins.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

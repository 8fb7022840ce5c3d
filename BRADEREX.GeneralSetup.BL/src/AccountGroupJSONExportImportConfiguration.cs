/*
 * Init marks AccountGroup as available for both JSON export and JSON import.
 * AccountGroupJSONImportExportProcessor does the actual reducing and resolving of group members.
 */
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL.Intercompany;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountGroupJSONExportImportConfiguration : JSONExportImportConfiguration<AccountGroup>
    {
        public override void Init()
        {
            this.SetExportAvailability(JSONExportImportAvailability.Available);
            this.SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

#region using

using MiroLin.Tools;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.BL;


#endregion

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// JSON Import-Export configuration
    /// </summary>
    ///<remarks>
    /// Include this configuration in 
    /// BRADEREX.GeneralSetup.Configuration.JSONExportImportConfigurations.csproj's ApplicationConfigurationSection.cs
    /// ExportConfigurationSection initialization.
    /// In that case JSON file export-import will be available in UI.
    /// </remarks>
	public class AccountJSONExportImportConfiguration : JSONExportImportConfiguration<Account>
    {
        public override void Init()
        {
            // Both directions are turned on; this class only sets availability.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

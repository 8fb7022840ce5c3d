/*
 * Makes cash reconciliation rules available for both JSON export and JSON import when the
 * configuration is initialized.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.ExportImport.JSON;

	public class CashRcnRuleJSONExportImportConfiguration : JSONExportImportConfiguration<CashRcnRule>
	{
		public override void Init()
		{
			this.SetExportAvailability(JSONExportImportAvailability.Available);
			this.SetImportAvailability(JSONExportImportAvailability.Available);
		}
	}
}

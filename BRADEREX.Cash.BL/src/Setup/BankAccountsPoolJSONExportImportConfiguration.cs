/*
 * Makes bank accounts pools available for both JSON export and JSON import when the configuration
 * is initialized.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using MiroLin.Tech.BL.ExportImport.JSON;

	public class BankAccountsPoolJSONExportImportConfiguration : JSONExportImportConfiguration<BankAccountsPool>
	{
		public override void Init()
		{
			SetExportAvailability(JSONExportImportAvailability.Available);
			SetImportAvailability(JSONExportImportAvailability.Available);
		}
	}
}

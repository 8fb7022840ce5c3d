/*
 * Hook that runs after an import from JSON, given its context.
 */
namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using MiroLin.Tech.BL.ExportImport.Excel;

	public interface IAfterImport
	{
		void AfterImportFromJson(ImportContext importContext);
	}
}

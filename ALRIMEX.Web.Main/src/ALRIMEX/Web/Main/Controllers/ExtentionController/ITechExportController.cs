/*
 * Exports the entities with the given ids to Excel using the given settings.
 */
namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	using System.Web.Mvc;

	using MiroLin.Tech.BL.ExportImport.Excel;

	public interface ITechExportController<TId> where TId : System.IEquatable<TId>
	{
		ActionResult ExportEntitiesToExcelByIds(TId[] ids, ExcelSettings excelSettings);
	}
}

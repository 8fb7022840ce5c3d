/*
 * Extends the base user export contract with a call that returns the Excel file for the given
 * entity ids and settings.
 */
namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	using System.Web.Mvc;

	using MiroLin.Tech.BL.ExportImport.Excel;
	using MiroLin.Web.Controllers.BaseController;

	public interface IUserExportController<TId> : IUserExportControllerBase<TId> where TId : System.IEquatable<TId>
	{
		FileContentResult GetExcel(TId[] entitiesIds, ExcelSettings excelSettings);
	}
}

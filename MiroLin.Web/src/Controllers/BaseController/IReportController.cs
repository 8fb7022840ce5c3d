using System.Web.Mvc;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Web.Controllers.BaseController
{
    /// <summary>
    /// Manages saved report filters by id.
    /// </summary>
    public interface IReportController
    {
		/// <summary>
		/// Updates the filters list
		/// </summary>
		/// <param name="filterId"></param>
		/// <returns></returns>
		ActionResult UpdateFiltersList( long filterId );

		/// <summary>
		/// Reloads the filter
		/// </summary>
		/// <param name="filterId"></param>
		/// <returns></returns>
		ActionResult ReloadFilter( long? filterId );

		/// <summary>
		/// Deletes the filter
		/// </summary>
		/// <param name="filterId"></param>
		/// <returns></returns> 
		ActionResult DeleteFilter( long filterId );
    }

	/// <summary>
	/// Adds the operations that take the typed filter entity.
	/// </summary>
	public interface IReportController<TFilterEntity> : IReportController
		where TFilterEntity : BaseEntityFilterParameters
	{
		ActionResult GetReport( TFilterEntity filter );
		ActionResult SaveFilter( TFilterEntity filter );
		ActionResult UpdateFilter( TFilterEntity filter );
		ActionResult ValidateFilter( TFilterEntity filter );
	}
}

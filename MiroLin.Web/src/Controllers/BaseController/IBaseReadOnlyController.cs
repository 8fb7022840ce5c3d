using System;
using System.Web.Mvc;
using MiroLin.Web.Controllers.Tools;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// Read-only screens plus saving the grid, chart, report or card to dashboards and favourites.
	/// </summary>
	public interface IBaseReadOnlyController<in TId> where TId : IEquatable<TId>
	{
		/// <summary>
		/// Деталезация сущности
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult Details(TId id);

		/// <summary>
		/// Деталезация записи
		/// </summary>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <param name="prefix">
		/// The prefix.
		/// </param>
		/// <param name="revisionNumber">
		/// The revision number.
		/// </param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult EmbeddedDetails(TId id, string prefix, int? revisionNumber);

		/// <summary>
		/// Сохраняет текущий грид в качестве инфопотрета
		/// </summary>
		/// <param name="dashboardId"></param>
		/// <param name="filterId"></param>
		/// <param name="viewId"></param>
		/// <param name="filterName"></param>
		/// <param name="viewName"></param>
		/// <param name="columnNum"></param>
		/// <returns>
		/// The <see cref="ActionResult"/>.
		/// </returns>
		ActionResult SaveGridAsPortlet( long dashboardId = 0, long filterId = 0, long viewId = 0, string filterName = ControllerConstants.DEFAULT_FILTER_NAME, string viewName = ControllerConstants.DEFAULT_VIEW_SETTING_NAME, int columnNum = 1 );

		/// <summary>
		/// The zero ids follow the same rule as for SaveGridAsPortlet.
		/// </summary>
		ActionResult SaveChartAsWidget(long dashboardId = 0, long filterId = 0, long viewId = 0);

		/// <summary>
		/// Сохраняет текущий грид в качестве ссылки
		/// </summary>
		/// <param name="portletId"></param>
		/// <param name="dashboardId"></param>
		/// <param name="filterId"></param>
		/// <param name="viewId"></param>
		/// <param name="filterName"></param>
		/// <param name="viewName"></param>
		/// <param name="columnNum"></param>
		/// <returns></returns>
		ActionResult SaveGridLinkToFavorites(long portletId = 0, long dashboardId = 0, long filterId = 0, long viewId = 0, string filterName = ControllerConstants.DEFAULT_FILTER_NAME, string viewName = ControllerConstants.DEFAULT_VIEW_SETTING_NAME, int columnNum = 1);

		/// <summary>
		/// Сохраняет указанный отчет в качестве ссылки
		/// </summary>
		/// <param name="reportUrl"></param>
		/// <param name="portletId"></param>
		/// <param name="dashboardId"></param>
		/// <param name="columnNum"></param>
		/// <returns></returns>
		ActionResult SaveReportLinkToFavorites(string reportUrl, long portletId = 0, long dashboardId = 0, int columnNum = 1);

		/// <summary>
		/// Сохраняет текущую карточку в качестве ссылки
		/// </summary>
		/// <param name="portletId"></param>
		/// <param name="dashboardId"></param>
		/// <param name="entityId"></param>
		/// <param name="columnNum"></param>
		/// <returns></returns>
		ActionResult SaveCardLinkToFavorites(long portletId = 0, long dashboardId = 0, TId entityId = default(TId), int columnNum = 1);
	}
}

namespace ALRIMEX.Web.Main.Models.DashboardModels
{
	using System.Linq;

	using MiroLin.Tech.BL.Dashboards;

	/// <summary>
	/// Dashboard access for the current user. ClearCache drops the cached data.
	/// </summary>
	public interface IDashboardHelper
	{
		/// <summary>
		/// Returns dashboards already ordered. moduleName is optional and defaults to null.
		/// </summary>
		IOrderedEnumerable<Dashboard> GetDashboardsForCurrentUser(string moduleName = null);

		Dashboard GetDashboardById(long id);

		/// <summary>
		/// Создает вью модель конкретного дашборда
		/// </summary>
		/// <param name="dashboard">дашборд</param>
		/// <param name="withId">с id модулем/дашбордом</param>
		/// <param name="loadPortlets">Грузить ли портлеты</param>
		/// <returns>вью модель дашборда</returns>
		DashboardModel CreateDashboardModel(Dashboard dashboard, bool withId, bool loadPortlets);

		/// <summary>
		/// Checks whether the current user may modify the given dashboard.
		/// </summary>
		void CheckDashboardModificationRights(Dashboard dashboard);

		void ClearCache();
	}
}

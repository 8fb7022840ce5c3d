namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Web.Mvc;

	/// <summary>
	/// Loads a widget's view, either a chart or a grid.
	/// </summary>
	public interface ILoadWidgetController
	{
		/// <summary>
		/// Загрузка представления вида виджета: графика или грида
		/// </summary>
		/// <param name="filterId">идентификатор фильтра</param>
		/// <param name="viewId">идентификатор вида</param>
		/// <param name="portletId">идентификатор портлета с настройками виджета</param>
		/// <returns>необходимое представление</returns>
		ActionResult LoadWidget(string filterId, string viewId, string portletId);
	}
}

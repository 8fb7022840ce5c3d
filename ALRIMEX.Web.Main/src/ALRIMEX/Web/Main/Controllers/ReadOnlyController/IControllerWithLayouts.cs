namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Collections.Generic;

	using ALRIMEX.Web.Main.Models.TaskModel;

	/// <summary>
	/// Supplies layouts for the search and add window.
	/// </summary>
	public interface IControllerWithLayouts
	{
		/// <summary>
		/// Список представлений для окна поиска/добавления записей
		/// </summary>
		/// <param name="layoutId">id представления для выделения</param>
		/// <param name="defaultViewName">Дефолтное имя представления на случай если basicView === null</param>
		/// <returns>Список Id представлений</returns>
		IList<TaskConfigurationItem> GetLayoutList(long layoutId, string defaultViewName = null);
	}
}

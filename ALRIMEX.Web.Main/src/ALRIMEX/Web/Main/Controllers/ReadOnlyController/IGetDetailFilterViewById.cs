namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using MiroLin.Tech.BL.EntityProjectionSettings;

	/// <summary>
	/// Loads detail view and filter parameters by string id.
	/// </summary>
	public interface IGetDetailFilterViewById
	{
		/// <summary>
		/// Загрузка параметров Детального Вида по ID
		/// </summary>
		/// <param name="viewId">ID Представления</param>
		/// <returns>Параметры вида</returns>
		EntityViewParameters GetDetailViewParamsById(string viewId);

		/// <summary>
		/// Загрузка параметров Детального Фильтра по ID
		/// </summary>
		/// <param name="filterId">Id Фильтра</param>
		/// <param name="viewParams">Параметры вида</param>
		/// <returns>Параметры фильтра</returns>
		EntityFilterParameters GetDetailFilterParamsById(string filterId, EntityViewParameters viewParams);
	}
}

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Collections.Generic;

	using MiroLin.Tech.BL.EntityProjectionSettings;

	/// <summary>
	/// Интерфейсс используется для декоратора контекстно-зависимой фильтрации
	/// Необходимо добавлять фильтры в контроллеры всех видов с турнатыми сущностями
	/// </summary>
	public interface IContextDependentController
	{
		/// <summary>
		/// Устанавливает фильтры для сущностей в сессию
		/// </summary>
		/// <param name="filters">
		/// Фильтры для контекстно-зависимой фильтрации
		/// </param>
		void SetContextDependentFilters(IReadOnlyCollection<EntityFilterParameter> filters);
	}
}

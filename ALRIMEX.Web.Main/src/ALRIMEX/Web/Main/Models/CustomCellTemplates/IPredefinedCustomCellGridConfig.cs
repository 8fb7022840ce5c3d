namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	using System.Collections.Generic;

	using MiroLin.BL;


	/// <summary>
	/// A predefined dashboard grid built from custom cells.
	/// </summary>
	public interface IPredefinedCustomCellGridConfig
	{
		/// <summary>
		/// Суффикс-ключ сессии для конкретного пред-Вида, для ModelId, фильтра и Доп настроек грида
		/// </summary>
		string EntityPathSuffix { get; }

		/// <summary>
		/// Имя пред-определенной конфиги
		/// </summary>
		string PortletName { get; }

		/// <summary>
		/// Получить список кастомных ячеек
		/// </summary>
		/// <returns>список кастомных ячеек</returns>
		IReadOnlyCollection<CustomCell> GetColumns();
	}

	/// <summary>
	/// Typed form. TModel must be a reference type.
	/// </summary>
	public interface IPredefinedCustomCellGridConfig<TModel, TDto> : IPredefinedCustomCellGridConfig
		where TModel : class
	{
		/// <summary>
		/// The typed columns returned here are kept alongside the untyped ones from GetColumns.
		/// </summary>
		IReadOnlyCollection<CustomCell<TModel, TDto>> GetColumnsTyped();
	}
}

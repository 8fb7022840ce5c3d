using MiroLin.Web.Models;

namespace MiroLin.Web.ViewModelConfiguration
{
	/// <summary>
	/// Интерфейс конфигуратора моделей с кнопками
	/// </summary>
	public interface IViewModelConfiguratorWithActions
	{
		/// <summary>
		/// Добавление кнопок к модели
		/// </summary>
		/// <param name="model">Конфигурируемая модель</param>
		void AddActions(UserCardActionsModel model);

		/// <summary>
		/// Добавляет кнопки к модели
		/// </summary>
		/// <returns></returns>
		UserCardActionsModel GetActionsModel() ;
	}
}

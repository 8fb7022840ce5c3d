namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System;
	using System.Collections.Generic;

	using MiroLin.BL;
	using ALRIMEX.Web.Main.Models.FilterGridModel;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
	using ALRIMEX.Web.Main.Models.TaskModel;
	using MiroLin.BL.WindsorTools;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.Security;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
	using System.Web.Mvc;

	using Kendo.Mvc.UI;
	using MiroLin.Tech.BL.ExportImport.PDF;
	using MiroLin.Tech.BL.ExportImport;
	using Telerik.Windows.Documents.Model;

	/// <summary>
	/// Base filter helper contract. It is IDisposable, so whoever obtains a helper must dispose of
	/// it. TFilterParameters must derive from BaseEntityFilterParameters.
	/// </summary>
	public interface IBaseFilterControllerHelper<TEntity, TId, TFilterParameters, TFilterModel> : IDisposable, IBaseModuleGridControllerHelper<TEntity, TId>
		where TEntity : IEntity<TId>
		where TId : System.IEquatable<TId>
		where TFilterParameters : BaseEntityFilterParameters
	{
		/// <summary>
		/// Appended to every saved-settings key. Set it through Init before any configuration is
		/// read or written, or keys from different screens can collide.
		/// </summary>
		string SavedConfigSuffix { get; set; }

		/// <summary>
		/// Lazy, so the session storage is only resolved when first used.
		/// </summary>
		Lazy<IMvcSessionStorage> MvcSessionStorage { get; }

		/// <summary>
		/// Инициализация
		/// </summary>
		/// <param name="savedConfigSuffix">
		/// Уникальный идентификатор, который необходимо добавлять в конец всех ключей с настройками
		/// </param>
		void Init(string savedConfigSuffix);

		/// <summary>
		/// Returns the runtime entity type behind TEntity.
		/// </summary>
		Type GetEntityType();

		#region Проверка входных параметров. Работа с конфигурациями

		/// <summary>
		/// Удаление паков настроек из базы
		/// </summary>
		/// <typeparam name="TParameters">Тип параметров настроек</typeparam>
		/// <param name="modelId">Идентификатор паков настроек</param>
		/// <param name="afterDeleteAct">Действия со входными параметрами в лямбде, выполняемое после удаления настроек (сброс сессии, установка пользователя по умолчанию)</param>
		/// <returns>Признак успешного удаления</returns>
		string DeleteConfiguration<TParameters, TFRContainer>(long modelId, Action afterDeleteAct = null)
			where TParameters : EntityProjectionSettingParameters, new()
			where TFRContainer : FunctionalRightsContainer;

		/// <summary>
		/// configurationId is the string id from the address, not the numeric model id that
		/// DeleteConfiguration takes.
		/// </summary>
		TParameters LoadTaskSettings<TParameters>(string configurationId)
			where TParameters : EntityProjectionSettingParameters, new();

		/// <summary>
		/// layoutId marks which layout in the returned list is selected.
		/// </summary>
		IList<TaskConfigurationItem> GetPredefinedLayouts<T>(ControllerContext controllerContext, long layoutId) where T : BaseGridModel;

		/// <summary>
		/// defaultConfigName labels the default entry in the returned list.
		/// </summary>
		IList<TaskConfigurationItem> GetSavedConfigurations<T>(ControllerContext context, long configId, string defaultConfigName)
			where T : EntityProjectionSettingParameters, new();

		/// <summary>
		/// Note the parameter order: defaultConfigName comes before configId here, unlike
		/// GetSavedConfigurations.
		/// </summary>
		IList<TaskConfigurationItem> GetSavedFiltersForList(ControllerContext context, string defaultConfigName, long configId);

		/// <summary>
		/// Получение словаря значений настроек фильтров для выпадающего списка с выбором представлений
		/// </summary>
		/// <param name="controllerContext">контекст контроллера</param>
		/// <param name="filterId">идентификатор используемого фильтра</param>
		/// <param name="requiredFilters">добавляемые пользовательские фильтры</param>
		/// <param name="indexModel">Json представление поисковых фильтров</param>
		/// <returns>словарь настроек фильтров для выпадающего списка с выбором представлений</returns>
		IList<TaskConfigurationItem> GetFiltersForList(ControllerContext controllerContext, long filterId, IEnumerable<ConfigurationFilterItem> requiredFilters, string indexModel = null);

		/// <summary>
		/// Получение полного выражения из дополнительных/опорных базовых фильтров для поискового фильтра
		/// </summary>
		/// <param name="filters">список базовых фильтров</param>
		/// <returns>Строка с выражением</returns>
		string BuildFilterExpressionString(List<ConfigurationFilterItem> filters);

		/// <summary>
		/// Построение пользовательского фильтра из поискового фильтра
		/// </summary>
		/// <param name="filterValue">значения поисковых фильтров</param>
		/// <param name="filterPropertyPath">свойства поисковых фильтров</param>
		/// <param name="filterOperator">тип поисковых фильтров</param>
		/// <returns>Дополнительный пользовательский фильтр</returns>
		ConfigurationFilterItem GetIndexFilterParameter(string filterValue, string filterPropertyPath, string filterOperator);

		/// <summary>
		/// Построение пользовательского фильтра для передачи Ид-шников в грид
		/// </summary>
		/// <param name="ids">Список Ид-шников</param>
		/// <returns>Дополнительный пользовательский фильтр</returns>
		FilterParameter GetIdsFilterParameter(IEnumerable<TId> ids);

		/// <summary>
		/// Получение списка базовых фильтров с учетом настройки Вида для левого уровня группировки
		/// </summary>
		/// <param name="guiParamsView">Вид</param>
		/// <param name="groupingLevel">Уровень группировки</param>
		/// <param name="groupingKey">Ключ группировки</param>
		IList<ConfigurationFilterItem> GetGroupingKeysFilters(EntityViewParameters guiParamsView, short groupingLevel, string groupingKey);

		#endregion Проверка входных параметров. Работа с конфигурациями

		/// <summary>
		/// Формирование фильтра из строки модели
		/// </summary>
		/// <param name="model">строка модели</param>
		/// <returns>десериализованная модель в типизированном или нетипизированном виде</returns>
		TFilterModel GetFilterFromJsonTyped(string model);

		/// <summary>
		/// The untyped counterpart of GetFilterFromJsonTyped, for callers that do not know
		/// TFilterModel.
		/// </summary>
		object GetFilterFromJson(string model);

		/// <summary>
		/// Обработка скриптов для фильтра перед его использованием
		/// </summary>
		/// <param name="dependantFilters">Фильтр(s)</param>
		/// <param name="preFiltersJSON">Данные внешних фильтров</param>
		/// <returns>Обработанные фильтр(s)</returns>
		ConfigurationFilterItem[] GetPreFilters(ConfigurationFilterItem[] dependantFilters, string preFiltersJSON);

		/// <summary>
		/// Maps the project's own PDF page orientation onto the Telerik enum of the same name. Both
		/// types are fully qualified because their names clash.
		/// </summary>
		Telerik.Windows.Documents.Model.PageOrientation GetTelerikPageOrientationFromCustom(MiroLin.Tech.BL.ExportImport.PDF.PageOrientation orientation);
	}
}

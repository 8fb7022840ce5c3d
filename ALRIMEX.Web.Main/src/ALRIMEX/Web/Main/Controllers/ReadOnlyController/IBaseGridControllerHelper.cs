namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System;
	using System.Collections.Generic;

	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.Security;
	using ALRIMEX.Web.Main.Models;
	using ALRIMEX.Web.Main.Models.FilterGridModel;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;
	using ALRIMEX.Web.Main.Models.TaskModel;

	using System.Web.Mvc;

	/// <summary>
	/// Grid helper fixed to EntityFilterParameters and GridFilterModel as the filter types.
	/// </summary>
	public interface IBaseGridControllerHelper<TEntity, TId> : IBaseFilterControllerHelper<TEntity, TId, EntityFilterParameters, GridFilterModel>
		where TEntity : IEntity<TId>
		where TId : System.IEquatable<TId>
	{
		/// <summary>
		/// Saves a grid configuration. afterSaveAct, if given, receives the saved parameters once
		/// the save is done. TModel must be a read-only model over the same TEntity and TId.
		/// </summary>
		string SaveConfiguration<TParameters, TConfigurationModel, TConfigurationHelper, TFRContainer, TModel>(TConfigurationModel model, TModel indexModel, Action<TParameters> afterSaveAct = null)
			where TConfigurationHelper : BaseConfigurationHelper<TParameters, TConfigurationModel>, new()
			where TParameters : EntityProjectionSettingParameters, new()
			where TConfigurationModel : GridParametersModelBase<TParameters>
			where TFRContainer : FunctionalRightsContainer
			where TModel : BaseReadOnlyModel<TEntity, TId>;

		/// <summary>
		/// Загрузка объекта параметров вида (проекции) грида из базы
		/// </summary>
		/// <param name="configurationId">
		/// Идентификатор в строке адреса (гуид конфигурации/представлени)
		/// </param>
		EntityFilterParameters LoadTaskSettingsFilter(string configurationId);

		/// <summary>
		/// The view counterpart of LoadTaskSettingsFilter, using the same configuration id from the
		/// address.
		/// </summary>
		EntityViewParameters LoadTaskSettingsView(string configurationId);

		/// <summary>
		/// Marks layoutId as selected. defaultViewName names the entry used when no basic view
		/// exists.
		/// </summary>
		IList<TaskConfigurationItem> GetLayoutsForList<TModel>(ControllerContext controllerContext, long layoutId, string defaultViewName = null) where TModel : BaseGridModel;

		// ReSharper disable once InvalidXmlDocComment
		/// <returns>
		/// Первый int? - Entities View Layout
		/// Второй int? - Chart View Layout
		/// </returns>
		(long? defViewAId, int? pageSizeA, long? defViewBId, int? pageSizeB) GetMultiGridViewsFromFilter(EntityFilterParameters filter, Type typeA, Type typeB);

		/// <summary>
		/// Метод для укорачивания записей в проперти LayoutModel для записи в свойство Json
		/// </summary>
		/// <param name="layoutModel">модель</param>
		/// <returns>Измененная модель</returns>
		GridLayoutModel ShortenLayoutModelForJson(GridLayoutModel layoutModel);

		/// <summary>
		/// Метод для укорачивания записей в проперти FilterModel для записи в свойство Json
		/// </summary>
		/// <param name="filterModel">модель</param>
		/// <returns>Измененная модель</returns>
		GridFilterModel ShortenFilterModelForJson(GridFilterModel filterModel);

		/// <summary>
		/// Applies accept to every entity with one shared comment and collects the outcome per
		/// batch.
		/// </summary>
		XEyeBatchResultModel XEyeBatchAccept(IEnumerable<IEntity<TId>> entities, string comment);

		/// <summary>
		/// The mirror of XEyeBatchAccept for decline.
		/// </summary>
		XEyeBatchResultModel XEyeBatchDecline(IEnumerable<IEntity<TId>> entities, string comment);

	}
}

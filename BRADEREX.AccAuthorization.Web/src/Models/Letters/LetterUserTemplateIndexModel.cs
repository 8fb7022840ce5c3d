namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using MiroLin.BL;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;
	using BRADEREX.AccAuthorization.BL.Letters;

	/// <summary>
	/// The caption for this list comes from the "LetterUserTemplateIndexModel" resource in SR.
	/// </summary>
	[DisplayEntityNameAttribute("LetterUserTemplateIndexModel", typeof(SR))]
	public class LetterUserTemplateIndexModel : BaseReadOnlyModel<LetterUserTemplate, int> 
	{
		/// <summary>
		/// Инициализация новой модели.
		/// </summary>
		/// <param name="entityPathSuffix">Формат пути перехода на карточку объекта из визуального журнала объектов.</param>
		/// <param name="contextDependentFilters">Набор фильтрующих атрибутов, в зависимости от контекста выполнения.</param>
		/// <exception cref="System.ArgumentNullException">Параметр <paramref name="entityPathSuffix" /> равен
		/// <B>null</B>.</exception>
		public LetterUserTemplateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#region Methods: Overriden

		/// <summary>
		/// Добавление в набор параметров визуального журнала предопределенных колонок.
		/// </summary>
		/// <param name="parametersView"></param>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// A null parameter set is rejected before any column is added.
			if (parametersView == null)
			{
				 throw new ArgumentNullException("parametersView");
			}

			// Only Description and IsPredefined are shown; no default sort or quick filter is
			// predefined for templates.
			parametersView.AddColumn<LetterUserTemplate, int>(entity => entity.Description);
			parametersView.AddColumn<LetterUserTemplate, int>(entity => entity.IsPredefined);
		}

		#endregion
	}
}

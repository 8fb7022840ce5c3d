namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;
	using BRADEREX.AccAuthorization.BL.Letters;

	/// <summary>
	/// Read-only list model for letter rules: the grid columns, the default sort and the quick
	/// filters are predefined here.
	/// </summary>
	public class LetterRuleIndexModel : BaseReadOnlyModel<LetterRule, int>
	{
		/// <summary>
		/// Инициализация новой модели.
		/// </summary>
		/// <param name="entityPathSuffix">Формат пути перехода на карточку объекта из визуального журнала объектов.</param>
		/// <param name="contextDependentFilters">Набор фильтрующих атрибутов, в зависимости от контекста выполнения.</param>
		/// <exception cref="System.ArgumentNullException">Параметр <paramref name="entityPathSuffix" /> равен
		/// <B>null</B>.</exception>
		public LetterRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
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
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// Columns appear in the order they are added, so Code comes first and Description
			// second.
			parametersView.AddColumn<LetterRule, int>(entity => entity.Code);
			parametersView.AddColumn<LetterRule, int>(entity => entity.Description);
			// Rules are listed by ascending Code unless the user picks another sort.
			parametersView.AddSorting<LetterRule, int>(entity => entity.Code, OrderDirection.Asc);
		}

		/// <summary>
		/// Добавление в набор параметров быстрой фильтрации предопределенных фильтров.
		/// </summary>
		/// <param name="parametersFilter"></param>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			// The Code filter is preset to Equal with an empty value, so it matches an exact code
			// once the user enters one.
			parametersFilter.AddFilter<LetterRule, int>(entity => entity.Code, FilterOperator.Equal, "");
			// Description uses a like filter, so part of the text is enough to find a rule.
			parametersFilter.AddFilter<LetterRule, int>(entity => entity.Description, FilterOperator.Like);
		}

		#endregion
	}
}

/*
 * Builds the read-only list for security policies keyed by long. The constructor forwards its
 * arguments to the base model. One override sets the predefined columns and the sorting, and the
 * other sets the quick filters. Each override throws ArgumentNullException on a null argument
 * before touching it.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.SecurityPolicyModels
{
    /// <summary>
    /// Модель индекса для SecurityPolicy
    /// </summary>
    public class SecurityPolicyIndexModel : BaseReadOnlyModel<SecurityPolicy, long>
		{
		/// <summary>
		/// Конструктор
		/// </summary>
		public SecurityPolicyIndexModel(
			String entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
			{
			}

		/// <summary>
		/// Добавление предопределённых столбцов плоского списка
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
			{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			#region Предопределённые свойства
			// Five columns describe a policy. Id is not among them, though it is offered as a
			// quick filter below.
			parametersView.AddColumn<SecurityPolicy, long>(entity => entity.Code);
			parametersView.AddColumn<SecurityPolicy, long>(entity => entity.Description);
			parametersView.AddColumn<SecurityPolicy, long>(entity => entity.IsDenyOnly);
			parametersView.AddColumn<SecurityPolicy, long>(entity => entity.IsGlobal);
			parametersView.AddColumn<SecurityPolicy, long>(entity => entity.IsPredefined);
			#endregion

			// Sorting uses Code, the same field the card configurator builds its caption
			// identifier from.
			parametersView.AddSorting<SecurityPolicy, long>(entity => entity.Code);
			}

		/// <summary>
		/// Добавление предопределённых фильтров плоского списка
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
			{
			if (parametersFilter == null)
				throw new ArgumentNullException(nameof(parametersFilter));

			#region Предопределённые фильтры
			// The filters cover Id, Description and IsPredefined. Code is shown and sorted on, but
			// it is not a quick filter.
			parametersFilter.AddFilter<SecurityPolicy, long>(entity => entity.Id);
			parametersFilter.AddFilter<SecurityPolicy, long>(entity => entity.Description);
			parametersFilter.AddFilter<SecurityPolicy, long>(entity => entity.IsPredefined);
			#endregion
			}
		}
	}

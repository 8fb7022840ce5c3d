/*
 * Sets up the read-only list of flow codes. The view gets four default columns and is sorted by
 * ascending code, and the quick filter offers three fields. Each override only adds entries to the
 * parameter object it receives, and throws ArgumentNullException when that object is null.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Setup;


namespace BRADEREX.Cash.Web.Models
{
	
	public class FlowCodeIndexModel : BaseReadOnlyModel<FlowCode, int>
	{
		public FlowCodeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// The last two columns come through the FlowSubcategory reference, so every row shows
			// its subcategory's code and direction beside its own code and description.
			parametersView.AddColumn<FlowCode, int>(entity => entity.Code, null, AggregateFunction.None);
			parametersView.AddColumn<FlowCode, int>(entity => entity.Description, null, AggregateFunction.None);
			parametersView.AddColumn<FlowCode, int>(entity => entity.FlowSubcategory.Code, null, AggregateFunction.None);
			parametersView.AddColumn<FlowCode, int>(entity => entity.FlowSubcategory.Direction, null, AggregateFunction.None);
			parametersView.AddSorting<FlowCode, int>(entity => entity.Code, OrderDirection.Asc);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			// Code and subcategory code are matched with Contains, but the description is matched
			// with Like, so the three filters do not behave the same way.
			parametersFilter.AddFilter<FlowCode, int>(entity => entity.Code, FilterOperator.Contains, "");
			parametersFilter.AddFilter<FlowCode, int>(entity => entity.FlowSubcategory.Code, FilterOperator.Contains, "");
			parametersFilter.AddFilter<FlowCode, int>(entity => entity.Description, FilterOperator.Like, "");
		}
	}
}

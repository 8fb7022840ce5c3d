/*
 * Describes the predefined grid for FlowSubcategory records and adds Direction to the columns used
 * for flow categories. Code, Description, Direction and IsPredefined are shown, rows are sorted by
 * Code ascending, and quick filters cover only Code and Description. Each override throws on a
 * null parameter object before adding its entries.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Setup;


namespace BRADEREX.Cash.Web.Models
{
    public class FlowSubcategoryIndexModel : BaseReadOnlyModel<FlowSubcategory, int>
    {
        /// <summary>
        /// Forwards the path suffix and context-dependent filters to the base model unchanged.
        /// </summary>
        public FlowSubcategoryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<FlowSubcategory, int>(entity => entity.Code);
            parametersView.AddColumn<FlowSubcategory, int>(entity => entity.Description);
            // Direction and IsPredefined are display-only here; neither gets a quick filter.
            parametersView.AddColumn<FlowSubcategory, int>(entity => entity.Direction);
            parametersView.AddColumn<FlowSubcategory, int>(entity => entity.IsPredefined);

            parametersView.AddSorting<FlowSubcategory, int>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Exact match on Code, substring match on Description.
            parametersFilter.AddFilter<FlowSubcategory, int>(entity => entity.Code, FilterOperator.Equal);
            parametersFilter.AddFilter<FlowSubcategory, int>(entity => entity.Description, FilterOperator.Contains);
        }
    }
}

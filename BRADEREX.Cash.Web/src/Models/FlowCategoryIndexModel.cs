/*
 * Describes the predefined grid for FlowCategory records: Code, Description and the IsPredefined
 * flag appear as columns, rows are sorted by Code ascending, and quick filters cover Code and
 * Description only. Each override throws on a null parameter object before adding its entries.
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
    public class FlowCategoryIndexModel : BaseReadOnlyModel<FlowCategory, int>
    {
        /// <summary>
        /// Only forwards the path suffix and context-dependent filters to the base model.
        /// </summary>
        public FlowCategoryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<FlowCategory, int>(entity => entity.Code);
            parametersView.AddColumn<FlowCategory, int>(entity => entity.Description);
            // IsPredefined is shown as a column but gets no quick filter below.
            parametersView.AddColumn<FlowCategory, int>(entity => entity.IsPredefined);

            parametersView.AddSorting<FlowCategory, int>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code must match exactly; Description matches when the typed text occurs anywhere in
            // it.
            parametersFilter.AddFilter<FlowCategory, int>(entity => entity.Code, FilterOperator.Equal);
            parametersFilter.AddFilter<FlowCategory, int>(entity => entity.Description, FilterOperator.Contains);
        }
    }
}

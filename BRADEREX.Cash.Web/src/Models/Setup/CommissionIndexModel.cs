/*
 * Defines the list screen for Commission records keyed by Int32. The constructor only forwards the
 * entity path suffix and the context-dependent filters to the base read-only model. The two
 * overrides fill the parameter objects they are given: one with visible columns and a default
 * sort, the other with quick-filter fields.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Setup
{
    public class CommissionIndexModel : BaseReadOnlyModel<Commission, Int32>
    {
        public CommissionIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null argument is rejected up front with ArgumentNullException instead of failing
            // on the first AddColumn call.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<Commission, Int32>(entity => entity.Code);
            parametersView.AddColumn<Commission, Int32>(entity => entity.Description);
            // This column goes through the FlowSubcategory navigation, so it shows the related
            // subcategory's code rather than a field on Commission itself.
            parametersView.AddColumn<Commission, Int32>(entity => entity.FlowSubcategory.Code);

            // By default rows are ordered ascending by Code.
            parametersView.AddSorting<Commission, Int32>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code is matched with Like, while the other two fields use Contains. Each filter
            // starts with an empty value.
            parametersFilter.AddFilter<Commission, Int32>(entity => entity.Code, FilterOperator.Like, String.Empty);
            parametersFilter.AddFilter<Commission, Int32>(entity => entity.Description, FilterOperator.Contains, String.Empty);
            parametersFilter.AddFilter<Commission, Int32>(entity => entity.FlowSubcategory.Code, FilterOperator.Contains, String.Empty);


        }
    }
}

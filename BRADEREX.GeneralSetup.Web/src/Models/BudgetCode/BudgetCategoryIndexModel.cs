/*
 * Sets up the default list view and quick filters for budget categories. The inherited read-only
 * model calls both overrides to fill the parameter objects it passes in.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BudgetCode
{
    public class BudgetCategoryIndexModel : BaseReadOnlyModel<BL.BudgetCategory, int>
    {
        public BudgetCategoryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// A null argument throws before anything is touched. Otherwise code, description and the
        /// predefined flag become columns, sorted ascending by code.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            parametersView.AddColumn<BL.BudgetCategory, int>(entity => entity.Code);
            parametersView.AddColumn<BL.BudgetCategory, int>(entity => entity.Description);
            parametersView.AddColumn<BL.BudgetCategory, int>(entity => entity.IsPredefined);

            parametersView.AddSorting<BL.BudgetCategory, int>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code gets a filter with no operator given. Description uses Contains, so typing part
            // of a description is enough to find a category.
            parametersFilter.AddFilter<BL.BudgetCategory, int>(entity => entity.Code);
            parametersFilter.AddFilter<BL.BudgetCategory, int>(entity => entity.Description, FilterOperator.Contains);
        }
    }
}

/*
 * Sets up the default list view and quick filters for budget codes, including the code of each
 * one's category. The inherited read-only model fills its parameter objects through these
 * overrides.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BudgetCode
{
    public class BudgetCodeIndexModel : BaseReadOnlyModel<BL.BudgetCode, int>
    {
        public BudgetCodeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            
            parametersView.AddColumn<BL.BudgetCode, int>(entity => entity.Code);
            parametersView.AddColumn<BL.BudgetCode, int>(entity => entity.Description);
            // This column follows the Category reference and shows the category's code, not the
            // whole related record.
            parametersView.AddColumn<BL.BudgetCode, int>(entity => entity.Category.Code);

            parametersView.AddSorting<BL.BudgetCode, int>(entity => entity.Code, OrderDirection.Asc);
        }

        /// <summary>
        /// A null argument throws before any filter is added. Code and category code get filters
        /// with no operator given. Description uses Contains, so a fragment of text is enough.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            parametersFilter.AddFilter<BL.BudgetCode, int>(entity => entity.Code);
            parametersFilter.AddFilter<BL.BudgetCode, int>(entity => entity.Category.Code);
            parametersFilter.AddFilter<BL.BudgetCode, int>(entity => entity.Description, FilterOperator.Contains);
        }
    }
}

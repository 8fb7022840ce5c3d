/*
 * Read-only list model for portfolios that gives the base read-only model its predefined grid
 * columns, sorting and quick filters. The grid shows id and description, sorted by id ascending.
 * The lookup filter setup is left empty.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Portfolio
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PortfolioIndexModel : BaseReadOnlyModel<BL.Portfolio, string>
    {
        public PortfolioIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                // A null settings object is rejected with ArgumentNullException before any column
                // is added.
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<BL.Portfolio>(entity => entity.Id);
            parametersView.AddColumn<BL.Portfolio>(entity => entity.Description);
            parametersView.AddSorting<BL.Portfolio>(entity => entity.Id, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Id is filtered by exact match and description by contains; both start with an empty
            // value.
            parametersFilter.AddFilter<BL.Portfolio>(entity => entity.Id, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<BL.Portfolio>(entity => entity.Description, FilterOperator.Contains, string.Empty);
        }

        /// <summary>
        /// Empty override, so the portfolio lookup adds no predefined filters.
        /// </summary>
        protected override void FillPredefinedSettingsFilterLookup(EntityFilterParameters parametersFilter, EntityViewParameters viewParameters = null)
        {
        }
    }
}

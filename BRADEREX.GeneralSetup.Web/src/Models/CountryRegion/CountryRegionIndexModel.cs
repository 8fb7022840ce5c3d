/*
 * Sets up the read-only list of country/region records, keyed by a short, by filling the view and
 * quick-filter parameter objects handed to its two overrides. The constructor only forwards the
 * path suffix and context-dependent filters to the base.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.CountryRegion
{
    public class CountryRegionIndexModel : BaseReadOnlyModel<BL.CountryRegion, short>
    {
        public CountryRegionIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Both overrides throw on a null parameter object rather than leaving the list without
            // columns or filters.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<BL.CountryRegion, short>(entity => entity.Code);
            // The currency column holds the Id of the referenced currency, not the currency object
            // itself.
            parametersView.AddColumn<BL.CountryRegion, short>(entity => entity.RefCurrency.Id); 
            parametersView.AddColumn<BL.CountryRegion, short>(entity => entity.Description);
            parametersView.AddSorting<BL.CountryRegion, short>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }
            parametersFilter.AddFilter<BL.CountryRegion, short>(entity => entity.Code);
            parametersFilter.AddFilter<BL.CountryRegion, short>(entity => entity.RefCurrency.Id);
            // Description matches by substring, so "land" finds any description containing it;
            // code and currency id use the filter's default operator.
            parametersFilter.AddFilter<BL.CountryRegion, short>(entity => entity.Description, FilterOperator.Contains);
        }
    }
}

/*
 * Sets the predefined list layout and the quick filters for the read-only country list, keyed by
 * string. The list shows the id, description, currency id and flag, sorted by id ascending. The
 * quick filter offers Contains searches on id, description and currency id, so the flag is shown
 * but cannot be searched. Unlike the company model, this class overrides no lookup layout.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Country
{
    public class CountryIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.Country, string>
    {
        public CountryIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(
            EntityViewParameters parametersView)
        {
            // A null parameter is rejected with ArgumentNullException before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Id);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Description);
            // The currency is shown by its key, not by a description.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Currency.Id);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.CountryFlag);

            // The country id doubles as the default sort key, in ascending order.
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Id, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // The same null check guards the filter collection before any filter is added.
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Id,
                FilterOperator.Contains, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Description,
                FilterOperator.Contains, "");
            // Filtering by currency id lets users find every country that uses a given currency
            // code.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.Country, string>(entity => entity.Currency.Id,
                FilterOperator.Contains, "");
        }
    }
}

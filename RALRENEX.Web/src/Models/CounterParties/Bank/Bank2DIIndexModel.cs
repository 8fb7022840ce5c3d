/*
 * Sets up the default read-only list for Bank2DI records, which are keyed by int.
 * FillPredefinedSettingsView adds the master bank's code, description and country plus the
 * extension's own Notes, sorted by code ascending. FillPredefinedQuickFilter adds an exact code
 * filter and a contains description filter. Both methods reject a null argument with
 * ArgumentNullException.
 */
namespace RALRENEX.Web.Models.CounterParties.Bank
{
    using System;
    using System.Collections.Generic;

    using MiroLin.BL;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    using RALRENEX.BL.Setup.Parties;

    public class Bank2DIIndexModel : BaseReadOnlyModel<Bank2DI, int>
    {
        public Bank2DIIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.AddColumn<Bank2DI, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Bank2DI, int>(entity => entity.Master.Description);
            parametersView.AddColumn<Bank2DI, int>(entity => entity.Master.Country.Description);
            // Notes is read from the Bank2DI record itself rather than through Master.
            parametersView.AddColumn<Bank2DI, int>(entity => entity.Notes);

            parametersView.AddSorting<Bank2DI, int>(entity => entity.Master.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            // Code is matched with Equal and description with Contains. Both filters start from an
            // empty value.
            parametersFilter.AddFilter<Bank2DI, int>(entity => entity.Master.Code, FilterOperator.Equal, string.Empty);
            parametersFilter.AddFilter<Bank2DI, int>(entity => entity.Master.Description, FilterOperator.Contains, string.Empty);
        }
    }
}

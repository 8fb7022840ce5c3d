/*
 * Configures the read-only index listing for CounterParty2DI records. The columns are the master
 * code, the master description, the country description and the record's notes, sorted by master
 * code. The quick filter takes the master code and a substring of the master description. A null
 * settings or filter object throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Parties;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.CounterParties.CounterParty
{
	public class CounterParty2DIIndexModel : BaseReadOnlyModel<CounterParty2DI, int>
    {
        public CounterParty2DIIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
            
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<CounterParty2DI, int>(entity => entity.Master.Code);
			parametersView.AddColumn<CounterParty2DI, int>(entity => entity.Master.Description);
			// Unlike the company listing, this view has no country region column, and the country
			// is taken from the master record.
			parametersView.AddColumn<CounterParty2DI, int>(entity => entity.Master.Country.Description);
            parametersView.AddColumn<CounterParty2DI, int>(entity => entity.Notes);
			parametersView.AddSorting<CounterParty2DI, int>(entity => entity.Master.Code);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

			parametersFilter.AddFilter<CounterParty2DI, int>(entity => entity.Master.Code);
			// Description filtering matches substrings, so partial names find counterparties.
			parametersFilter.AddFilter<CounterParty2DI, int>(entity => entity.Master.Description,
				FilterOperator.Contains);
		}
    }
}

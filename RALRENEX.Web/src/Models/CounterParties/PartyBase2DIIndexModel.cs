/*
 * Configures the read-only index for PartyBase2DI records, the type used for the counterparty of
 * financial line details. It shows only the master code and description, sorted by code. It
 * filters by code or by a description substring, and it throws ArgumentNullException on a null
 * argument.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Parties;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using MiroLin.BL;

namespace RALRENEX.Web.Models.CounterParties
{
	public class PartyBase2DIIndexModel : BaseReadOnlyModel<PartyBase2DI, int>
    {
        public PartyBase2DIIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
            
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<PartyBase2DI, int>(entity => entity.Master.Code);
			parametersView.AddColumn<PartyBase2DI, int>(entity => entity.Master.Description);
			// Sorting by master code gives the listing a stable order that matches the first
			// column.
			parametersView.AddSorting<PartyBase2DI, int>(entity => entity.Master.Code);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

			parametersFilter.AddFilter<PartyBase2DI, int>(entity => entity.Master.Code);
			// Contains lets a partial description match, so typing part of a name narrows the
			// list.
			parametersFilter.AddFilter<PartyBase2DI, int>(entity => entity.Master.Description,
				FilterOperator.Contains);
		}
    }
}

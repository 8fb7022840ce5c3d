/*
 * Configures the read-only index listing for Company2DI records. The predefined view shows the
 * master record's code and description, the descriptions of its country region and country, and
 * the record's own notes, sorted by master code. The quick filter offers the master code and a
 * substring search on the master description. Both overrides throw ArgumentNullException when
 * given a null parameter object.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Parties;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.CounterParties.Company
{
	public class Company2DIIndexModel : BaseReadOnlyModel<Company2DI, int>
    {
        public Company2DIIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
            
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<Company2DI, int>(entity => entity.Master.Code);
			parametersView.AddColumn<Company2DI, int>(entity => entity.Master.Description);
			// Region and country are read through Master, so their descriptions come from the
			// master company record rather than from the Company2DI record.
			parametersView.AddColumn<Company2DI, int>(entity => entity.Master.CountryRegion.Description);
			parametersView.AddColumn<Company2DI, int>(entity => entity.Master.Country.Description);
            parametersView.AddColumn<Company2DI, int>(entity => entity.Notes);
			parametersView.AddSorting<Company2DI, int>(entity => entity.Master.Code);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

			parametersFilter.AddFilter<Company2DI, int>(entity => entity.Master.Code);
			// Contains matches any part of the description, while the code filter above uses the
			// default operator.
			parametersFilter.AddFilter<Company2DI, int>(entity => entity.Master.Description,
				FilterOperator.Contains);
		}
    }
}

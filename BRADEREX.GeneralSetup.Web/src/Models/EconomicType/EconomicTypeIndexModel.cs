/*
 * Sets up the read-only list of economic types, keyed by a long, with code, description and
 * predefined-flag columns, sorted by code; unlike the country/region list it adds no quick
 * filters.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.EconomicType
{
	public class EconomicTypeIndexModel : BaseReadOnlyModel<BL.EconomicType.EconomicType, long>
	{
		public EconomicTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// Throws on a null view parameter object instead of producing a list without columns.
			if(parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.AddColumn<BL.EconomicType.EconomicType, long>(entity => entity.Code);
			parametersView.AddColumn<BL.EconomicType.EconomicType, long>(entity => entity.Description);
			// IsPredefined is visible as a column here even though the card configurator keeps it
			// as a hidden input.
			parametersView.AddColumn<BL.EconomicType.EconomicType, long>(entity => entity.IsPredefined);

			parametersView.AddSorting<BL.EconomicType.EconomicType, long>(entity => entity.Code);
		}
	}
}

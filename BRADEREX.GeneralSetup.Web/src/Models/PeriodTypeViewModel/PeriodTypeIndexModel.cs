/*
 * Defines the read-only list of period types, keyed by short: Code and Description columns, sorted
 * by Code ascending.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.PeriodTypeViewModel
{
	public class PeriodTypeIndexModel : BaseReadOnlyModel<BL.PeriodType, short>
	{
		public PeriodTypeIndexModel(
				string entityPathSuffix,
				IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Unlike some sibling list models, this override does not call the base view settings, so
		/// it sets only the two columns and the sort added here; a null parameter object throws.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			parametersView.AddColumn<BL.PeriodType, short>(
				entity =>
				entity.Code);

			parametersView.AddColumn<BL.PeriodType, short>(
				entity =>
				entity.Description);

			parametersView.AddSorting<BL.PeriodType, short>(
				entity =>
				entity.Code,
				OrderDirection.Asc);
		}
	}
}

/*
 * Describes the predefined read-only grid for reconciliation reports. Its display name comes from
 * the SR resources, it shows the Code and Description columns, and it sorts on Code by default.
 */
namespace BRADEREX.Reconciliation.Web.Models.Reports
{
	using BRADEREX.Reconciliation.BL.Reporting;
	using MiroLin.BL;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;
	using System;
	using System.Collections.Generic;
	using SR = BRADEREX.Reconciliation.Web.SR;

	/// <summary>
	/// Reconciliation report index model.
	/// </summary>
	[DisplayEntityName(nameof(SR.BsdReportIndexModel), typeof(SR))]
	public class RcnBsdReportIndexModel : BaseReadOnlyModel<RcnBsdReport, long>
	{
		/// <summary>
		/// Passes both arguments to the base model unchanged.
		/// </summary>
		public RcnBsdReportIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
			base(entityPathSuffix, contextDependentFilters)
		{ }

		/// <summary>
		/// Throws ArgumentNullException for a null parameters object before any column is added.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.AddColumn<RcnBsdReport, long>(entity => entity.Code);
			parametersView.AddColumn<RcnBsdReport, long>(entity => entity.Description);

			// default sorting by code
			parametersView.AddSorting<RcnBsdReport, long>(entity => entity.Code);
		}
	}
}

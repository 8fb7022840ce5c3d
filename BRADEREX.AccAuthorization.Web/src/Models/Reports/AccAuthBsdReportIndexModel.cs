/*
 * Read-only index model for BSD reports, displayed under the SR-localized name key
 * BsdReportIndexModel. It passes its path suffix and context-dependent filters to the base, and it
 * fills the predefined view with code and description columns sorted by code.
 */
using BRADEREX.AccAuthorization.BL.Reporting;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.Reports
{
	[DisplayEntityName("BsdReportIndexModel", typeof(SR))]
	public class AccAuthBsdReportIndexModel : BaseReadOnlyModel<AccAuthBsdReport, long>
	{
        public AccAuthBsdReportIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }  

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<AccAuthBsdReport, long>(entity => entity.Code);
			parametersView.AddColumn<AccAuthBsdReport, long>(entity => entity.Description);
            // Sorting uses Code, the same property as the first column.
            parametersView.AddSorting<AccAuthBsdReport, long>(entity => entity.Code);
		}

	}
}

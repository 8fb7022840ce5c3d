/*
 * Sets up the read-only list of cash reports, whose entities have long keys. It shows only code
 * and description, sorted by ascending code. No quick filter is configured here.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Reporting;



namespace BRADEREX.Cash.Web.Models.Reports
{
	
	/// <summary>
	/// The list's display name comes from the SR resource under the key BsdReportIndexModel, not
	/// from the class name.
	/// </summary>
	[DisplayEntityName("BsdReportIndexModel", typeof(SR))]
	public class CashBsdReportIndexModel : BaseReadOnlyModel<CashBsdReport, long>
	{
		public CashBsdReportIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}
			// There is one column for the code and one for the description, and the view throws if
			// the parameter object is null.
			parametersView.AddColumn<CashBsdReport, long>(entity => entity.Code, null, AggregateFunction.None);
			parametersView.AddColumn<CashBsdReport, long>(entity => entity.Description, null, AggregateFunction.None);
			parametersView.AddSorting<CashBsdReport, long>(entity => entity.Code, OrderDirection.Asc);
		}
	}

}

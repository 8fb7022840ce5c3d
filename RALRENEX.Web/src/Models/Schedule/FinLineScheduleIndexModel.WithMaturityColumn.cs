/*
 * Supplies the shared predefined view for read-only schedule grids of financial lines: each
 * schedule row shows its maturity date, with its cash flows as a detail. The generic constraints
 * tie each schedule type to its financial line type in both directions, and both need
 * parameterless constructors.
 */
namespace RALRENEX.Web.Models.Schedule
{
	using System;
	using System.Collections.Generic;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using RALRENEX.BL.Data.FinLines.Schedule;
	using RALRENEX.Web.Models.CreditLines;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;

	public abstract class FinLineScheduleIndexModel<TSchedule, TFinLine> : BaseReadOnlyModel<TSchedule, long>
		where TSchedule : FinLineSchedule<TFinLine>, new() where TFinLine : RALRENEX.BL.Setup.BaseFinancialLine<TFinLine, TSchedule>, new()
	{
		protected FinLineScheduleIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
			base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.AddColumn<TSchedule, long>(entity => entity.MaturityDate as object);
			// CashFlows becomes the detail collection of each schedule row.
			parametersView.AddDetail<TSchedule, long>(entity => entity.CashFlows);
		}
	}
}

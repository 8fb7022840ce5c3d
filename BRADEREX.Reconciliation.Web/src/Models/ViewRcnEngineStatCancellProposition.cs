/*
 * Defines a predefined pivot-grid view of RcnEngineStat rows that reports cancellation figures per
 * master account, run, process and rule. FillView checks its argument, disables paging and selects
 * the pivot grid. It then adds the descriptive columns: master code, run date, process code, rule
 * code and run start time. Last come the four pre-cancellation counters and TimeSpent. Each of
 * these five numeric columns is immediately followed by a footer Sum aggregate, so each gets a
 * grand total across all rows.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using BRADEREX.Reconciliation.BL.Setup;
using System.Diagnostics.CodeAnalysis;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability (Id = "3")]
	public class ViewRcnEngineStatCancellProposition: BasePredefinedView<RcnEngineStat, EntityViewParameters>
	{
		public ViewRcnEngineStatCancellProposition (string entityPathSuffix) : base (entityPathSuffix)
		{
		}

		/// <summary>
		/// The code comes from the fully qualified BRADEREX.Reconciliation.BL.SR class, whereas
		/// sibling views use the bare SR name.
		/// </summary>
		protected override string Code { get { return BRADEREX.Reconciliation.BL.SR.CancellProposition; } }

		protected override void FillView (EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// Throwing here, before any property is set, keeps a null argument from producing a
			// partly configured view.
			if (parametersView == null) {
				throw new ArgumentNullException ("parametersView");
			}

			parametersView.PagingDisabled = true;
			parametersView.GridType = GridControlType.PivotGrid;
            // This view groups by the master account's own code rather than by bank or owner.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.RunDate, null, default (AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Process.Code, null, default (AggregateFunction), true);
            // The rule column lets figures be read per rule within each master, run and process.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Rule.Code);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.StartDateTime, null, default (AggregateFunction), true);
            // The Results and Ent counters for side 1 and side 2 alternate here. Each is added as
            // a column and then given a Sum shown as a footer total.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreCncl1Results);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.PreCncl1Results, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreCnclEnt1);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.PreCnclEnt1, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreCncl2Results);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.PreCncl2Results, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.PreCnclEnt2);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.PreCnclEnt2, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            // TimeSpent is summed like the counters, so the footer shows the total time across all
            // listed rows.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.TimeSpent);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.TimeSpent, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
		}
	}
}

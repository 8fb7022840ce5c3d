/*
 * Defines a predefined pivot-grid view of RcnEngineStat rows that reports reconciliation results
 * in detail. The rows are broken down by master account, run date, process, run activity, run
 * start time and rule. FillView checks its argument, disables paging and selects the pivot grid.
 * It registers these descriptive columns first. Then it adds five numeric columns: RecResults,
 * RecEnt1, RecEnt2, RecEnt2Bal and TimeSpent. Each numeric column is immediately followed by a
 * footer Sum aggregate, so every one shows a grand total across all rows.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using BRADEREX.Reconciliation.BL.Setup;
using System.Diagnostics.CodeAnalysis;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability (Id = "8")]
	public class ViewRcnEngineStatReconcilation: BasePredefinedView<RcnEngineStat, EntityViewParameters>
	{
		public ViewRcnEngineStatReconcilation (string entityPathSuffix) : base (entityPathSuffix)
		{
		}

		protected override string Code { get { return SR.Reconcilation; } }

		protected override void FillView (EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// The null check comes first, so no setting is applied when the argument is missing.
			if (parametersView == null) {
				throw new ArgumentNullException ("parametersView");
			}

			parametersView.PagingDisabled = true;
			parametersView.GridType = GridControlType.PivotGrid;
            // The first column is the master account's code, reached through Account and Master.
            parametersView.AddColumn<RcnEngineStat, long> (entity => entity.Account.Master.Code);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.RunDate, null, default (AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Process.Code, null, default (AggregateFunction), true);
            // Run activity and start time are both included, so rows from different runs on the
            // same date stay distinguishable.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.Activity, null, default (AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.StartDateTime, null, default (AggregateFunction), true);
            // The rule code splits the figures per rule within each account, run and process
            // combination.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Rule.Code);
            // RecResults comes first among the numeric columns and gets its own footer sum.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecResults);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.RecResults, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            // RecEnt1, RecEnt2 and RecEnt2Bal each follow the column-then-Sum pattern, giving one
            // footer total per counter.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt1);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.RecEnt1, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt2);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.RecEnt2, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt2Bal);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.RecEnt2Bal, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            // TimeSpent is summed like the counters, so the footer reports total time over all
            // shown rows.
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.TimeSpent);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.TimeSpent, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
		}
	}
}

/*
 * Builds an unpaged grid of per-run engine figures. It shows the shared leading columns, the run's
 * Activity, then RecResults, RecEnt1, RecEnt2 and TimeSpent, with each counter followed by a
 * footer Sum. It has no account, branch or owner column and no grouping or chart, so each footer
 * sums across all rows rather than per group. FillView throws on a null parameter object and
 * otherwise appends columns in display order.
 */
namespace BRADEREX.Cash.Web.Models
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using BRADEREX.Cash.BL.Setup.AutoRec;
	using MiroLin.BL;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;

	[ViewApplicability(Id = "6")]
	public class ViewCashRcnEngineStatReconcilation : BasePredefinedView<CashRcnEngineStat, EntityViewParameters>
	{
		public ViewCashRcnEngineStatReconcilation(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return Web.SR.Reconcilation;
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			parametersView.PagingDisabled = true;
			parametersView.GridType = GridControlType.Grid;
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Account.Master.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.RunDate);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Process.Code);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Rule.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.StartDateTime);
			// Activity is read from the run, so rows that share a run repeat the same value.
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.Activity);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecResults, null, AggregateFunction.None, false);
			// Each Sum footer uses ColumnAggregateType.Total with footer display, as in the
			// by-bank and by-owner grids; for RecResults values 10 and 15 the footer reads 25.
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecResults, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt1, null, AggregateFunction.None, false);
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecEnt1, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt2, null, AggregateFunction.None, false);
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecEnt2, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.TimeSpent, null, AggregateFunction.None, false);
			// TimeSpent is summed like the counters, so the footer gives the combined time of all
			// listed rows in whatever unit the property holds.
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.TimeSpent, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
		}
	}
}

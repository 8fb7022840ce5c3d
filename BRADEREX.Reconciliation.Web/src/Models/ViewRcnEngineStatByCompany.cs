/*
 * Defines a predefined pivot-grid view of RcnEngineStat rows keyed by the account owner's code
 * instead of a bank. FillView follows the same sequence as the by-bank view. It checks the
 * argument, turns paging off and selects the pivot grid. It then registers the owner code, run
 * date and process columns, followed by the RecEnt1 and RecEnt2 counts. Each count is paired with
 * a footer sum.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using BRADEREX.Reconciliation.BL.Setup;
using System.Diagnostics.CodeAnalysis;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability (Id = "5")]
	public class ViewRcnEngineStatByCompany: BasePredefinedView<RcnEngineStat, EntityViewParameters>
	{
		public ViewRcnEngineStatByCompany (string entityPathSuffix) : base (entityPathSuffix)
		{
		}

		protected override string Code { get { return SR.ByCompany; } }

		protected override void FillView (EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// The check precedes every mutation, so a null argument throws before any column is
			// registered.
			if (parametersView == null) {
				throw new ArgumentNullException ("parametersView");
			}

			parametersView.PagingDisabled = true;
			parametersView.GridType = GridControlType.PivotGrid;
            // The first column is the owner code, reached through Account, Master and AccOwner;
            // only this path differs from the by-bank view's column list.
            parametersView.AddColumn<RcnEngineStat, long> (entity => entity.Account.Master.AccOwner.Code);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Run.RunDate, null, default (AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Process.Code, null, default (AggregateFunction), true);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt1);
            // RecEnt1 and RecEnt2 each get a Sum aggregate placed in the footer as a grand total
            // across all rows.
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.RecEnt1, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt2);
            parametersView.AddAggregate<RcnEngineStat, long>(entity => entity.RecEnt2, new[] { AggregateFunction.Sum }, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
		}
	}
}

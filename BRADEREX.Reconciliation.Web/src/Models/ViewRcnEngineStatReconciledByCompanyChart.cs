/*
 * Builds a predefined column-chart view of RecEnt1 totals per account owner. FillView follows the
 * same sequence as the by-bank chart. It disables paging, adds and groups by the owner code, and
 * sums RecEnt1 per group. It then plots RecEnt1 against the owner code as columns.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using BRADEREX.Reconciliation.BL.Setup;
using System.Diagnostics.CodeAnalysis;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability (Id = "7")]
	public class ViewRcnEngineStatReconciledByCompanyChart: BasePredefinedView<RcnEngineStat, EntityViewParameters>
	{
		public ViewRcnEngineStatReconciledByCompanyChart (string entityPathSuffix) : base (entityPathSuffix)
		{
		}

		protected override string Code { get { return SR.ReconciledByCompanyChart; } }

		protected override void FillView (EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// A null argument throws here before anything is added to the view.
			if (parametersView == null) {
				throw new ArgumentNullException ("parametersView");
			}

			parametersView.PagingDisabled = true;
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Account.Master.AccOwner.Code);
            // Grouping on the owner code makes the RecEnt1 sum below a per-owner figure.
            parametersView.AddGrouping<RcnEngineStat, long>(entity => entity.Account.Master.AccOwner.Code);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt1);
            parametersView.AddGroupingAggregate<RcnEngineStat, long>(entity => entity.RecEnt1, new[] { AggregateFunction.Sum }, false);
            // The chart category is the same owner code used for grouping, and the value is
            // RecEnt1.
            parametersView.AddChart<RcnEngineStat>(SeriaType.Column, entity => entity.RecEnt1, entity => entity.Account.Master.AccOwner.Code);
		}
	}
}

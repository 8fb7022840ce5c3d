/*
 * Builds a predefined column-chart view of RecEnt1 totals per bank. FillView checks its argument
 * and disables paging, but leaves the grid type unset. It adds the bank code column and groups
 * rows by that code. It adds RecEnt1 with a Sum grouping aggregate. Finally it plots RecEnt1
 * against the bank code as a column series.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using BRADEREX.Reconciliation.BL.Setup;
using System.Diagnostics.CodeAnalysis;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicability (Id = "6")]
	public class ViewRcnEngineStatReconciledByBankChart: BasePredefinedView<RcnEngineStat, EntityViewParameters>
	{
		public ViewRcnEngineStatReconciledByBankChart (string entityPathSuffix) : base (entityPathSuffix)
		{
		}

		protected override string Code { get { return SR.ReconciledByBankChart; } }

		protected override void FillView (EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// The guard fires before any column, grouping or chart is added.
			if (parametersView == null) {
				throw new ArgumentNullException ("parametersView");
			}

			parametersView.PagingDisabled = true;
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.Account.Master.Branch.Bank.Code);
            // Grouping on the bank code is what lets the RecEnt1 sum below be computed per bank.
            parametersView.AddGrouping<RcnEngineStat, long>(entity => entity.Account.Master.Branch.Bank.Code);
            parametersView.AddColumn<RcnEngineStat, long>(entity => entity.RecEnt1);
            parametersView.AddGroupingAggregate<RcnEngineStat, long>(entity => entity.RecEnt1, new[] { AggregateFunction.Sum }, false);
            // The chart uses RecEnt1 as the value and the bank code as the category, matching the
            // grouping above.
            parametersView.AddChart<RcnEngineStat>(SeriaType.Column, entity => entity.RecEnt1, entity => entity.Account.Master.Branch.Bank.Code);
		}
	}
}

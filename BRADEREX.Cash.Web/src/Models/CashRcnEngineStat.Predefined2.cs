/*
 * Builds an unpaged grid over engine statistics that groups rows by the account's branch code and
 * draws a column chart of RecEnt1 per branch. FillView adds the shared leading columns, then the
 * branch column, a grouping on that same branch path, the RecEnt1 column with a grouping Sum, and
 * finally the chart; RecEnt2 is not shown here. The branch path is written out three times, for
 * column, grouping and chart, so a change to it must be made in all three.
 */
namespace BRADEREX.Cash.Web.Models
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using BRADEREX.Cash.BL.Setup.AutoRec;
	using BRADEREX.GeneralSetup.BL;
	using MiroLin.BL;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;

	[ViewApplicability(Id = "4")]
	public class ViewCashRcnEngineStatReconciledByBankChart : BasePredefinedView<CashRcnEngineStat, EntityViewParameters>
	{
		public ViewCashRcnEngineStatReconciledByBankChart(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return Web.SR.ReconciledByBankChart;
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			parametersView.PagingDisabled = true;
			// The grouped chart needs the grouping, grouping aggregate and chart added below; the
			// plain List views use footer aggregates instead.
			parametersView.GridType = GridControlType.Grid;
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Account.Master.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.RunDate);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Process.Code);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Rule.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.StartDateTime);
			parametersView.AddColumn<CashRcnEngineStat, long, Account, long>(baseEntity => baseEntity.Account.Master, derivedEntity => derivedEntity.Branch.Code, null, AggregateFunction.None, false);
			// PropertyPathInfo.Create builds a path object from the same two lambdas as the column
			// above, reaching Master and then Branch.Code through the Account type.
			parametersView.AddGrouping(PropertyPathInfo.Create<CashRcnEngineStat, long, Account, long>(baseEntity => baseEntity.Account.Master, derivedEntity => derivedEntity.Branch.Code));
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt1, null, AggregateFunction.None, false);
			parametersView.AddGroupingAggregate<CashRcnEngineStat, long>(entity => entity.RecEnt1, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, false);
			// RecEnt1 is the summed value and the branch code the category, so branch A rows
			// holding 3 and 5 and a branch B row holding 2 give bars of 8 and 2.
			parametersView.AddChart(SeriaType.Column, PropertyPathInfo.New<CashRcnEngineStat>(entity => entity.RecEnt1), PropertyPathInfo.Create<CashRcnEngineStat, long, Account, long>(baseEntity => baseEntity.Account.Master, derivedEntity => derivedEntity.Branch.Code), null, AggregateFunction.Sum);
		}
	}
}

/*
 * Builds the by-owner chart view. It adds the shared leading columns, the AccOwner code column, a
 * grouping on that code, RecEnt1 with a grouping Sum, and a pie chart of summed RecEnt1 per owner.
 * Owner code is reached by a single lambda, so the grouping and chart take plain expressions
 * rather than PropertyPathInfo objects as in the branch chart. FillView throws on a null parameter
 * object before touching it.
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

	[ViewApplicability(Id = "5")]
	public class ViewCashRcnEngineStatReconciledByCompanyChart : BasePredefinedView<CashRcnEngineStat, EntityViewParameters>
	{
		public ViewCashRcnEngineStatReconciledByCompanyChart(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return Web.SR.ReconciledByCompanyChart;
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
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Account.Master.AccOwner.Code, null, AggregateFunction.None, false);
			// Groups on the same path as the column just added, one group per distinct owner code.
			parametersView.AddGrouping<CashRcnEngineStat, long>(entity => entity.Account.Master.AccOwner.Code, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt1, null, AggregateFunction.None, false);
			parametersView.AddGroupingAggregate<CashRcnEngineStat, long>(entity => entity.RecEnt1, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, false);
			// Pie slices are RecEnt1 sums per owner code; owners with totals 6 and 2 get slices of
			// 75 and 25 percent of the pie.
			parametersView.AddChart<CashRcnEngineStat>(SeriaType.Pie, entity => entity.RecEnt1, entity => entity.Account.Master.AccOwner.Code, null, AggregateFunction.Sum, ChartDisplayType.Show);
		}
	}
}

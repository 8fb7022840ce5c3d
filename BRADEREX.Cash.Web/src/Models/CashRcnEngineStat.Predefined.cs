/*
 * Defines a predefined, unpaged grid over reconciliation engine statistics. Each row shows the
 * account master code, run date, process, rule and run start time, then the account's branch code
 * and the two counters RecEnt1 and RecEnt2. FillView builds the whole layout: it rejects a null
 * parameter object, then adds columns in display order and attaches a footer Sum total to each
 * counter.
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

	[ViewApplicability(Id = "2")]
	public class ViewCashRcnEngineStatByBank : BasePredefinedView<CashRcnEngineStat, EntityViewParameters>
	{
		public ViewCashRcnEngineStatByBank(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return Web.SR.ByBank;
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				// Thrown before any property is set, so a null argument never leaves a half-filled
				// parameter object.
				throw new ArgumentNullException("parametersView");
			}

			parametersView.PagingDisabled = true;
			parametersView.GridType = GridControlType.Grid;
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Account.Master.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.RunDate);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Process.Code);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Rule.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Run.StartDateTime);
			// The generic overload takes two lambdas: the first walks to Account.Master, and the
			// second, typed on Account, reads Branch.Code from that object.
			parametersView.AddColumn<CashRcnEngineStat, long, Account, long>(baseEntity => baseEntity.Account.Master, derivedEntity => derivedEntity.Branch.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt1, null, AggregateFunction.None, false);
			// Footer total over the RecEnt1 column added just above; for rows holding 4, 0 and 6
			// the footer shows 10.
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecEnt1, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt2, null, AggregateFunction.None, false);
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecEnt2, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
		}
	}
}

/*
 * Builds the by-owner variant of the unpaged statistics grid. It shows the same five leading
 * columns as the by-bank view, then the code of the account master's AccOwner, then RecEnt1 and
 * RecEnt2, each with a footer Sum. FillView throws on a null parameter object and otherwise
 * appends columns in display order.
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

	[ViewApplicability(Id = "3")]
	public class ViewCashRcnEngineStatByCompany : BasePredefinedView<CashRcnEngineStat, EntityViewParameters>
	{
		public ViewCashRcnEngineStatByCompany(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Override read by the base view, with its value taken from the Web.SR resource class
		/// rather than a literal.
		/// </summary>
		protected override string Code
		{
			get
			{
				return Web.SR.ByCompany;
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
			// Unlike the branch column of the by-bank view, AccOwner is reached straight through
			// the Master property, so the single-lambda overload is used.
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.Account.Master.AccOwner.Code, null, AggregateFunction.None, false);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt1, null, AggregateFunction.None, false);
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecEnt1, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
			parametersView.AddColumn((CashRcnEngineStat entity) => entity.RecEnt2, null, AggregateFunction.None, false);
			// Like RecEnt1, RecEnt2 is summed into a footer total; values 2 and 3 show 5.
			parametersView.AddAggregate<CashRcnEngineStat, long>((CashRcnEngineStat entity) => entity.RecEnt2, new List<AggregateFunction>
			{
				AggregateFunction.Sum
			}, ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
		}
	}
}

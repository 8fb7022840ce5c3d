/*
 * Prepares cash-flow balance-impact data for the TransBudget balance type, keyed by TrnDate.
 * PrepareData passes the cube filter's accounts, date range, inclusion flag and statuses to the
 * cash-flow balance repository. TF shares the same date but uses TransFlow; the V variants switch
 * to ValueDate. The date selector and path come from one static expression.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public class BalanceImpactCfDataProcessingTB : BalanceImpactCfDataProcessingBase
	{
		public override Expression<System.Func<CashFlowBalanceImpactI, object>> DatePropExpression => _datePropExpression;

		public override PropertyPathInfo DateInfoPropPath => _dateInfoPropPath;

		protected override void PrepareData(
			BalanceImpactDataProcessingBaseDataPrep<CashFlowBalanceImpactI, CashFlowStatus>.DataForCube prm)
		{
			// A null filter throws before the repository is resolved from the container.
			if (prm == null)
			{
				throw new ArgumentNullException(nameof (prm));
			}

			IocContainer.Get<IAccountCfBalanceRepository>().PrepareImapactsForCube(BalTypeCashCf.TransBudget,
				prm.AccIds,
				prm.FromDate,
				prm.ToDate,
				prm.IsNotForAccIds,
				prm.Statuses);
		}

		#region fields

		private static readonly Expression<System.Func<CashFlowBalanceImpactI, object>> _datePropExpression =
			entity => entity.TrnDate;

		private static readonly PropertyPathInfo _dateInfoPropPath =
			new PropertyPathInfo(_datePropExpression);

		#endregion
	}
}

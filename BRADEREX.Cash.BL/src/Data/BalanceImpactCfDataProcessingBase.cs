/*
 * Supplies the account and status property paths for cash-flow balance-impact processing over
 * CashFlowBalanceImpactI rows, with CashFlowBalanceImpactOrigin as the origin type and
 * CashFlowStatus as the status type. Four subclasses, TB, TF, VB and VF, each pair one
 * BalTypeCashCf value with a date property.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public abstract class BalanceImpactCfDataProcessingBase :
		BalanceImpactDataProcessingBase<CashFlowBalanceImpactI, Account2Cash, CashFlowBalanceImpactOrigin, CashFlowStatus
			, BalTypeCashCf>
	{
		public override PropertyPathInfo AccInfoPropPath => _accInfoPropPath;

		public override PropertyPathInfo StatusInfoPropPath => _statusInfoPropPath;

		#region fields

		private static readonly PropertyPathInfo _accInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashFlowBalanceImpactI, long>>)
				(a => a.Acc.Id));

		private static readonly PropertyPathInfo _statusInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashFlowBalanceImpactI, CashFlowStatus?>>)
				(a => a.Status));

		#endregion
	}
}

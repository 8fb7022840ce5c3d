/*
 * Supplies the account and status property paths for cash-flow balance-impact processing over
 * CashFlowBalanceImpact2I rows, with CashFlowStatus as the status type and BalTypeCashCf as the
 * balance type. Subclasses provide the date selector and the data preparation. The paths are
 * static and shared by every instance.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public abstract class BalanceImpact2CfDataProcessingBase :
		BalanceImpact2DataProcessingBase<CashFlowBalanceImpact2I, Account2Cash, CashFlowStatus, BalTypeCashCf>
	{
		public override PropertyPathInfo AccInfoPropPath => _accInfoPropPath;

		public override PropertyPathInfo StatusInfoPropPath => _statusInfoPropPath;

		#region fields

		private static readonly PropertyPathInfo _accInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashFlowBalanceImpact2I, long>>)
				(a => a.Acc.Id));

		/// <summary>
		/// The status path is declared as nullable CashFlowStatus, which matches the status type
		/// argument of the base class.
		/// </summary>
		private static readonly PropertyPathInfo _statusInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashFlowBalanceImpact2I, CashFlowStatus?>>)
				(a => a.Status));

		#endregion
	}
}

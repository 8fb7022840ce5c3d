/*
 * Supplies the account and status property paths for bank balance-impact processing over
 * CashBnkBalanceImpactI rows. Unlike the "2" base, this base also takes
 * BankTransactionBalanceImpactOrigin as an origin type argument. The subclasses T and V add the
 * date selector and call PrepareImapactsForCube, not PrepareImapactsForCube2.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public abstract class BalanceImpactBnkDataProcessingBase :
		BalanceImpactDataProcessingBase<CashBnkBalanceImpactI, Account2Cash, BankTransactionBalanceImpactOrigin,
			ReconciledEntityDefStatus, BalTypeCashBnk>
	{
		public override PropertyPathInfo AccInfoPropPath => _accInfoPropPath;

		public override PropertyPathInfo StatusInfoPropPath => _statusInfoPropPath;

		#region fields

		private static readonly PropertyPathInfo _accInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashBnkBalanceImpactI, long>>)
				(a => a.Acc.Id));

		private static readonly PropertyPathInfo _statusInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashBnkBalanceImpactI, ReconciledEntityDefStatus?>>)
				(a => a.Status));

		#endregion
	}
}

/*
 * Supplies the account and status property paths that bank balance-impact processing uses on
 * CashBnkBalanceImpact2I rows. Concrete subclasses add the date selector and the repository call
 * that prepares the data. Both paths are static, so every instance and subclass shares the same
 * two objects.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public abstract class BalanceImpact2BnkDataProcessingBase :
		BalanceImpact2DataProcessingBase<CashBnkBalanceImpact2I, Account2Cash, ReconciledEntityDefStatus,
			BalTypeCashBnk>
	{
		public override PropertyPathInfo AccInfoPropPath => _accInfoPropPath;

		public override PropertyPathInfo StatusInfoPropPath => _statusInfoPropPath;

		#region fields

		/// <summary>
		/// The lambda is passed as an expression tree, so it describes the path to the account id
		/// and is not run here.
		/// </summary>
		private static readonly PropertyPathInfo _accInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashBnkBalanceImpact2I, long>>)
				(a => a.Acc.Id));

		private static readonly PropertyPathInfo _statusInfoPropPath =
			new PropertyPathInfo((Expression<System.Func<CashBnkBalanceImpact2I, ReconciledEntityDefStatus?>>)
				(a => a.Status));

		#endregion
	}
}

/*
 * Prepares bank balance-impact data keyed by transaction date. PrepareData passes the cube
 * filter's accounts, date range, inclusion flag and statuses to the bank balance repository's
 * PrepareImapactsForCube2 with the TransTp balance type, and the date selector reads TrnDate. The
 * balance type and the date property must stay paired; the V variant pairs ValueTp with ValueDate.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public class BalanceImpact2BnkDataProcessingT : BalanceImpact2BnkDataProcessingBase
	{
		public override Expression<System.Func<CashBnkBalanceImpact2I, object>> DatePropExpression => _datePropExpression;

		public override PropertyPathInfo DateInfoPropPath => _dateInfoPropPath;

		protected override void PrepareData(
			BalanceImpactDataProcessingBaseDataPrep<CashBnkBalanceImpact2I, ReconciledEntityDefStatus>.DataForCube prm)
		{
			// A null filter throws before the repository is resolved from the container.
			if (prm == null)
			{
				throw new ArgumentNullException(nameof (prm));
			}

			IocContainer.Get<IAccountBnkBalanceRepository>().PrepareImapactsForCube2(BalTypeCashBnk.TransTp,
				prm.AccIds,
				prm.FromDate,
				prm.ToDate,
				prm.IsNotForAccIds,
				prm.Statuses);
		}

		#region fields

		private static readonly Expression<System.Func<CashBnkBalanceImpact2I, object>> _datePropExpression =
			entity => entity.TrnDate;

		/// <summary>
		/// Built from the same expression that DatePropExpression returns, so the selector and the
		/// path cannot point at different dates.
		/// </summary>
		private static readonly PropertyPathInfo _dateInfoPropPath =
			new PropertyPathInfo(_datePropExpression);

		#endregion
	}
}

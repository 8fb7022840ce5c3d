/*
 * Prepares bank balance-impact data keyed by transaction date for CashBnkBalanceImpactI.
 * PrepareData passes the cube filter's accounts, date range, inclusion flag and statuses to
 * PrepareImapactsForCube with TransTp. DatePropExpression selects TrnDate, and the static path is
 * built from that same expression. Changing the balance type without changing the date property
 * would mismatch the two.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data
{
	public class BalanceImpactBnkDataProcessingT : BalanceImpactBnkDataProcessingBase
	{
		public override Expression<System.Func<CashBnkBalanceImpactI, object>> DatePropExpression => _datePropExpression;

		public override PropertyPathInfo DateInfoPropPath => _dateInfoPropPath;

		protected override void PrepareData(
			BalanceImpactDataProcessingBaseDataPrep<CashBnkBalanceImpactI, ReconciledEntityDefStatus>.DataForCube prm)
		{
			// A null filter throws before the repository is resolved; the repository is looked up
			// again on each call.
			if (prm == null)
			{
				throw new ArgumentNullException(nameof (prm));
			}

			IocContainer.Get<IAccountBnkBalanceRepository>().PrepareImapactsForCube(BalTypeCashBnk.TransTp,
				prm.AccIds,
				prm.FromDate,
				prm.ToDate,
				prm.IsNotForAccIds,
				prm.Statuses);
		}

		#region fields

		private static readonly Expression<System.Func<CashBnkBalanceImpactI, object>> _datePropExpression =
			entity => entity.TrnDate;

		private static readonly PropertyPathInfo _dateInfoPropPath =
			new PropertyPathInfo(_datePropExpression);

		#endregion
	}
}

/*
 * Gives the balance engine expression-based paths to the date, account id and status of
 * BnkBalanceImpact2I records. It also prepares their data for the cube through the account balance
 * repository. The paths are static, so every instance shares the same objects, and each path is
 * built once when the type is first used. PrepareData rejects a null parameter and then calls
 * PrepareImapactsForCube2 for the book balance type.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class
		BnkBalanceImpact2DataProcessing : BalanceImpact2DataProcessingBase<BnkBalanceImpact2I, Account2Rec,
			ReconciledEntityDefStatus, BalTypeRec>
	{
		/// <summary>
		/// This must stay above _dateInfoPropPath, because static initializers run in text order
		/// and the path would otherwise be built from a null expression.
		/// </summary>
		private static readonly Expression<Func<BnkBalanceImpact2I, object>> _datePropExpression =
			entity => entity.TrnDate;

		private static readonly PropertyPathInfo _dateInfoPropPath =
			new PropertyPathInfo(_datePropExpression);

		public override Expression<Func<BnkBalanceImpact2I, object>> DatePropExpression
		{
			get { return _datePropExpression; }
		}

		public override PropertyPathInfo DateInfoPropPath
		{
			get { return _dateInfoPropPath; }
		}

		/// <summary>
		/// The cast tells the compiler which expression type to build, here a long account id
		/// reached through Acc.
		/// </summary>
		private static readonly PropertyPathInfo _accInfoPropPath = new PropertyPathInfo(
			(Expression<Func<BnkBalanceImpact2I, long>>) (a => a.Acc.Id));

		public override PropertyPathInfo AccInfoPropPath
		{
			get { return _accInfoPropPath; }
		}

		/// <summary>
		/// Status is typed as nullable, so the path can also cover records that have no status.
		/// </summary>
		private static readonly PropertyPathInfo _statusInfoPropPath = new PropertyPathInfo(
			(Expression<Func<BnkBalanceImpact2I, ReconciledEntityDefStatus?>>) (a => a.Status));

		public override PropertyPathInfo StatusInfoPropPath
		{
			get { return _statusInfoPropPath; }
		}

		protected override void PrepareData(
			BalanceImpactDataProcessingBaseDataPrep<BnkBalanceImpact2I, ReconciledEntityDefStatus>.DataForCube prm)
		{
			if (prm == null)
			{
				throw new ArgumentNullException("prm");
			}

			// The balance type is always BalTypeRec.BookTp, and every other argument is passed on
			// from prm unchanged.
			IocContainer.Get<IAccountBalanceRepository>().PrepareImapactsForCube2(BalTypeRec.BookTp,
				prm.AccIds, prm.FromDate, prm.ToDate, prm.IsNotForAccIds, prm.Statuses);
		}
	}
}

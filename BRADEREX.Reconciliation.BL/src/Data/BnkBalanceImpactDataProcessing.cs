/*
 * Gives the balance engine expression-based paths to the date, account id and status of
 * BnkBalanceImpactI records. It also prepares their data for the cube. Unlike its "2" counterpart,
 * its base class also takes BnkStatementBalanceImpactOrigin as a type argument. The paths are
 * static and shared by every instance. PrepareData rejects a null parameter and then calls
 * PrepareImapactsForCube for the book balance type.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkBalanceImpactDataProcessing : BalanceImpactDataProcessingBase<BnkBalanceImpactI, Account2Rec,
		BnkStatementBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeRec>
	{
		/// <summary>
		/// This is declared before _dateInfoPropPath because static initializers run in text order,
		/// and the path is built from this same expression.
		/// </summary>
		private static readonly Expression<Func<BnkBalanceImpactI, object>> _datePropExpression =
			entity => entity.TrnDate;

		private static readonly PropertyPathInfo _dateInfoPropPath =
			new PropertyPathInfo(_datePropExpression);

		public override Expression<Func<BnkBalanceImpactI, object>> DatePropExpression
		{
			get { return _datePropExpression; }
		}

		public override PropertyPathInfo DateInfoPropPath
		{
			get { return _dateInfoPropPath; }
		}

		/// <summary>
		/// The explicit cast sets the lambda's expression type to a long id reached through Acc.
		/// </summary>
		private static readonly PropertyPathInfo _accInfoPropPath = new PropertyPathInfo(
			(Expression<Func<BnkBalanceImpactI, long>>) (a => a.Acc.Id));

		public override PropertyPathInfo AccInfoPropPath
		{
			get { return _accInfoPropPath; }
		}

		/// <summary>
		/// Status is declared nullable in the expression, so records without a status still fit the
		/// path.
		/// </summary>
		private static readonly PropertyPathInfo _statusInfoPropPath = new PropertyPathInfo(
			(Expression<Func<BnkBalanceImpactI, ReconciledEntityDefStatus?>>) (a => a.Status));

		public override PropertyPathInfo StatusInfoPropPath
		{
			get { return _statusInfoPropPath; }
		}

		protected override void PrepareData(
			BalanceImpactDataProcessingBaseDataPrep<BnkBalanceImpactI, ReconciledEntityDefStatus>.DataForCube prm)
		{
			if (prm == null)
			{
				throw new ArgumentNullException("prm");
			}

			// This calls PrepareImapactsForCube, not the "2" variant, and always uses
			// BalTypeRec.BookTp, with the rest of the arguments taken from prm.
			IocContainer.Get<IAccountBalanceRepository>().PrepareImapactsForCube(BalTypeRec.BookTp,
				prm.AccIds, prm.FromDate, prm.ToDate, prm.IsNotForAccIds, prm.Statuses);
		}
	}
}

/*
 * Gives the GL balance-impact cube, whose base also takes the GL impact origin type, the property
 * paths for transaction date, account id and status. The paths are built once into static fields
 * and returned by the overriding properties. PrepareData forwards the cube parameters, together
 * with the book balance type, to PrepareImapactsForCube rather than the Cube2 variant.
 */
namespace BRADEREX.Reconciliation.BL.Data
{
    using BRADEREX.Reconciliation.BL.Setup;
    using System;
    using System.Linq.Expressions;

    using MiroLin.BL;
    using MiroLin.Tech.BL.BalanceEngine;

    public class GlBalanceImpactDataProcessing : BalanceImpactDataProcessingBase<GlBalanceImpactI, GlAccount2Rec, GlStatementBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeRec>
    {
        /// <summary>
        /// The date is kept both as an expression and as a path built from it, so both overrides
        /// point to TrnDate.
        /// </summary>
        private static readonly Expression<Func<GlBalanceImpactI, object>> _datePropExpression = entity => entity.TrnDate;
        private static readonly PropertyPathInfo _dateInfoPropPath = new PropertyPathInfo(_datePropExpression);
        private static readonly PropertyPathInfo _accInfoPropPath = new PropertyPathInfo((Expression<Func<GlBalanceImpactI, long>>)(a => a.Acc.Id));
        private static readonly PropertyPathInfo _statusInfoPropPath = new PropertyPathInfo((Expression<Func<GlBalanceImpactI, ReconciledEntityDefStatus?>>)(a => a.Status));

        public override Expression<Func<GlBalanceImpactI, object>> DatePropExpression { get { return _datePropExpression; } }

        public override PropertyPathInfo DateInfoPropPath { get { return _dateInfoPropPath; } }

        public override PropertyPathInfo AccInfoPropPath { get { return _accInfoPropPath; } }

        public override PropertyPathInfo StatusInfoPropPath { get { return _statusInfoPropPath; } }

        /// <summary>
        /// A null parameter is rejected. Account ids, date range, exclusion flag and statuses pass
        /// through unchanged.
        /// </summary>
        protected override void PrepareData(DataForCube prm)
        {
            if (prm == null) { throw new ArgumentNullException(nameof(prm)); }

            IocContainer.Get<IAccountBalanceGlRepository>().PrepareImapactsForCube(BalTypeRec.BookTp, prm.AccIds,
                prm.FromDate, prm.ToDate, prm.IsNotForAccIds, prm.Statuses);
        }
    }
}

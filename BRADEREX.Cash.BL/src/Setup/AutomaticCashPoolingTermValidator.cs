/*
 * Adds validation rules for cash pooling terms on top of the best-match validator. Currency is
 * required, and the tolerances, minimum transaction amounts and alignment amounts must each be
 * zero or more. The ordered check options must hold every CheckOptions value exactly once.
 * CheckExisting leaves terms without an accounts pool to the base and otherwise reports a clash
 * when another term uses the same pool.
 */
using System;
using System.Linq;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Validation;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using FastEnumUtility;

namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermValidator : BestMatchTriangleValidator<AutomaticCashPoolingTerm,Int64,Account2Cash>
    {
        #region Constructors
        public AutomaticCashPoolingTermValidator()
        {
            var set = Define(e => e.Currency)
                     .NotNullable();



            
            // The decimal 0m is boxed once and shared by all six comparisons.
            IComparable zeroVal = 0m;

            DefineComparison(e => e.DebitTolerance).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterOrEqualTo, zeroVal);
            DefineComparison(e => e.CreditTolerance).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterOrEqualTo, zeroVal);


            

            DefineComparison(e => e.MinTrAmountDebit).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterOrEqualTo, zeroVal);
            DefineComparison(e => e.MinTrAmountCredit).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterOrEqualTo, zeroVal);


            DefineComparison(e => e.AmountAlignmentDebit).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterOrEqualTo, zeroVal);
            DefineComparison(e => e.AmountAlignmentCredit).Compare(MiroLin.BL.Validation.CustomValidation.Core.Relation.GreaterOrEqualTo, zeroVal);

            var checkOptionsValues = FastEnum.GetValues<CheckOptions>();
            var checkOptionsNumber = checkOptionsValues.Count;
            // With N enum values, the list must have exactly N entries, each a defined value and
            // all distinct. With 4 values, [A,B,C,D] in any order passes, while [A,A,B,C] fails
            // because it has only 3 distinct entries.
            Define(e => e.CheckOptionsOrdered)
                .Satisfy(x => x.All(opt => checkOptionsValues.Contains(opt)) && x.Distinct().Count() == checkOptionsNumber)
                .And
                .SizeBetween(checkOptionsNumber, checkOptionsNumber);
        }
        #endregion Constructors

        #region protected methods
        protected override bool CheckExisting(AutomaticCashPoolingTerm entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // A term without a pool is checked for duplicates by the base best-match rules.
            if (entity.BankAccountsPool == null)
                return base.CheckExisting(entity);

            // The entity's own Id is excluded, so re-saving an existing term does not count
            // against itself. The result is true when another term already uses this pool.
            var res = IocContainer.Get<IRepository<AutomaticCashPoolingTerm, long>>()
                .Queryable
                .Any(x => x.BankAccountsPool.Id == entity.BankAccountsPool.Id && x.Id != entity.Id);
            return res;
        }
        #endregion protected methods
    }
}

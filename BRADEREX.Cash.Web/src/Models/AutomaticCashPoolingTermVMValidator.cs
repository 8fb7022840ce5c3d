/*
 * Sets up validation rules for the automatic cash pooling term view model in its constructor. Each
 * balance to retain must be zero or greater, and at most one of the two may be nonzero.
 */
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Web.Models.Validation;

namespace BRADEREX.Cash.Web.Models
{
    public class AutomaticCashPoolingTermVMValidator : ValidationDefEx<AutomaticCashPoolingTermVM>
    {
        #region constructors

        public AutomaticCashPoolingTermVMValidator()
        {
            // Zero passes this check, while a negative amount fails it.
            this.DefineComparison(vm => vm.DebitBalanceToRetain).Compare(Relation.GreaterOrEqualTo, decimal.Zero).
                WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);

            this.DefineComparison(vm => vm.CreditBalanceToRetain).Compare(Relation.GreaterOrEqualTo, decimal.Zero).
                WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);

            VMvalidation.ByForPresentationOnly(this.ValidateInstance,
                (AutomaticCashPoolingTermVM vm, IConstraintValidatorContext _) =>
                {
                    // Passes when either amount is zero: debit 100 with credit 0 passes, but debit
                    // 100 with credit 50 fails.
                    return
                        vm.DebitBalanceToRetain == decimal.Zero || vm.CreditBalanceToRetain == decimal.Zero;
                }
            ).WithMessage("DebitBalanceToRetain and CreditBalanceToRetain cannot be set at the same time");

        }
        #endregion
    }
}

/*
 * Validates payment transfer properties on top of the inherited transaction checks. It caps
 * Reference at 35 and Reasons at 140 characters, requires a transaction currency, and adds one
 * instance rule about the fee account. That rule keeps checking after a failure, so a single call
 * can report both fee-account errors.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using NHibernate.Validator.Engine;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BasePaymentTransferPropertiesValidator<TProperties>
        : TransactionPropertiesValidator<TProperties>
        where TProperties : PaymentTransferBaseProperties, new()
    {
        public BasePaymentTransferPropertiesValidator() : base(null)
        {
            Define(e => e.Reference).MaxLength(35);
            Define(e => e.Reasons).MaxLength(140);

            Define(e => e.TrnCcy).NotNullable();
            
            ValidateInstance.By((trn, validationContext) =>
            {
                var result = true;
                // A fee account is rejected when fees are not allocated or fall on the
                // beneficiary; for example, Beneficiary with any FeeAccID set fails.
                if ((trn.AllocationOfFees == AllocationOfFeesType.None || trn.AllocationOfFees == AllocationOfFeesType.Beneficiary)
                    && trn.FeeAccID != null)
                {
                    validationContext.AddInvalid(SR.ValidationErrFeeAccountIDShouldBeEmptyForNoneOrBeneficiaryAllocationOfFees);
                    result = false;
                }
                // A null FeeAccID passes, because the null-conditional yields null rather than
                // false; only a set identifier whose Main is false fails.
                if (trn.FeeAccID?.Main == false)
                {
                    validationContext.AddInvalid(SR.ValidationErrFeeAccountIDMain);
                    result = false;
                }
                return result;
            });
        }
    }
}

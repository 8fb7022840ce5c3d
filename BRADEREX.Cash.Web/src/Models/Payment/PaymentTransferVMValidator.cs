/*
 * Registers a presentation-only instance check on the payment transfer view model. A fee account
 * set without its ID is rejected, and the error is attached to the ID field.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation;
using MiroLin.Web.Models.Validation;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferVMValidator : ValidationDefEx<PaymentTransferVM>
    {
        public PaymentTransferVMValidator()
        {
            VMvalidation.ByForPresentationOnly<PaymentTransferVM>(
                ValidateInstance, (trn, ctx) =>
                {
                    var result = true;

                    // Only a present fee account with a null ID fails. Both null, or both set,
                    // pass.
                    if (trn.FeeAcc != null && trn.FeeAccID == null)
                    {
                        ctx.AddInvalid(SR.ValidationErrFeeAccountIDRequiredForNonEmptyFeeAccount,
                            (PaymentTransferVM t) => t.FeeAccID);
                        result = false;
                    }

                    return result;
                });
        }
    }
}

/*
 * Registers one instance-level rule for PaymentTransferTemplateParticipants that runs all three
 * checks before returning, so each failing condition adds its own message to the context instead
 * of stopping at the first. The debit and credit IDs must not be marked non-main, and the two
 * accounts must differ by Id.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Define the validation stratgies which are SPECIFIC to a 'PaymentTransferTemplateParticipants' object.
    /// </summary>
    public class PaymentTransferTemplateParticipantsValidator : ValidationDefEx<PaymentTransferTemplateParticipants>
    {
        public PaymentTransferTemplateParticipantsValidator()
        {
            base.ValidateInstance.By((PaymentTransferTemplateParticipants balTrnfr, NHibernate.Validator.Engine.IConstraintValidatorContext validationContext) =>
            {
                var valid = true;

                // debit IBAN - account
                if (balTrnfr.DebID?.Main == false)
                {
                    // Null-conditional access gives null rather than false when DebID is missing,
                    // so an absent ID passes; only a present ID with Main false fails, and CreID
                    // below works the same way.
                    validationContext.AddInvalid(SR.ValidationErrDebitAccountIDMain);
                    valid = false;
                }

                // credit IBAN - CP Account
                if (balTrnfr.CreID?.Main == false)
                {
                    validationContext.AddInvalid(SR.ValidationErrCreditAccountIDMain);
                    valid = false;
                }
                //if debit and credit accounts are equal
                if (balTrnfr.AccToDb != null && balTrnfr.AccToCr != null && balTrnfr.AccToCr.Id == balTrnfr.AccToDb.Id)
                {
                    // Runs only when both accounts are set, and compares by Id, so two separate
                    // objects with the same Id count as the same account.
                    validationContext.AddInvalid(SR.ValidationErrDebitAndCreaditAccountShouldNotBeEqual);
                    valid = false;
                }
                // valid starts true and is only ever set to false, so it is false if any of the
                // three checks failed.
                return valid;
            });
        }


    }
}

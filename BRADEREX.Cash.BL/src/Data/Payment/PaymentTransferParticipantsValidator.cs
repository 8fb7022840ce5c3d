/*
 * Validates a transfer's participants. The company must be set, and when both the credit account
 * and the bank account identifier are present, the identifier must belong to that account.
 */
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;
using NHibernate.Validator.Constraints;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferParticipantsValidator : PaymentTransferBaseParticipantsValidator<PaymentTransferParticipants, CounterPartyAccount,
        AccountCounterParty2Cash, BankAccountIdentifierCP>
    {
        public PaymentTransferParticipantsValidator()
        {
            Define(e => e.InPrty).NotNullable();
            ValidateInstance.By((balTrnfr, validationContext) =>
            {
                var isValid = true;
                // Compares ids. If the CreID Owner's id differs from AccToCr's id, an error is
                // reported on CreID. If either reference is null, the check is skipped.
                if (balTrnfr.AccToCr != null && balTrnfr.CreID != null && balTrnfr.AccToCr.Id != balTrnfr.CreID.Owner.Id)
                {
                    validationContext.AddInvalid<PaymentTransferParticipants, BankAccountIdentifierCP>(SR.ErrCreditAccountIdNotValid, p => p.CreID);
                    isValid = false;
                }
                return isValid;
            });
        }

    }
}

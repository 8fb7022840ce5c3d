/*
 * Checks the setup linked to a transfer's debit account until the transfer goes past Sending. It
 * covers the payment setup of the account's branch and owner, the debtor identifier, and the X-Eye
 * lock while sending. Every failure except the X-Eye one is reported against Participants.AccToDb.
 * All checks run, so the context collects every message.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.XEye;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public static class PaymentTransferBaseValidatorHelper
    {
        public static bool Validate<TParticipants, TProperties >(PaymentTransferBase<TParticipants, TProperties> trn,
            IConstraintValidatorContext validationContext) where TParticipants : PaymentTransferBaseParticipants, new()
            where TProperties : PaymentTransferBaseProperties, new()
        {
            if (trn == null) throw new ArgumentNullException(nameof(trn));
            if (validationContext == null) throw new ArgumentNullException(nameof(validationContext));

            // Statuses after Sending in enum order pass without checks.
            if (trn.LifecycleStatus > PaymentTransactionStatus.Sending)
                return true;

            // Without a debit account there is no setup to check: the participants' rule names the missing field.
            if (trn.Participants.AccToDb == null)
                return true;

            var res = true;

            // UnProxy is needed before the cast, because an NHibernate proxy would not cast to
            // Account.
            var acc = (Account)trn.Participants.AccToDb.Master.UnProxy();
            IEnumerable<IValidationResult> results;
            // Branch and owner are checked separately, so both can add messages.
            if (!PaymentSetupValidatorsHelper.IsPaymentSetupValid(acc.Branch, out results))
            {
                validationContext.AddInvalidLinkedSetup(results, acc.Branch, "Participants.AccToDb");
                res = false;
            }
            if (!PaymentSetupValidatorsHelper.IsPaymentSetupValid(acc.AccOwner, out results))
            {
                validationContext.AddInvalidLinkedSetup(results, acc.AccOwner, "Participants.AccToDb");
                res = false;
            }
            var id = trn.Participants.DebID;
            // A separate context collects the identifier validator's messages so they can be
            // relinked to the account.
            var ctx = new ConstraintValidatorContext(string.Empty, string.Empty);
            if (id != null && !new PaymentBankAccountIdentifierValidator().IsValid(id, ctx))
            {
                validationContext.AddInvalidLinkedSetup(ctx.InvalidMessages, acc, "Participants.AccToDb");
                res = false;
            }
            // Only a transfer in Sending is rejected when IsUseLocked reports true for its X-Eye
            // state.
            if (trn.LifecycleStatus == PaymentTransactionStatus.Sending && trn.XEyeState.IsUseLocked())
            {
                validationContext.AddInvalid("Transfer X-Eye state inappropriate.", nameof(trn.XEyeState));
                res = false;
            }

            return res;
        }
    }
}

/*
 * Derives the dependent fields of a payment transfer template from its debit and credit sides. The
 * debit side runs first: the debit account is loaded from its identifier and then supplies the
 * transaction currency and the ordering party. The credit side mirrors it. The credit identifier
 * is derived from the incoming credit account, that account is reloaded from the identifier, and
 * the countervalue currency and beneficiary are taken from it. Unlike the transfer initializer,
 * the debit identifier is never derived from the account here; the derivation only runs the other
 * way round.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityInitialization;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class InitializablePaymentTransferTemplateBL : InitializableEntityBLBase<PaymentTransferTemplate, int>
    {
        protected override void InitializeImpl(PaymentTransferTemplate entity, bool isEntityTransient,
            IList<string> dirtyProps)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Participants.AccToDb,
                "Participants.AccToDb",
                isEntityTransient, dirtyProps))
            {
                // With no debit identifier the account is cleared. That in turn makes TrnCcy null
                // in the next step if TrnCcy is initialized too.
                entity.Participants.AccToDb = entity.Participants.DebID == null
                    ? null
                    : IocContainer.Get<IRepository<Account2Cash, long>>()
                        .Get(entity.Participants.DebID.Owner.Id);
            }

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Properties.TrnCcy,
                "Properties.TrnCcy",
                isEntityTransient, dirtyProps))
            {
                entity.Properties.TrnCcy = entity.Participants.AccToDb?.Master.Currency;
            }

            // The countervalue amount is reset to the transaction amount. For example, TrnAmount
            // 250 with CntrvAmount 0 becomes 250. When the two already match, the helper is not
            // consulted at all.
            if (entity.Properties.CntrvAmount != entity.Properties.TrnAmount && InitializableBLHelper.IsPropertyToBeInitialized(entity.Properties.CntrvAmount,
                "Properties.CntrvAmount",
                isEntityTransient, dirtyProps))
            {
                entity.Properties.CntrvAmount = entity.Properties.TrnAmount;
            }

            // The ordering party is only derived when a debit account exists, so a missing account
            // leaves InPrty as it was rather than clearing it.
            if (entity.Participants.AccToDb != null &&
                InitializableBLHelper.IsPropertyToBeInitialized(entity.Participants.InPrty,
                "Participants.InPrty", isEntityTransient,
                dirtyProps))
            {
                entity.Participants.InPrty = entity.Participants.AccToDb.Master.AccOwner;
            }

            // Captured before AccToCr is reinitialized, so CreID is derived
            // from the credit account as it stood on entry.
            AccountCounterParty2Cash creditAcc = entity.Participants.AccToCr;

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Participants.CreID,
                "Participants.CreID", isEntityTransient,
                dirtyProps))
            {
                entity.Participants.CreID =
                    PaymentBLHelper.GetAccountIdentifier<BankAccountIdentifierCP, CounterPartyAccount>(creditAcc?.Master.Id);
            }

            var creditAccountIdentifier = entity.Participants.CreID;

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Participants.AccToCr,
                "Participants.AccToCr",
                isEntityTransient, dirtyProps))
            {
                // This uses the identifier just set above, so AccToCr follows the new CreID; a
                // null identifier clears the credit account.
                entity.Participants.AccToCr = creditAccountIdentifier != null
                    ? IocContainer.Get<IRepository<AccountCounterParty2Cash, long>>()
                        .Get(creditAccountIdentifier.Owner.Id)
                    : null;
            }

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Properties.CntrvCcy,
                "Properties.CntrvCcy",
                isEntityTransient, dirtyProps))
            {
                // The countervalue currency and, below, the beneficiary both come from the
                // reloaded credit account, and both become null without one.
                entity.Properties.CntrvCcy = entity.Participants.AccToCr?.Master.Currency;
            }

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Participants.BenPrty,
                "Participants.BenPrty",
                isEntityTransient, dirtyProps))
            {
                entity.Participants.BenPrty = entity.Participants.AccToCr?.Master.AccOwner;
            }
        }
    }
}

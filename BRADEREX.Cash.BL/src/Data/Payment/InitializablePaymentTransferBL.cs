/*
 * Initializes a PaymentTransfer in two stages. Initialize runs the base initialization and then,
 * only when IsCreOccPrty is set, makes sure a Setup exists and copies CreOccPrty into it with the
 * global mapper. InitializeImpl derives properties in a fixed order: DbFlBdCd, then InPrty from
 * the debit account, then CreID and AccToCr from each other, then BenPrty, and finally the rate
 * properties. PaymentTransferCountervalueCalculator supplies the currency test those rates rely
 * on.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using Core = MiroLin.BL;
using CoreTech = MiroLin.Tech.BL.RecEngine;
using CoreInitializationEntity = MiroLin.Tech.BL.EntityInitialization;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class InitializablePaymentTransferBL : InitializablePaymentTransferBaseBL<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties, CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP>
    {
        public override void Initialize(PaymentTransfer entity, bool? isEntityTransient = null)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            base.Initialize(entity, isEntityTransient);

            // When IsCreOccPrty is false, Setup is left untouched here; the repository removes it
            // on save.
            if (!entity.IsCreOccPrty) return;

            // An existing Setup is reused, so the mapping below overwrites its values instead of
            // replacing the record.
            entity.Setup = entity.Setup ?? Core.IocContainer.Get<Core.IRepository<PaymentTransferBaseSetup, long>>().CreateNewTemplate();

            // The direction is CreOccPrty to Setup; MapOccationalCounterpartyWithAccount in the
            // repository maps Setup back into CreOccPrty on load.
            Core.IocContainer.Get<Core.IMapperHelper>().GlobalMapper.Map(entity.CreOccPrty, entity.Setup);
        }

        protected override void InitializeImpl(PaymentTransfer entity, bool isEntityTransient, IList<string> dirtyProps)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            base.InitializeImpl(entity, isEntityTransient, dirtyProps);

            // The imported flag is recomputed only for transient entities whose origin is
            // Imported: it becomes true when the import supplied a DbFlBdCd value.
            if (isEntityTransient && (CoreTech.BaseOriginContainer)entity.Properties.Origin == StatementOriginCash.Imported)
            {
                entity.Properties.DbFlBdCdIsImported = entity.Properties.DbFlBdCd != null;
            }

            // Without the flag, DbFlBdCd is overwritten from the transaction type's DbBudg, or set
            // to null when there is no Type, so only an imported value survives re-initialization.
            if (!entity.Properties.DbFlBdCdIsImported)
            {
                entity.Properties.DbFlBdCd = entity.GeneralInfo.Type?.DbBudg;
            }

            if (CoreInitializationEntity.InitializableBLHelper.IsDependentPropertyToBeInitialized(entity.Participants.InPrty, "Participants.InPrty", "Participants.AccToDb", isEntityTransient, dirtyProps))
            {
                entity.Participants.InPrty = entity.Participants.AccToDb?.Master.AccOwner;
            }

            // accToCr holds the credit account as it was on entry and feeds both the CreID
            // derivation and the check on whether AccToCr itself is to be initialized.
            var accToCr = entity.Participants.AccToCr;

            if (CoreInitializationEntity.InitializableBLHelper.IsDependentPropertyToBeInitialized(entity.Participants.CreID, "Participants.CreID", "Participants.AccToCr", isEntityTransient, dirtyProps))
            {
                entity.Participants.CreID = PaymentBLHelper.GetAccountIdentifier
                    <BankAccountIdentifierCP, CounterPartyAccount>(accToCr?.Master.Id);
            }

            // CreID and AccToCr are derived from each other. When AccToCr is given, CreID follows
            // it; when AccToCr needs initializing, it is loaded by the Id of CreID's owner without
            // eager loading, or left null when there is no owner.
            if (CoreInitializationEntity.InitializableBLHelper.IsPropertyToBeInitialized(accToCr, "Participants.AccToCr", isEntityTransient, dirtyProps))
            {
                var cp = entity.Participants.CreID?.Owner;
                entity.Participants.AccToCr = cp != null ? Core.IocContainer.Get<Core.IRepository<AccountCounterParty2Cash, long>>().Get(cp.Id, Core.EagerLoadingMode.None) : null;
            }

            // This must come after the AccToCr step, because BenPrty reads the account that step
            // may have just loaded.
            if (CoreInitializationEntity.InitializableBLHelper.IsDependentPropertyToBeInitialized(entity.Participants.BenPrty, "Participants.BenPrty", "Participants.AccToCr", isEntityTransient, dirtyProps))
            {
                entity.Participants.BenPrty = entity.Participants.AccToCr?.Master.AccOwner;
            }

            // Rates are set last so that they see the final accounts.
            new PaymentTransferCountervalueCalculator(entity).SetRateProperties(isEntityTransient, dirtyProps, true);
        }
    }

    internal class PaymentTransferCountervalueCalculator : PaymentTransferBaseCountervalueCalculator<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties, CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP>
    {
        public PaymentTransferCountervalueCalculator(PaymentTransfer source) : base(source)
        {
            
        }

        protected override bool IsCurrencyConversionNeeded()
        {
            // Conversion is needed when the account currency Id differs from the transaction
            // currency Id. For example, 5 and 5 give false, and 5 and null give true. When both
            // are null, no conversion is done.
            return Account?.Currency?.Id != TrnCcy?.Id;
        }
    }
}

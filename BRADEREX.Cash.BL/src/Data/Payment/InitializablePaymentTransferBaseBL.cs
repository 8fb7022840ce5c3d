/*
 * Fills in derived fields of a payment transfer during initialization. Initialize rejects a null
 * entity and skips entities that are not editable. Otherwise it hands off to the base initializer.
 * InitializeImpl keeps the debit account identifier, the debit account and the transaction
 * currency consistent with each other. Each step reads what the previous one may have just
 * written, so the order DebID, AccToDb, TrnCcy matters.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityInitialization;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class InitializablePaymentTransferBaseBL<T, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier> : InitializableEntityBLBase<T, long>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        /// <summary>
        /// Prefixes that build the dotted property paths, such as "Participants.DebID", which are
        /// passed to the helper together with dirtyProps.
        /// </summary>
        protected const string PROPERTIES = "Properties.";
        protected const string PARTICIPANTS = "Participants.";
        
        public override void Initialize(T entity, bool? isEntityTransient = null)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // A non-editable entity is left untouched: returning here means none of its derived
            // fields are rewritten.
            if (!entity.IsEditable())
            {
                return;
            }

            base.Initialize(entity, isEntityTransient);
        }

        protected override void InitializeImpl(T entity, bool isEntityTransient, IList<string> dirtyProps)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            Account2Cash paymentAccount = entity.Participants.AccToDb;

            // DebID is derived only when a debit account is present, from the id of that account's
            // master. The helper gets both paths, dirtyProps and the transient flag to decide
            // whether to derive it.
            if ((paymentAccount != null) && InitializableBLHelper.IsDependentPropertyToBeInitialized(
                entity.Participants.DebID, PARTICIPANTS + "DebID", PARTICIPANTS + "AccToDb", isEntityTransient,
                dirtyProps))
            {
                entity.Participants.DebID =
                    PaymentBLHelper.GetAccountIdentifier<BankAccountIdentifierC, Account>(paymentAccount.Master.Id);
            }

            // This is read after the step above, so a freshly derived DebID is the one used to
            // look up AccToDb.
            BankAccountIdentifierC accIdentifier = entity.Participants.DebID;

            if (InitializableBLHelper.IsDependentPropertyToBeInitialized(entity.Participants.AccToDb,
                PARTICIPANTS + "AccToDb", PARTICIPANTS + "DebID",
                isEntityTransient, dirtyProps))
            {
                // A null identifier clears AccToDb; otherwise the account is loaded by the id of
                // the identifier's owner.
                entity.Participants.AccToDb = (accIdentifier == null)
                    ? null
                    : IocContainer.Get<IRepository<Account2Cash, long>>().Get(accIdentifier.Owner.Id);
            }

            if (InitializableBLHelper.IsPropertyToBeInitialized(entity.Properties.TrnCcy,
                PROPERTIES + "TrnCcy",
                isEntityTransient, dirtyProps))
            {
                // This yields null when there is no debit account.
                entity.Properties.TrnCcy = entity.Participants.AccToDb?.Master.Currency;
            }
        }
    }
}

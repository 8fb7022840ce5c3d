/*
 * Creates and keeps up to date the debit cash flow of a payment transfer, and cancels transfers
 * that were already sent. The sync path and the create path both end in UpdateDebitCashFlow. It
 * fills the flow through the virtual InitializeDebitCashFlow and SetCashFlowDates, attaches the
 * flow when the transfer has no debit flow, and saves it through the cash-flow repository unless
 * skipUpdate is set. Cancelling marks the existing flows Actual and adds a reversing flow with
 * negated amounts. The batch form loads transfers by id, rejects those not in Sent status or still
 * being sent, and updates the rest inside one session transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Базовый класс для перевода с BL типом,
    /// где приставка BL означает Balancing Logic то есть связанный с бухечетом
    /// </summary>
    /// <typeparam name="T">Тип трпернзакции (обсолетное) </typeparam>
    /// <typeparam name="TParticipants">Участники операции</typeparam>
    /// <typeparam name="TProperties">Атрибуты операции</typeparam>
    public abstract class PaymentTransferBaseBL<T, TParticipants, TProperties> : TransactionCashFlowsGeneratorBL<T, PaymentTransferGeneralInfo, CashTransactionType>, IPaymentTransferBaseBL<T>
        where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        /// <summary>
        /// The lazy repository is resolved on first access, and later accesses return that same
        /// instance.
        /// </summary>
        protected IPaymentTransferBaseRepository<T, TParticipants, TProperties> TrnRepository
        {
            get { return TrnRepo.Value; }
        }

        protected PaymentTransferBaseBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IPaymentTransferBaseRepository<T, TParticipants, TProperties>> trnRepo)
            : base(cashFlowRepo)
        {
            TrnRepo = trnRepo;
        }


        private Lazy<IPaymentTransferBaseRepository<T, TParticipants, TProperties>> TrnRepo { get; set; }

        public override void InitClonedImpl(T entity, T clonedEntity)
        {

        }

        /// <summary>
        /// Returns a new list of the entity's changed property names as reported by the session
        /// helper, so callers may modify it.
        /// </summary>
        protected List<string> GetDirtyProperties(T entity)
        {
            // Dirty property names are read for the given entity on every call.
            var res = IocContainer.Get<ISessionHelper>().GetDirtyPropNames(entity).ToList();

            return res;
        }

        /// <summary>
        /// Before the generic sync, a transfer in Sent status has each flow that is not yet Actual
        /// raised to Confirmed, and Actual flows keep their status. Fee flows are not touched here.
        /// </summary>
        public override void SyncCashFlows(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (entity.LifecycleStatus == PaymentTransactionStatus.Sent)
            {
                foreach (CashFlow cashFlow in entity.CashFlows)
                {
                    if (cashFlow.Status != CashFlowStatus.Actual)
                    {
                        cashFlow.Status = CashFlowStatus.Confirmed;
                    }
                }
            }

            base.SyncCashFlows(entity);
        }

        /// <summary>
        /// The debit flow is chosen before the update so that an existing flow is refreshed in
        /// place instead of being duplicated.
        /// </summary>
        public override void SyncCashFlowsImpl(T entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // A debit flow whose account resolves through GetAccount is preferred, then a debit
            // flow with no account (never an interco flow). Only when there is none is a new
            // flow built.
            CashFlow debitFlw = entity.CashFlows.FirstOrDefault(cf => cf.IsDebit && cf.Account?.GetAccount() != null)
                ?? entity.CashFlows.FirstOrDefault(cf => cf.IsDebit && cf.Account?.GetIntercoAccount() == null) ?? new CashFlow();

            UpdateDebitCashFlow(entity, debitFlw, skipUpdate);
        }
        /// <summary>
        /// The transaction date always comes from the transfer. The value date is copied only from
        /// another flow on the same side that has a non-interco account, and otherwise it is left
        /// as it is.
        /// </summary>
        protected virtual void SetCashFlowDates(T entity, CashFlow flow)
        {
            if (flow == null)
            {
                throw new ArgumentNullException("flow");
            }

            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            
            flow.TrnDate = entity.Properties.TrnDate;
            var otherFlow = entity.CashFlows.FirstOrDefault(cf => cf.Id != flow.Id && cf.IsDebit == flow.IsDebit && cf.Account != null && cf.Account.GetIntercoAccount() == null);
            if (otherFlow != null)
            {
                flow.ValueDate = otherFlow.ValueDate;
            }
        }

        /// <summary>
        /// If any debit flow already exists, nothing changes. Otherwise the new flow is added
        /// first, so the Any check in UpdateDebitCashFlow finds it and does not add it again. The
        /// method returns true in both branches.
        /// </summary>
        public override bool CreateCashFlowsImpl(T entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            var trnCashFlows = entity.CashFlows;

            var flw = trnCashFlows.FirstOrDefault(cf => cf.IsDebit);
            if (flw != null)
            {
                return true;
            }
            flw = new CashFlow();
            trnCashFlows.Add(flw);

            UpdateDebitCashFlow(entity, flw, skipUpdate);
            return true;
        }

        /// <summary>
        /// Заполняет атрибуты дебетового потока
        /// </summary>
        protected virtual void InitializeDebitCashFlow(T entity, CashFlow debitFlw)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            if (debitFlw == null)
            {
                throw new ArgumentNullException("debitFlw");
            }
            // Account, amounts and currency are overwritten from the transfer on each call, while
            // flow code and description are only defaulted when empty.
            debitFlw.Account = entity.Participants.AccToDb;
            debitFlw.FlowCode = debitFlw.FlowCode == null ? entity.GeneralInfo.Type.DbFlow : debitFlw.FlowCode;
            debitFlw.IsDebit = true;
            // Amount receives the counter-value amount, and TrnAmount the amount in the
            // transaction currency.
            debitFlw.Amount = entity.Properties.CntrvAmount;
            debitFlw.TrnAmount = entity.Properties.TrnAmount;
            debitFlw.TrnCurrency = entity.Properties.TrnCcy;
            debitFlw.Description = debitFlw.Description ?? entity.GeneralInfo.Description;
            SetCashFlowDates(entity, debitFlw);
        }

        /// <summary>
        /// The flow is filled before it is attached and saved. With skipUpdate true, the changes
        /// stay in memory only.
        /// </summary>
        protected virtual void UpdateDebitCashFlow(T entity, CashFlow debitFlw, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            if (debitFlw == null)
            {
                throw new ArgumentNullException("debitFlw");
            }
            InitializeDebitCashFlow(entity, debitFlw);

            // The flow is attached only when the transfer has no debit flow at all, so a flow that
            // is already in the collection is not added twice.
            if (!entity.CashFlows.Any(cf => cf.IsDebit))
            {
                entity.CashFlows.Add(debitFlw);
            }

            if (!skipUpdate)
                CashFlowRepository.Update(debitFlw);
        }

        /// <summary>
        /// Adds a reversing flow inside the Edit modification context. The supplied or new flow is
        /// added to the transfer and filled by initializeFlow. Its amounts are then negated, it is
        /// marked Actual with the cancellation text, and it is saved at once. The same text becomes
        /// the transfer's Warnings.
        /// </summary>
        protected void CancelSentTransfer(T entity, Action<T, CashFlow> initializeFlow, Func<CashFlow> getCashFlow = null)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            if (initializeFlow == null)
            {
                throw new ArgumentNullException("initializeFlow");
            }
            using (IocContainer.Get<IOprnContext>()
                .AddContext(TransactionModificationContext.Edit))
            {
                var cancelDescription = SR.SendingCanceledManually;

                var flw = getCashFlow?.Invoke() ?? new CashFlow();

                entity.CashFlows.Add(flw);
                initializeFlow(entity, flw);

                // Negation makes the reversal cancel the original, for example a debit of 100
                // becomes -100. CloneImpl in the repository drops negative-amount flows from
                // clones.
                flw.Amount = -flw.Amount;
                flw.TrnAmount = -flw.TrnAmount;

                flw.Status = CashFlowStatus.Actual;
                flw.Description = cancelDescription;

                CashFlowRepository.Update(flw);

                entity.Warnings = cancelDescription;
            }
        }
        /// <summary>
        /// Marks every flow and each of its fees Actual with the cancellation text, then adds the
        /// reversing debit flow through the overload above, using InitializeDebitCashFlow. Adding
        /// the reversal after the loop keeps the collection unchanged while it is being enumerated.
        /// </summary>
        public virtual void CancelSentTransfer(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            using (IocContainer.Get<IOprnContext>()
                .AddContext(TransactionModificationContext.Edit))
            {
                var cancelDescription = SR.SendingCanceledManually;

                foreach (CashFlow parentFlow in entity.CashFlows)
                {
                    parentFlow.Status = CashFlowStatus.Actual;
                    parentFlow.Description = cancelDescription;

                    foreach (CashFlow childFlow in parentFlow.Fees)
                    {
                        childFlow.Status = CashFlowStatus.Actual;
                        childFlow.Description = cancelDescription;
                    }
                }
            }

            CancelSentTransfer(entity, InitializeDebitCashFlow);
        }

        /// <summary>
        /// Each rejected transfer gets one message in errs, keyed by its id, and is removed from
        /// the list to save. The others are set to SendingCanceled, cancelled, and updated
        /// together.
        /// </summary>
        public virtual void CancelSentTransfers(long[] ids, out Dictionary<long, string> errs)
        {
            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }
            var trnList = TrnRepository.GetByIds(ids).ToList();
            var errsDic = new Dictionary<long, string>();
            using (IocContainer.Get<IOprnContext>()
                    .AddContext(XEyeTicketStatus.None))
            {
                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                {
                    // The loop runs over a copy because rejected transfers are removed from
                    // trnList inside it.
                    foreach (var trn in trnList.ToArray())
                    {
                        if (trn.LifecycleStatus != PaymentTransactionStatus.Sent)
                        {
                            errsDic.Add(trn.Id, SR.ErrWrongStatusForSentTransferCancelation);
                            trnList.Remove(trn);
                            continue;
                        }
                        // A Sent transfer whose notes equal the text form of the Sending status
                        // counts as still being sent and is rejected.
                        if (string.CompareOrdinal(trn.AdditionalInfo.Notes, PaymentTransactionStatus.Sending.ToStringEnumVal()) == 0)
                        {
                            errsDic.Add(trn.Id, SR.ErrTransactionSendingIsInProgress);
                            trnList.Remove(trn);
                            continue;
                        }
                        trn.LifecycleStatus = PaymentTransactionStatus.SendingCanceled;
                        CancelSentTransfer(trn);
                    }
                    using (IocContainer.Get<IOprnContext>().AddContext("TransactionStatusEdit"))
                    {
                        TrnRepository.Update(trnList);
                    }
                });
            }
            // errs receives a copy of the collected messages and is empty when every transfer was
            // cancelled.
            errs = new Dictionary<long, string>(errsDic);
        }
    }
}

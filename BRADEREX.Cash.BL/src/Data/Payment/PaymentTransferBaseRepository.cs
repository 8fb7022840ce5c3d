/*
 * Saves payment transfers. Entities are initialised before saving, and a new or changed setup is
 * written before the transfer itself. Cloning copies the cash flows, resets the sending state and
 * drops reversing flows. Optional validation, the warning-level checks on top of the mandatory
 * ones, can run for one transfer or a batch. New templates and empty entities both pass through
 * the overridable InitTransaction hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Базовый репозиоторий для перевода с BL типом,
    /// где приставка BL означает Balancing Logic то есть связанный с бухечетом
    /// </summary>
    /// <typeparam name="T">Тип трпернзакции (обсолетное) </typeparam>
    /// <typeparam name="TParticipants">Участники операции</typeparam>
    /// <typeparam name="TProperties">Атрибуты операции</typeparam>
    public class PaymentTransferBaseRepository<T, TParticipants, TProperties> :
        TransactionCashFlowsGeneratorRepository<T, long>, IPaymentTransferBaseRepository<T, TParticipants, TProperties>
        where T : PaymentTransferBase<TParticipants, TProperties>, new()
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        /// <summary>
        /// Derived repositories can override this to preset fields of newly created transfers, and
        /// it does nothing at this level.
        /// </summary>
        protected virtual void InitTransaction(T trn)
        { 
            
        }

        /// <summary>A transfer saved from its card gets what the card leaves to the server (the debit identifier, the
        /// transaction currency of the debit account) before its flows are made and it is validated.</summary>
        protected override void BeforeUpdate(T entity, bool isNew)
        {
            IocContainer.Get<MiroLin.Tech.BL.EntityInitialization.IInitializableEntityBL<T, long>>().Initialize(entity, isNew);
        }

        /// <summary>
        /// The base clone copies cash flows because IsRelationClonable admits CashFlows. The clone
        /// then loses its reference, setup, batch, banking state, warnings and sending data, gets a
        /// new origin, and starts in ToComplete.
        /// </summary>
        protected override T CloneImpl(T entity)
        {
            var clone = base.CloneImpl(entity);

            clone.Properties.Reference = null;
            clone.Properties.Origin = new PaymentTransferCashFlowOrigin(3);
            clone.Setup = null;
            clone.BankingBatch = null;
            clone.BankingStatus = null;
            clone.LifecycleStatus = BRADEREX.Cash.BL.Setup.Payment.PaymentTransactionStatus.ToComplete;
            clone.Warnings = null;
            clone.SentBy = null;
            clone.SendingDateTime = null;


            // The loop runs over a copy so that flows can be removed. Negative-amount flows, such
            // as cancellation reversals, are dropped, and each kept flow restarts as Confirmed and
            // not reconciled. For example, flows of 100 and -100 leave a single Confirmed flow of
            // 100.
            foreach (var cf in clone.CashFlows.ToList())
            {
                if (cf.Amount < 0)
                {
                    clone.CashFlows.Remove(cf);
                }
                else
                {
                    cf.Status = CashFlowStatus.Confirmed;
                    cf.RecState = ReconciledEntityState.NotReconciled;
                }
            }

            return clone;
        }

        /// <summary>
        /// Returns all vlidation errors (like strict (mandatory) validation errors) + optional ones
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public IEnumerable<IValidationResult> ValidateOptional(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The tags depend on whether the entity is still transient, so new and saved transfers
            // may be checked against different rules.
            var isTransient = Ses.IsEntityTransient(entity);
            var tags = GetValidationTags(entity, isTransient).ToArray();
            var manager = GetValidationManager(entity.GetType(), typeof(long)) as IEntityValidationManager<BalancingTransfer, long>;

            // A manager of any other kind makes the call throw instead of returning no results.
            if (manager == null)
            {
                throw new InvalidOperationException("Wrong validation manager fir type=" + entity.GetType().Name + ". it is null or do not implement IEntityValidationManager<BalancingTransfer, long>");
            }
            return manager.ValidateOptional(entity, tags);
        }

        /// <summary>
        /// Every entity is validated before deciding, even after the first failure. The result is
        /// true only when no entity yields any result, so an empty sequence gives true.
        /// </summary>
        public bool IsOptionalValid(IEnumerable<T> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            var resultList = new List<IValidationResult>();
            foreach (T entity in entities)
            {
                resultList.AddRange(ValidateOptional(entity));
            }

            return resultList.Count == 0;
        }

        public override T CreateNewTemplate()
        {
            var trn = base.CreateNewTemplate();
            InitTransaction(trn);
            return trn;
        }

        public override T CreateEmptyEntity()
        {
            var trn=base.CreateEmptyEntity();
            InitTransaction(trn);
            return trn;
        }

        /// <summary>
        /// Adds the CashFlows relation to those the base allows CloneImpl to copy. A null relation
        /// throws.
        /// </summary>
        protected override bool IsRelationClonable(EntityMapMetaDataRel rel)
        {
            if (rel != null)
            {
                return rel.PropertyName == "CashFlows" || base.IsRelationClonable(rel);
            }
            throw new ArgumentNullException("rel");
        }

        protected override T SaveOrUpdateImpl(T entity)
        {
            // The setup repository is wrapped in a Lazy so it is resolved only if a setup actually
            // has to be written.
            var setupRepo = new Lazy<IRepository<PaymentTransferBaseSetup, long>>(IocContainer.Get<IRepository<PaymentTransferBaseSetup, long>>);
            SaveTransactionSetupData(entity, setupRepo);

            // The setup is saved ahead of the transfer that refers to it.
            return base.SaveOrUpdateImpl(entity);
        }

        protected virtual void SaveTransactionSetupData(T entity, Lazy<IRepository<PaymentTransferBaseSetup, long>> setupRepo)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            if (setupRepo == null)
            {
                throw new ArgumentNullException("setupRepo");
            }

            // Only a setup that is new or has pending changes is written, so a missing or
            // unchanged setup causes no update.
            if (entity.Setup != null)
            {
                // The cast requires the registered session helper to be the concrete
                // SessionHelper.
                var sh = (SessionHelper)IocContainer.Get<ISessionHelper>();
                if (sh.IsEntityDirty(entity.Setup) || sh.IsEntityTransient(entity.Setup))
                {
                    setupRepo.Value.Update(entity.Setup);
                }
            }
        }
    }
}

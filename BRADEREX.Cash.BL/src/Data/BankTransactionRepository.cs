/*
 * Persists bank transactions, and runs every save and delete through
 * RedisLockManager.ExecuteLocked keyed on the transaction's account. When an existing entry is
 * saved, SaveOrUpdateImpl sorts its changed properties into amount, dimension and miscellaneous
 * OriginFlags. It detaches the entry from its reconciliation results if the account changed,
 * applies balance impacts, and copies the amount into linked reconciliation results before the
 * base save. An active balance-modification or reconciliation context turns off the flagging and
 * the result syncing. Before a delete, the entry is removed from every result that holds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    // ReSharper disable once UnusedMember.Global - needed to register repository in DI
    public class BankTransactionRepository
        : StatementRepository<BankTransaction, long, Account2Cash, AccountBaseCompany, RcnBnkFlowResult, RcnBnkFlow2Bnk,
            BankTransactionOrigin, CashAllowEntriesBeforeInitialBalanceSetting,
            CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting,
            CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>
    {
        
        /// <summary>
        /// The balance repository is wrapped in a new Lazy, so it is resolved only when the base
        /// class first reads the impacts object, not when this repository is built.
        /// </summary>
        public BankTransactionRepository(
            Lazy<IRepositoryExtended<RcnBnkFlowResult,long>> resRepo,
            Lazy<IAccountBnkBalanceRepository> balanceRepo) : base(resRepo, new Lazy<IAccountBalanceImpacts<BankTransaction, long>>(() => balanceRepo.Value))
        {
        }
        
        protected override BankTransaction SaveOrUpdateImpl(BankTransaction entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            // The lock call takes an action, so the saved entity is passed out through this
            // captured variable.
            var res = default(BankTransaction);
            // Everything below, including flag calculation and result updates, runs under a lock
            // on entity.Account with a 100 spin delay, a 5000 expiry and at most 300 queued
            // threads. The description is built lazily from localized labels and the account
            // master code, in the form Account (Code = 'X').
            RedisLockManager.ExecuteLocked(()=>
            {
                var isBalanceContextActive = OperationCtx.IsContextActiveByType(typeof(BalanceModificationContext));
                var isReconciliationCtxActive = entity.IsReconciliationContextActive();
                // A transient entity has not been persisted yet, so new entries skip flagging and
                // result syncing and only get balance impacts.
                var isAlreadyExists = !Ses.IsEntityTransient(entity);
                if (isAlreadyExists)
                {
                    // When only audit-excluded properties changed, the entity is saved at once,
                    // skipping flags, balance impacts and result syncing.
                    if (entity.IsOnlyAuditExcludedPropertiesDirtyCheck())
                    {
                        res = base.SaveOrUpdateImpl(entity);
                        return;
                    }
                    // Memoized so that DirtyPropertiesNames runs once, even though it is read
                    // several times below and again inside OnEntryWithResEdit.
                    Func<IReadOnlyCollection<string>> dirtyProps = CacheHelper.MemoizeLocal(() => DirtyPropertiesNames(entity));
                    // Only non-manual entries edited outside both contexts, with at least one
                    // dirty property, receive edit flags.
                    if (entity.Origin != StatementOriginCash.ManualCreated && !isReconciliationCtxActive &&
                        !isBalanceContextActive &&
                        dirtyProps().Count != 0)
                    {
                        if (dirtyProps().Any(x => Array.IndexOf(_ammountPropsName, x) != -1))
                            entity.OriginFlags |= OriginFlags.EditedAmt;
                        if (dirtyProps().Any(x => Array.IndexOf(_dimsPropsName, x) != -1))
                            entity.OriginFlags |= OriginFlags.EditedDims;
                        // Anything in neither list counts as a miscellaneous edit. For example,
                        // dirty {TrnDate, a property in neither list} sets EditedDims and
                        // EditedMisc but not EditedAmt.
                        if (dirtyProps().Except(_ammountPropsName).Except(_dimsPropsName).Any())
                            entity.OriginFlags |= OriginFlags.EditedMisc;

                        // Flags are only OR-ed in, so they build up across saves, and NotEdited is
                        // cleared whenever this block runs.
                        entity.OriginFlags &= ~OriginFlags.NotEdited;
                    }
                    // Gives an entry that is already reconciled a chance to drop its results when
                    // its account changed.
                    if (entity.Results.Count > 0 && !isBalanceContextActive)
                        OnEntryWithResEdit(entity, dirtyProps);
                }
                // Runs for new and existing entries alike, after flags and result detachment are
                // settled.
                DoImpactOnEntryEdit(entity);
                // The amount is pushed to reconciliation results only for existing entries saved
                // outside both contexts.
                if (isAlreadyExists && !isReconciliationCtxActive && !isBalanceContextActive)
                    UpdateResultsTotals(entity);
                res = base.SaveOrUpdateImpl(entity);
            },entity.Account,safeSpinDelay: 100, lockExpiry: 5 * 1000, maxThreadsQueueLength: 300,
                getLockDescription: () => string.Concat(SR.Account, " (", SR.Code, " = '" , entity.Account.Master.Code, "')"));
            return res;
        }

        public override void UpdateResultsTotals(BankTransaction entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            // Read and update rights on results are raised only for the duration of this using
            // block.
            using (IocContainer.Get<IFunctionalRightProcessor>()
                .TemporaryEnableRightsFor<RcnBnkFlowResult>(SimpleRight<ReadRight>.Inst, SimpleRight<UpdateRight>.Inst))
            {
                // Takes only Reconciliation-type results that link this entry. AsEnumerable makes
                // the marked-for-delete filter run on the loaded objects.
                var results = ResRepository.Queryable.Where(r =>
                        r.Entities1.Any(e => e.Ent.Id == entity.Id) && r.ResTp == RcnType.Reconciliation)
                    .AsEnumerable()
                    .Where(t=>!IsEntityMarkedForDelete(t))
                    .ToArray();
                // With no live results there is nothing to update.
                if (results.IsNullOrEmpty())
                    return;
                // Every link to this entry gets entity.Amount, while links to other entries in the
                // same results are left as they are.
                foreach (var fr in results.SelectMany(t => t.Entities1).Where(t => t.Ent.Id == entity.Id))
                    fr.Ent.Amount = entity.Amount;
                ResRepository.Update(results);
            }
        }
        
        protected override void OnEntryWithResEdit(BankTransaction entity, Func<IReadOnlyCollection<string>> dirtyProps)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            if (dirtyProps == null)
                throw new ArgumentNullException(nameof(dirtyProps));
            // Only an account change matters here, and any other edit keeps the results.
            if (!dirtyProps().Contains(nameof(entity.Account)))
                return;
            var originalAcc = (Account2Cash)GetOriginalEntityProperty(entity, nameof(entity.Account),DirtyAnalysisMode.CmpSimple);
            // Also stops when either account is null or both have the same Id, so reassigning an
            // equal account changes nothing.
            if (entity.Account == null || originalAcc == null || entity.Account.Id == originalAcc.Id)
                return;
            var cashResRepo = IocContainer.Get<ICashRcnResultBaseRepository>();
            // We need to remove BnkTransaction from all results, since accounts of Transaction and Flows in results
            // has to be the same
            foreach (var t in entity.Results)
            {
                // The result is captured before the link is removed, so it can still be updated,
                // or deleted once it holds no statements.
                var check = t.Result;
                t.Result.Entities1.Remove(t);
                cashResRepo.UpdateOrDeleteIfNoStatements(check);
            }
            // Afterwards the entry has no result links and is marked NotReconciled.
            entity.Results.Clear();
            entity.RecState = ReconciledEntityState.NotReconciled;
        }

        protected override void BeforeDeleteEntityFromDb(BankTransaction entity)
        {
            base.BeforeDeleteEntityFromDb(entity);
            // Base cleanup runs first, then the entry is taken out of every result through
            // Entities1, and a result is deleted if needed.
            ExcludeEntityFromAllResultsDeleteResultIfNeeded<RcnBnkFlowResult, RcnBnkFlow2Bnk>(entity, x => x.Entities1);
        }

        protected override void DeleteEntityImpl(BankTransaction entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            // Uses the same lock arguments as SaveOrUpdateImpl, so deletes go through the same
            // account-keyed lock as saves.
            RedisLockManager.ExecuteLocked(()=>base.DeleteEntityImpl(entity),entity.Account,safeSpinDelay: 100, lockExpiry: 5 * 1000, maxThreadsQueueLength: 300,
                getLockDescription: () => string.Concat(SR.Account, " (", SR.Code, " = '" , entity.Account.Master.Code, "')"));
        }

        protected override void DeleteEntityImpl(EntityWithExtenders<BankTransaction, long> entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));
            // This overload locks on the wrapped entity's account. Only the wrapper is
            // null-checked, not its Entity.
            RedisLockManager.ExecuteLocked(()=>base.DeleteEntityImpl(entityWithExtenders),entityWithExtenders.Entity.Account, safeSpinDelay: 100, lockExpiry: 5 * 1000, maxThreadsQueueLength: 300,
                getLockDescription: () => string.Concat(SR.Account, " (", SR.Code, " = '" , entityWithExtenders.Entity.Account.Master.Code, "')"));
        }

        /// <summary>
        /// Dirty property names that mark an amount edit.
        /// </summary>
        private static readonly string[] _ammountPropsName =
        {
            nameof(BankTransaction.Amount),
            nameof(BankTransaction.TrnAmount),
            nameof(BankTransaction.TrnCurrency)
        };

        /// <summary>
        /// Dirty property names that mark a dimension edit. Account also triggers result detachment
        /// in OnEntryWithResEdit.
        /// </summary>
        private static readonly string[] _dimsPropsName =
        {
            nameof(BankTransaction.BTC),
            nameof(BankTransaction.BTCLocal),
            nameof(BankTransaction.TrnDate),
            nameof(BankTransaction.ValueDate),
            nameof(BankTransaction.Account)
        };
    }
}

/*
 * Saves and deletes bank statement entries while holding a Redis-backed lock keyed on the entry's
 * account, so that saves and deletes for one account's entries run one at a time. When an already
 * persistent entry is saved, its changed properties are sorted into amount, dimension or
 * miscellaneous edit flags. If its account changed, the entry is detached from its reconciliation
 * results. Balance impacts are then applied and the linked results are marked manual before the
 * base save runs. Before a deleted entry is removed from the database, it is excluded from its
 * results.
 */
namespace BRADEREX.Reconciliation.BL.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.RecEngine;
    using BRADEREX.Reconciliation.BL.Setup;

    using MiroLin.BL;
    using MiroLin.BL.Direction;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.BalanceEngine;
    using MiroLin.Tech.BL.DatabaseLock;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;

    public class BnkStatementRepository : StatementRepository<BnkStatement, long, Account2Rec, Account, RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatementOrigin,
    RecAllowEntriesBeforeInitialBalanceSetting, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>
    {
        /// <summary>
        /// Property names whose change sets EditedAmt. They are matched against dirty names with
        /// Array.IndexOf, so matching is exact and case-sensitive.
        /// </summary>
        private static readonly string[] _ammountPropsName = new string[] { "Amount", "TrnAmount", "TrnCurrency" };
        /// <summary>
        /// Property names whose change sets EditedDims. Any dirty name found in neither array sets
        /// EditedMisc.
        /// </summary>
        private static readonly string[] _dimsPropsName = new string[] { "StatementTp", "TrnDate", "Account" };

        /// <summary>
        /// The balance repository is wrapped in a new Lazy, so it is resolved only when the base
        /// first reads the wrapper's Value.
        /// </summary>
        public BnkStatementRepository(Lazy<IRepositoryExtended<RcnBnkGlResult, long>> resRepo, Lazy<IAccountBalanceRepository> balanceRepo)
            : base(resRepo, new Lazy<IAccountBalanceImpacts<BnkStatement, long>>(() => balanceRepo.Value))
        {
        }

        protected override BnkStatement SaveOrUpdateImpl(BnkStatement entity)
        {
            // The null check comes before locking because the lock key and the lock description
            // both read entity.Account.
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }

            // ExecuteLocked takes an action, so the result is captured here and returned once the
            // locked block finishes.
            BnkStatement res = null;
            RedisLockManager.ExecuteLocked(() =>
            {
                // When the balance-modification edit context is active, origin flags, result
                // detachment and result totals are all skipped.
                bool isBalanceModificationContextActive = this.OperationCtx.IsContextActive<BalanceModificationContext>(BalanceModificationContext.Edit);
                var isReconciliationContextActive = entity.IsReconciliationContextActive();
                // Only entries that are already stored get edit flags and result handling. A new
                // entry goes straight to impact and save.
                var isEntityPersistent = !this.Ses.IsEntityTransient(entity);
                if (isEntityPersistent)
                {
                    // If only audit-excluded properties are dirty, the entry is saved with no
                    // impact, flags or result handling.
                    if (EntityDirtyStateHelper.IsOnlyAuditExcludedPropertiesDirtyCheck(entity))
                    {
                        res = base.SaveOrUpdateImpl(entity);
                        return;
                    }

                    // The same getter is used for the checks below and is passed to
                    // OnEntryWithResEdit.
                    Func<IReadOnlyCollection<string>> dirtyPropsGetter = CacheHelper.MemoizeLocal(() => this.DirtyPropertiesNames(entity, true));

                    // Example: dirty names {"TrnDate", "Description"} set EditedDims and
                    // EditedMisc but not EditedAmt. Manually created entries, or saves inside a
                    // reconciliation context, keep their flags unchanged.
                    if (entity.Origin != StatementOriginRec.ManualCreated && !isReconciliationContextActive && !isBalanceModificationContextActive && dirtyPropsGetter().Count != 0)
                    {
                        if (dirtyPropsGetter().Any(x => System.Array.IndexOf(_ammountPropsName, x) != -1))
                        {
                            entity.OriginFlags |= OriginFlags.EditedAmt;
                        }

                        if (dirtyPropsGetter().Any(x => System.Array.IndexOf(_dimsPropsName, x) != -1))
                        {
                            entity.OriginFlags |= OriginFlags.EditedDims;
                        }

                        // Except removes every name that appears in either array. Anything left
                        // over is a miscellaneous edit.
                        if (dirtyPropsGetter().Except(_dimsPropsName).Except(_ammountPropsName).Any())
                        {
                            entity.OriginFlags |= OriginFlags.EditedMisc;
                        }

                        // Every dirty name falls into at least one category, so reaching here
                        // always sets at least one edit flag before NotEdited is cleared.
                        entity.OriginFlags &= ~OriginFlags.NotEdited;
                    }

                    // Account-change handling is needed only when the entry is linked to results.
                    if (entity.Results.Count > 0 && !isBalanceModificationContextActive)
                    {
                        this.OnEntryWithResEdit(entity, dirtyPropsGetter);
                    }
                }

                // Impact runs for both new and persistent entries, and always before the base
                // save.
                this.DoImpactOnEntryEdit(entity, false);

                if (isEntityPersistent && !isReconciliationContextActive && !isBalanceModificationContextActive)
                {
                    this.UpdateResultsTotals(entity);
                }

                // The base save runs last and still inside the account lock.
                res = base.SaveOrUpdateImpl(entity);
            },
              entity.Account, safeSpinDelay: 100, lockExpiry: 5000, maxThreadsQueueLength: 300,
              getLockDescription: () => $"{BRADEREX.Reconciliation.BL.SR.Account} ({BRADEREX.Reconciliation.BL.SR.Code} = '{entity.Account.Master.Code}')");
            return res;
        }

        /// <summary>
        /// Finds every result that lists this entry in Entities1 and is not marked for delete. Each
        /// one is marked manual, its rule and process are cleared, and all are updated in one call.
        /// Read and update rights on results are granted only for the duration of the using block.
        /// </summary>
        public override void UpdateResultsTotals(BnkStatement entity)
        {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor<RcnBnkGlResult>(new ISimpleRight[]
            { SimpleRight<ReadRight>.Inst, SimpleRight<UpdateRight>.Inst }))
            {
                // The marked-for-delete filter runs in memory, after AsEnumerable.
                RcnBnkGlResult[] res = this.ResRepository.Queryable.Where(r => r.Entities1.Any(e => e.Ent.Id == entity.Id)).AsEnumerable().
                    Where(t => !this.IsEntityMarkedForDelete(t)).ToArray();
                // With no matching results, Update is not called at all.
                if (res.IsNullOrEmpty()) { return; }
                foreach (var r in res)
                {
                    r.IsManual = true;
                    r.Rule = null;
                    r.Process = null;
                }

                this.ResRepository.Update(res);
            }
        }

        /// <summary>
        /// Reacts only to an account change. It compares the original account id with the current
        /// one. On a difference, it unlinks each relation from its result, lets the result
        /// repository update the result or delete it if no statements remain, clears the entry's
        /// results and sets it NotReconciled.
        /// </summary>
        protected override void OnEntryWithResEdit(BnkStatement entity, Func<IReadOnlyCollection<string>> dirtyProps)
        {
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }
            if (dirtyProps == null) { throw new ArgumentNullException(nameof(dirtyProps)); }
            if (!dirtyProps().Contains(nameof(BnkStatement.Account))) { return; }

            var origAcc = GetOriginalEntityProperty(entity, nameof(BnkStatement.Account), DirtyAnalysisMode.CmpSimple) as Account2Rec;

            // A null current or original account, or an unchanged id, leaves the results
            // untouched.
            if (entity.Account == null || origAcc == null || (entity.Account.Id == origAcc.Id)) { return; }

            IRcnResultBaseRepository<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnEngineStat, BRADEREX.Reconciliation.BL.Setup.RcnProcess,
                      BRADEREX.Reconciliation.BL.Setup.RcnRule, AccountBalance, AccountBalanceGl, Account2Rec, GlAccount2Rec, BnkStatementOrigin, GlStatementOrigin,
                      RcnBnkGlResultRights> resultRepo = IocContainer.Get<IRcnRcnResultBaseRepository>();

            foreach (var relation in entity.Results)
            {
                RcnBnkGlResult resToCheck = relation.Result;
                // The relation is removed from the result's Entities1 before the check, so the
                // result no longer counts this entry.
                relation.Result.Entities1.Remove(relation);
                resultRepo.UpdateOrDeleteIfNoStatements(resToCheck);
            }

            // The set is cleared after the loop so it is not changed while it is being enumerated.
            entity.Results.Clear();
            entity.RecState = ReconciledEntityState.NotReconciled;
        }

        /// <summary>
        /// Entities1 selects the bank side of each result when excluding the entry before it is
        /// removed from the database.
        /// </summary>
        protected override void BeforeDeleteEntityFromDb(BnkStatement entity)
        {
            this.ExcludeEntityFromAllResultsDeleteResultIfNeeded(entity, x => x.Entities1);
        }

        /// <summary>
        /// Deletion takes the same account lock as saving, so a delete and a save for one account
        /// do not interleave.
        /// </summary>
        protected override void DeleteEntityImpl(BnkStatement entity)
        {
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }

            RedisLockManager.ExecuteLocked(
            () =>

            {
                base.DeleteEntityImpl(entity);
            },

             entity.Account, safeSpinDelay: 100, lockExpiry: 5000, maxThreadsQueueLength: 300,
              getLockDescription: () => $"{BRADEREX.Reconciliation.BL.SR.Account} ({BRADEREX.Reconciliation.BL.SR.Code} = '{entity.Account.Master.Code}')");
        }

        /// <summary>
        /// This overload locks on the account of the wrapped entity.
        /// </summary>
        protected override void DeleteEntityImpl(EntityWithExtenders<BnkStatement, long> entityWithExtenders)
        {
            if (entityWithExtenders == null) { throw new ArgumentNullException(nameof(entityWithExtenders)); }

            RedisLockManager.ExecuteLocked(
           () =>

           {
               base.DeleteEntityImpl(entityWithExtenders);
           },
             entityWithExtenders.Entity.Account, safeSpinDelay: 100, lockExpiry: 5000, maxThreadsQueueLength: 300,
              getLockDescription: () => $"{BRADEREX.Reconciliation.BL.SR.Account} ({BRADEREX.Reconciliation.BL.SR.Code} = '{entityWithExtenders.Entity.Account.Master.Code}')");
        }

        /// <summary>
        /// Delegates to the shared helper with the bank-entry schema, passing the account ids and
        /// the end date unchanged.
        /// </summary>
        public override IDictionary<long, DebitCreditAmountPair> GetNonRecStatementsSumByAcc(IReadOnlyCollection<long> accIds, DateTime dateTo)
        {
            return BRADEREX.Reconciliation.BL.Helpers.EntriesDataHelper.GetNonRecEntriesSumByAcc(Helpers.EntriesSumByAccSchema.BnkEntryMd, accIds, dateTo);
        }
    }
}

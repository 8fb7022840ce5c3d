/*
 * Saves and deletes GL statement entries while keeping account balances and reconciliation results
 * consistent. Every save and delete runs under a Redis lock keyed by the entry's account, because
 * balance operations are not transactional. Inside the lock, saving an existing entry outside
 * reconciliation and balance-modification contexts records which groups of fields were edited,
 * detaches the entry from its results if its account changed, applies the balance impact and marks
 * the linked results as manual. DeleteBalancing removes only balancing entries and sets a flag
 * that makes BeforeDeleteEntityFromDb skip its usual step for the length of that one delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Helpers;
using BRADEREX.Reconciliation.BL.Setup;
using JetBrains.Annotations;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Tech.BL.DatabaseLock;


namespace BRADEREX.Reconciliation.BL.Data
{
    public class GlStatementRepository :
        StatementRepository<GlStatement, long, GlAccount2Rec, GeneralSetup.BL.GlAccount, RcnBnkGlResult, RcnBnkGl2Gl, GlStatementOrigin, RecAllowEntriesBeforeInitialBalanceSetting, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>,
        IGlStatementRepository
    {

        /// <summary>
        /// Set only while DeleteBalancing runs and read by BeforeDeleteEntityFromDb to skip its
        /// usual step.
        /// </summary>
        private bool _disableExcludeEntityFromAllResultsDeleteResultIfNeeded;  // NOTE: thread-safety not required


        /// <summary>
        /// The balance repository is wrapped in a new Lazy, so it is resolved only when the base
        /// class first uses it as the balance-impact source.
        /// </summary>
        public GlStatementRepository(
            [NotNull] Lazy<IRepositoryExtended<RcnBnkGlResult, long>> resRepo,
            [NotNull] Lazy<IAccountBalanceGlRepository> balanceRepo) :
            base(resRepo, new Lazy<IAccountBalanceImpacts<GlStatement, long>>(() => balanceRepo.Value)) { }


        protected override GlStatement SaveOrUpdateImpl(GlStatement entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // Assigned inside the locked lambda and returned once the locked section has finished.
            // The last argument builds the account's name by code only when asked for.
            GlStatement res = null;
            // Операции с остатками не транзакционны, поэтому используем блокировку по Id счета для недопущения конкурентных операций
            RedisLockManager.ExecuteLocked(() => res = SaveOrUpdateLockedImpl(entity),
                                           entity.Account.Account,
                                           100,
                                           5000,
                                           300,
                                           () => $"{SR.Account} ({SR.Code} = '{entity.Account.Account?.Master.Code}')");

            return res;
        }


        private GlStatement SaveOrUpdateLockedImpl(GlStatement entity)
        {
            var isBalanceModification = OperationCtx.IsContextActive<BalanceModificationContext>(default(BalanceModificationContext));
            var isReconciliationActive = RcnStatementEx.IsReconciliationContextActive(entity);
            // New entries skip edit tracking and the results update, and get only the balance
            // impact and the base save.
            var isPersistent = !Ses.IsEntityTransient(entity);

            if (isPersistent) {
                // If only audit-excluded properties changed, the entry is saved at once, without a
                // balance impact or any change to its results.
                if (EntityDirtyStateHelper.IsOnlyAuditExcludedPropertiesDirtyCheck(entity))
                    return base.SaveOrUpdateImpl(entity);

                // Memoized, so the list of dirty property names is computed once even though it is
                // read several times below.
                Func<IReadOnlyCollection<string>> dirtyProps = CacheHelper.MemoizeLocal<IReadOnlyCollection<string>>(() => DirtyPropertiesNames(entity, true));
                // Edit flags are kept only for entries not created by hand, outside reconciliation
                // and balance modification, with at least one dirty property. Example: changing
                // Amount and TrnDate sets EditedAmt and EditedDims; EditedMisc is set only if some
                // dirty name is in neither array.
                if (entity.Origin != StatementOriginRec.ManualCreated && !isReconciliationActive && !isBalanceModification && dirtyProps().Count != 0) {
                    if (dirtyProps().Any(x => Array.IndexOf(_ammountPropsName, x) != -1))
                        entity.OriginFlags |= OriginFlags.EditedAmt;
                    if (dirtyProps().Any(x => Array.IndexOf(_dimsPropsName, x) != -1))
                        entity.OriginFlags |= OriginFlags.EditedDims;
                    if (dirtyProps().Except(_ammountPropsName).Except(_dimsPropsName).Any())
                        entity.OriginFlags |= OriginFlags.EditedMisc;
                    // Flags are only ever added, so earlier edits stay recorded, and NotEdited is
                    // cleared after any tracked edit.
                    entity.OriginFlags &= ~OriginFlags.NotEdited;
                }

                // Only entries that already have results and are not in a balance modification are
                // checked for a change of account.
                if (entity.Results.Count > 0 && !isBalanceModification)
                    OnEntryWithResEdit(entity, dirtyProps);
            }

            DoImpactOnEntryEdit(entity, false);
            if (isPersistent && !isReconciliationActive && !isBalanceModification)
                UpdateResultsTotals(entity);

            return base.SaveOrUpdateImpl(entity);
        }


        /// <summary>
        /// Grants read and update rights on results for the length of the block, loads the results
        /// linked to the entry, drops in memory those marked for delete, and then turns each one
        /// manual with no rule or process in a single update.
        /// </summary>
        public override void UpdateResultsTotals(GlStatement entity)
        {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor<RcnBnkGlResult>(SimpleRight<ReadRight>.Inst, SimpleRight<UpdateRight>.Inst))
            {
                var results = ResRepository.Queryable
                                           .Where(r => r.Entities2.Any(e => e.Ent.Id == entity.Id))
                                           .AsEnumerable()
                                           .Where(t => !IsEntityMarkedForDelete(t))
                                           .ToArray();
                // With no remaining results there is nothing to update.
                if (results.IsNullOrEmpty()) return;

                foreach (var res in results) {
                    res.IsManual = true;
                    res.Rule = null;
                    res.Process = null;
                }
                ResRepository.Update(results);
            }
        }


        /// <summary>
        /// Acts only when Account is dirty and the old and new values both point to GL accounts
        /// with different ids. Example: moving an entry from account 5 to 7 unlinks it from all
        /// results and makes it NotReconciled; swapping to another link with the same underlying
        /// account id keeps its results.
        /// </summary>
        protected override void OnEntryWithResEdit(GlStatement entity, [NotNull]Func<IReadOnlyCollection<string>> dirtyProps) // NOTE: выполняется в ключе ф-ции сохранения stmt
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (dirtyProps == null) throw new ArgumentNullException(nameof(dirtyProps));

            if (!dirtyProps().Contains(nameof(GlStatement.Account)))
                return;

            // The value that was loaded from the session before this edit.
            var acc = (GlAccount2Rec)GetOriginalEntityProperty<GlStatement>(entity, nameof(GlStatement.Account), DirtyAnalysisMode.CmpSimple);
            if (entity.Account?.Account == null || acc?.Account == null || entity.Account.Account.Id == acc.Account.Id)
                return;

            var rcnResBaseRepo = IocContainer.Get<IRcnRcnResultBaseRepository>();
            // The link is removed from the result's own collection, not from entity.Results, so
            // the loop stays valid; entity.Results is cleared after the loop.
            foreach (var l2r in entity.Results) {
                var res = l2r.Result;
                l2r.Result.Entities2.Remove(l2r);
                // Lets the result repository keep or delete the result, depending on whether any
                // statements are still linked to it.
                rcnResBaseRepo.UpdateOrDeleteIfNoStatements(res);
            }
            entity.Results.Clear();
            entity.RecState = ReconciledEntityState.NotReconciled;
        }


        // NOTE: данный метод предзначен для удаления записей учитывающихся при расчете БО, нужен для отмены залитых записей разбалансировки
        public void DeleteBalancing(GlStatement entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            // Only entries whose origin is Balancing may be deleted this way; any other origin is
            // rejected with a validation error.
            if (entity.Origin != StatementOriginRec.Balancing)
                throw new ValidationException(SR.ValidationErrDeleteNoneBalanceSt);

            // Loading with extenders sends the delete through the extender overload, which takes
            // the account lock.
            var stWithExtenders = GetWithExtenders(entity.Id);
            _disableExcludeEntityFromAllResultsDeleteResultIfNeeded = true;  // чтобы нужные результаты удалялись сразу
            try
            {
                DeleteEntityImpl(stWithExtenders);
            }
            finally
            {
                // Reset even if the delete throws, so later deletes go back to excluding entries
                // from their results.
                _disableExcludeEntityFromAllResultsDeleteResultIfNeeded = false;
            }
        }

        /// <summary>
        /// On a normal delete, the entry is first excluded from every result through the results'
        /// Entities2 links, with a result removed when needed.
        /// </summary>
        protected override void BeforeDeleteEntityFromDb(GlStatement entity)
        {
            if (_disableExcludeEntityFromAllResultsDeleteResultIfNeeded)
                return;

            ExcludeEntityFromAllResultsDeleteResultIfNeeded(entity, x => x.Entities2);
        }


        /// <summary>
        /// Takes the same account lock as saving, so a delete cannot run alongside a save or
        /// another delete on that account.
        /// </summary>
        protected override void DeleteEntityImpl(GlStatement entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // Операции с остатками не транзакционны, поэтому используем блокировку по Id счета для недопущения конкурентных операций
            RedisLockManager.ExecuteLocked(() => base.DeleteEntityImpl(entity),
                                           entity.Account.Account,
                                           100,
                                           5000,
                                           300,
                                           () => $"{SR.GlAcc} ({SR.Code} = '{entity.Account.Account?.Master.Code}')");
        }

        /// <summary>
        /// Same lock as the plain overload, keyed by the account of the wrapped entity.
        /// </summary>
        protected override void DeleteEntityImpl(EntityWithExtenders<GlStatement, long> entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));

            RedisLockManager.ExecuteLocked(() => base.DeleteEntityImpl(entityWithExtenders),
                                           entityWithExtenders.Entity.Account.Account,
                                           100,
                                           5000,
                                           300,
                                           () => $"{SR.GlAcc} ({SR.Code} = '{entityWithExtenders.Entity.Account.Account?.Master.Code}')");
        }

        /// <summary>
        /// Dirty names in this array set EditedAmt.
        /// </summary>
        private static readonly string[] _ammountPropsName = { nameof(GlStatement.Amount), nameof(GlStatement.TrnAmount), nameof(GlStatement.TrnCurrency) };
        /// <summary>
        /// Dirty names in this array set EditedDims; a change of account counts as a dimension
        /// edit.
        /// </summary>
        private static readonly string[] _dimsPropsName = { nameof(GlStatement.GlTp), nameof(GlStatement.TrnDate), nameof(GlStatement.Account) };

        /// <summary>
        /// Delegates to the shared helper with the GL entry schema, returning debit and credit sums
        /// per account id up to dateTo.
        /// </summary>
        public override IDictionary<long, DebitCreditAmountPair> GetNonRecStatementsSumByAcc(IReadOnlyCollection<long> accIds, DateTime dateTo) =>
            EntriesDataHelper.GetNonRecEntriesSumByAcc(EntriesSumByAccSchema.GlEntryMd, accIds, dateTo);

        /// <summary>
        /// No XEye activation while a reconciliation context is active; otherwise the base class
        /// decides.
        /// </summary>
        protected override bool IsXEyeActivationNeeded(IEntityWithXEye entity)
        {
            if (IocContainer.Get<IOprnContext>().IsContextActiveByType(
                typeof(ReconciliationContext)))
            {
                return false;
            }

            return base.IsXEyeActivationNeeded(entity);
        }
    }
}

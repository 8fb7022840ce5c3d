/*
 * Keeps reconciliation results that link statements of two sides, and drives every manual action
 * on them: reconciling, cancelling, proposing either, accepting a proposition, adding statements
 * to or removing them from a proposition, and unreconciling. Each manual action loads the
 * statements by id and version, validates their state, builds a manual result with its own run,
 * and then runs a state hook. That hook moves each statement to its new state and applies its
 * balance impact. The statements are changed under an operation context matching the new state.
 * Deleting a result while the unreconcile context is active puts its statements back to not
 * reconciled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Reconciliation results of two statement sides: manual reconciliation, cancellation and their propositions
    /// (the statements change state and reach the balance engine), accepting or editing a proposition, unreconciling.
    /// The discrepancy of a result is the difference of the signed sums of both sides (credit +, debit -), their sum
    /// where the account's sides run in opposite directions.
    /// </summary>
    public abstract class RcnResultBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatisticsBase, TProcess, TRule,
        TAccBal1, TAccBal2, TAcc1, TAcc2, TDiscrLimit, TDiscrApplicability, TOriginEnt1, TOriginEnt2, TFRContainer>
        : RepositoryExtended<TRes, long>,
          IRcnResultBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatisticsBase, TProcess, TRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2, TFRContainer>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>, new()
        where TEnt1 : EntityVersioned<TId1>, IRcnStatement<TEnt1, TId1, TRes, TEnt1Link, TOriginEnt1>
        where TId1 : struct, IEquatable<TId1>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>, new()
        where TEnt2 : EntityVersioned<TId2>, IRcnStatement<TEnt2, TId2, TRes, TEnt2Link, TOriginEnt2>
        where TId2 : struct, IEquatable<TId2>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>, new()
        where TStatisticsBase : RcnEngineStatisticsBase<TProcess, TRule>
        where TProcess : EntityVersioned<long>
        where TRule : EntityVersioned<long>
        where TAcc1 : class, IEntityExtender, IEntity<long>
        where TDiscrLimit : class, IEntity<short>, IDiscrepancyLimitBase
        where TDiscrApplicability : struct
        where TOriginEnt1 : IOrigin
        where TOriginEnt2 : IOrigin
        where TFRContainer : RcnResultRights<TRes>
    {
        /// <summary>
        /// Statement, link and statistics repositories are resolved lazily, on the first read of
        /// the matching protected property.
        /// </summary>
        private readonly Lazy<IStatementRepository<TEnt1, TId1>> _ent1Repo;
        private readonly Lazy<IStatementRepository<TEnt2, TId2>> _ent2Repo;
        private readonly Lazy<IRepository<TEnt1Link, long>> _ent1LinkRepo;
        private readonly Lazy<IRepository<TEnt2Link, long>> _ent2LinkRepo;
        private readonly Lazy<IRcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatisticsBase, TProcess, TRule>> _statisticRepo;

        /// <summary>
        /// The discrepancy limit repository is the only dependency taken directly rather than
        /// lazily.
        /// </summary>
        protected RcnResultBaseRepository(Lazy<IStatementRepository<TEnt1, TId1>> ent1Repo, Lazy<IStatementRepository<TEnt2, TId2>> ent2Repo,
            Lazy<IRepository<TEnt1Link, long>> ent1LinkRepo, Lazy<IRepository<TEnt2Link, long>> ent2LinkRepo,
            IBaseDiscrepancyLimitRepository<TDiscrLimit, TAcc1, TDiscrApplicability> discrLimitRepo,
            Lazy<IRcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatisticsBase, TProcess, TRule>> statisticRepo)
        {
            _ent1Repo = ent1Repo;
            _ent2Repo = ent2Repo;
            _ent1LinkRepo = ent1LinkRepo;
            _ent2LinkRepo = ent2LinkRepo;
            DiscrLimitRepository = discrLimitRepo;
            _statisticRepo = statisticRepo;
        }

        protected IStatementRepository<TEnt1, TId1> Ent1Repository => _ent1Repo.Value;
        protected IStatementRepository<TEnt2, TId2> Ent2Repository => _ent2Repo.Value;
        protected IRepository<TEnt1Link, long> Ent1LinkRepo => _ent1LinkRepo.Value;
        protected IRepository<TEnt2Link, long> Ent2LinkRepo => _ent2LinkRepo.Value;
        protected IBaseDiscrepancyLimitRepository<TDiscrLimit, TAcc1, TDiscrApplicability> DiscrLimitRepository { get; }
        protected IRcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatisticsBase, TProcess, TRule> StatisticRepository => _statisticRepo.Value;
        /// <summary>
        /// The balance impact services are fetched from the container on every access, not cached.
        /// </summary>
        protected IAccountBalanceImpacts<TEnt1, TId1> AccBalanceBaseRepo1 => IocContainer.Get<IAccountBalanceImpacts<TEnt1, TId1>>();
        protected IAccountBalanceImpacts<TEnt2, TId2> AccBalanceBaseRepo2 => IocContainer.Get<IAccountBalanceImpacts<TEnt2, TId2>>();

        /// <summary>The signed discrepancy of the last calculation (negative: debit).</summary>
        protected decimal LastSignedDescripancy { get; set; }

        #region Hooks
        /// <summary>
        /// Subclasses supply the account of each statement, the applicability used for
        /// manual-reconciliation limits, and whether an account's two sides run in opposite
        /// directions.
        /// </summary>
        protected abstract TDiscrApplicability DiscrepancyApplicability_ManualRec { get; }
        protected abstract IEntity<long> Get1Acc(TEnt1 ent1);
        protected abstract IEntity<long> Get2Acc(TEnt2 ent2);
        protected abstract Func<string> GetAccUserFriendlyDescription(IEntity<long> acc);
        protected abstract bool IsOppositeDirection(TAcc1 acc);
        /// <summary>The rights to cancel entries of each side; a module without cancellation (Cash) has none.</summary>
        protected virtual Type GetCancel1RightTp() => null;
        protected virtual Type GetCancel2RightTp() => null;
        public abstract IList<DateTime> GetReconciliationDates(IEnumerable<long> accounts, int? companyId, int? branchId, int? bankId, int take);

        /// <summary>
        /// The default sum ignores the limit and signs each amount: debit 30 and credit 100 give
        /// 70. An empty side sums to 0.
        /// </summary>
        protected virtual decimal SumEnts1(IEnumerable<TEnt1> entities1, TDiscrLimit dlim) => entities1.Sum(st => (st.IsDebit ? -1 : 1) * st.Amount);
        protected virtual decimal SumEnts2(IEnumerable<TEnt2> entities2, TDiscrLimit dlim) => entities2.Sum(st => (st.IsDebit ? -1 : 1) * st.Amount);

        /// <summary>
        /// By default each hook only sets the result type and moves every linked statement to the
        /// given state; the dates and the acceptPreReconciled flag are not used here.
        /// </summary>
        protected virtual void OnReconciled(TRes res, DateTime? rcnDate, bool acceptPreReconciled, ReconciledEntityState state) => SetState(res, RcnType.Reconciliation, state);
        protected virtual void OnPreReconciled(TRes res, DateTime rcnDate) => SetState(res, RcnType.ReconProposition, ReconciledEntityState.PreReconciled);
        protected virtual void OnCanceled(TRes res, DateTime? rcnDate, bool acceptPreReconciled, ReconciledEntityState state) => SetState(res, RcnType.Cancellation, state);
        protected virtual void OnPreCanceled(TRes res, DateTime rcnDate) => SetState(res, RcnType.CancellProposition, ReconciledEntityState.PreCanceled);

        /// <summary>
        /// The balance impact is applied on every call, even when the statement already has the
        /// requested state. The statement is saved only when its state actually changes, with
        /// functional-right checks suspended for that update.
        /// </summary>
        protected virtual void EntityReconciled1(TEnt1 ent, ReconciledEntityState state)
        {
            AccBalanceBaseRepo1.DoImpactOnReconcile(ent);
            if (ent.RecState == state) return;
            ent.RecState = state;
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Ent1Repository.Update(ent);
        }

        /// <summary>
        /// Mirrors EntityReconciled1 for the second side.
        /// </summary>
        protected virtual void EntityReconciled2(TEnt2 ent, ReconciledEntityState state)
        {
            AccBalanceBaseRepo2.DoImpactOnReconcile(ent);
            if (ent.RecState == state) return;
            ent.RecState = state;
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Ent2Repository.Update(ent);
        }

        /// <summary>
        /// Sets the result type, then walks a copy of each link list. The statements are updated
        /// inside the context derived from the target state.
        /// </summary>
        private void SetState(TRes res, RcnType resTp, ReconciledEntityState state)
        {
            res.ResTp = resTp;
            using (OperationCtx.AddContext(ReconciliationContextOf(state)))
            {
                foreach (var l in res.Entities1.ToList()) EntityReconciled1(l.Ent, state);
                foreach (var l in res.Entities2.ToList()) EntityReconciled2(l.Ent, state);
            }
        }

        /// <summary>The statements are changed by a reconciliation: their repositories leave origin flags and result totals alone.</summary>
        private static ReconciliationContext ReconciliationContextOf(ReconciledEntityState state) =>
            state == ReconciledEntityState.PreReconciled ? ReconciliationContext.PreReconciliation
            : state == ReconciledEntityState.Canceled || state == ReconciledEntityState.PreCanceled ? ReconciliationContext.Cancelation
            : ReconciliationContext.Reconciliation;
        #endregion

        #region Checks and discrepancy
        /// <summary>
        /// Rejects an empty selection (no statements on either side) and any statement whose state
        /// is anything other than NotReconciled.
        /// </summary>
        protected virtual bool CheckStatementsValidForReconciliation(IReadOnlyCollection<TEnt1> ent1List, IReadOnlyCollection<TEnt2> ent2List, out string errorMessage)
        {
            errorMessage = null;
            if (ent1List.Count + ent2List.Count == 0
                || ent1List.Any(e => e.RecState != ReconciledEntityState.NotReconciled) || ent2List.Any(e => e.RecState != ReconciledEntityState.NotReconciled))
            {
                errorMessage = SR.ValidationErrSomeReconciledOrCanceled;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cancellation applies the same rules as reconciliation unless a subclass overrides it.
        /// </summary>
        protected virtual bool CheckStatementsValidForCancellation(IReadOnlyCollection<TEnt1> ent1List, IReadOnlyCollection<TEnt2> ent2List, out string message) =>
            CheckStatementsValidForReconciliation(ent1List, ent2List, out message);

        /// <summary>All statements of both sides belong to one account.</summary>
        protected bool CheckForSameAcc(IReadOnlyCollection<TEnt1> ent1List, IReadOnlyCollection<TEnt2> ent2List) =>
            ent1List.Select(e => Get1Acc(e)?.Id).Concat(ent2List.Select(e => Get2Acc(e)?.Id)).Distinct().Count() <= 1;

        /// <summary>
        /// A negative signed discrepancy counts as debit; zero counts as credit.
        /// </summary>
        protected static bool IsDebitDiscrepancy(decimal signedDiscrepancy) => signedDiscrepancy < 0;

        /// <summary>
        /// With credit 100 and debit 30 on side 1 (70) and credit 50 on side 2 (50), signed is 70 -
        /// 50 = 20: not debit, result 20. If the account's sides run in opposite directions, signed
        /// is 70 + 50 = 120 instead. Without an account, no limit is looked up and the plain
        /// difference is used. The signed value is kept in LastSignedDescripancy for later steps.
        /// </summary>
        public virtual decimal CalculateDiscrepancy(IReadOnlyCollection<TEnt1> ent1List, IReadOnlyCollection<TEnt2> ent2List, out bool isDebit,
            out decimal ent1Sum, out decimal ent2Sum, ref TAcc1 acc2rec)
        {
            var dlim = acc2rec == null ? null : DiscrLimitRepository.GetDiscrepancyLimitByAccount(acc2rec, DiscrepancyApplicability_ManualRec);
            ent1Sum = SumEnts1(ent1List, dlim);
            ent2Sum = SumEnts2(ent2List, dlim);
            var signed = acc2rec != null && IsOppositeDirection(acc2rec) ? ent1Sum + ent2Sum : ent1Sum - ent2Sum;
            LastSignedDescripancy = signed;
            isDebit = IsDebitDiscrepancy(signed);
            return Math.Abs(signed);
        }

        /// <summary>
        /// Computes the discrepancy without an account. Callers in this class ignore the return
        /// value and use the call only to refresh LastSignedDescripancy.
        /// </summary>
        protected decimal GetDiscrepancy(IReadOnlyCollection<TEnt1> ent1List, IReadOnlyCollection<TEnt2> ent2List)
        {
            TAcc1 acc = null;
            return CalculateDiscrepancy(ent1List, ent2List, out _, out _, out _, ref acc);
        }

        /// <summary>The manual-reconciliation limit of the account: an amount, or a percentage of the first side's sum.</summary>
        protected virtual decimal GetMaxAllowedDiscrepancy(TAcc1 acc, decimal ent1Sum)
        {
            // With no account the allowed discrepancy is 0. For a percentage limit of 2 and a
            // first-side sum of -500, the result is 500 * 2 / 100 = 10.
            if (acc == null) return 0m;
            var limit = DiscrLimitRepository.GetDiscrepancyLimitByAccount(acc, DiscrepancyApplicability_ManualRec, out var isPercentage, DateTime.Today);
            return isPercentage ? Math.Abs(ent1Sum) * limit / 100m : limit;
        }
        #endregion

        #region Loading
        /// <summary>
        /// Null or empty ids skip the query and give an empty list. Each requested id must be found
        /// at the requested version, otherwise CheckVersions throws.
        /// </summary>
        private List<TEnt1> Load1(IdVerPair<TId1>[] ids)
        {
            var x = (ids ?? new IdVerPair<TId1>[0]).Select(i => i.Id).ToArray();
            var list = x.Length == 0 ? new List<TEnt1>() : Ent1Repository.Queryable.Where(e => x.Contains(e.Id)).ToList();
            CheckVersions(list.Select(e => (object)e.Id).Zip(list.Select(e => e.Ver), (i, v) => (i, v)), ids?.Select(i => ((object)i.Id, i.Ver)));
            return list;
        }

        /// <summary>
        /// Same as Load1, for the second side.
        /// </summary>
        private List<TEnt2> Load2(IdVerPair<TId2>[] ids)
        {
            var x = (ids ?? new IdVerPair<TId2>[0]).Select(i => i.Id).ToArray();
            var list = x.Length == 0 ? new List<TEnt2>() : Ent2Repository.Queryable.Where(e => x.Contains(e.Id)).ToList();
            CheckVersions(list.Select(e => (object)e.Id).Zip(list.Select(e => e.Ver), (i, v) => (i, v)), ids?.Select(i => ((object)i.Id, i.Ver)));
            return list;
        }

        /// <summary>Every statement must still be there, at the version it was read at.</summary>
        private static void CheckVersions(IEnumerable<(object, int)> stored, IEnumerable<(object, int)> asked)
        {
            // An id that was asked for but not loaded, or one loaded at another version, throws
            // StaleObjectState. A null request list checks nothing.
            var s = stored.ToDictionary(t => t.Item1, t => t.Item2);
            foreach (var (id, ver) in asked ?? Enumerable.Empty<(object, int)>())
                if (!s.TryGetValue(id, out var v) || v != ver)
                    throw new ValidationException(MiroLin.BL.SR.StaleObjectState);
        }

        /// <summary>
        /// Each link points both to its statement and back to the new result, so the result is
        /// created already holding both sides.
        /// </summary>
        private TRes Create(List<TEnt1> l1, List<TEnt2> l2)
        {
            // A manual operation is a run of its own (its start and user), as the engine's results have theirs.
            var res = new TRes { IsManual = true, Run = OperationRegistry.NewOperation(OperationRegistry.GetOperationCodesDef(typeof(TRes)).CodeMR) };
            foreach (var e in l1) res.Entities1.Add(new TEnt1Link { Ent = e, Result = res });
            foreach (var e in l2) res.Entities2.Add(new TEnt2Link { Ent = e, Result = res });
            return res;
        }
        #endregion

        #region Manual operations
        /// <summary>
        /// Loads and validates the statements, then builds the result. The discrepancy is computed
        /// before OnReconciled so that LastSignedDescripancy is current when the hook runs. The
        /// result is saved inside the same transaction.
        /// </summary>
        public virtual TRes ValidateAndReconcileStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, DateTime rcnDate, decimal discrepancy = 0)
        {
            TRes res = null;
            Ses.DoInTransaction(() =>
            {
                var l1 = Load1(ids1);
                var l2 = Load2(ids2);
                if (!CheckStatementsValidForReconciliation(l1, l2, out var msg))
                    throw new ValidationException(msg);
                res = Create(l1, l2);
                GetDiscrepancy(l1, l2);
                OnReconciled(res, rcnDate, false, ReconciledEntityState.Reconciled);
                res = Update(res);
            });
            return res;
        }

        /// <summary>
        /// Only the pre-reconcile path passes true and so uses the reconciliation check. The cancel
        /// and pre-cancel paths use the cancellation check.
        /// </summary>
        public virtual TRes PreReconcileStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, DateTime rcnDate) =>
            DoManual(ids1, ids2, true, res => OnPreReconciled(res, rcnDate));

        public virtual TRes CancelStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, DateTime rcnDate) =>
            DoManual(ids1, ids2, false, res => OnCanceled(res, rcnDate, false, ReconciledEntityState.Canceled));

        public virtual TRes PreCancelStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, DateTime rcnDate) =>
            DoManual(ids1, ids2, false, res => OnPreCanceled(res, rcnDate));

        /// <summary>
        /// Shared body of the proposition and cancel actions: load, check, create, apply the state
        /// hook, and save, all in one transaction. Any validation failure throws and aborts the
        /// transaction.
        /// </summary>
        private TRes DoManual(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, bool reconcile, Action<TRes> onState)
        {
            TRes res = null;
            Ses.DoInTransaction(() =>
            {
                var l1 = Load1(ids1);
                var l2 = Load2(ids2);
                string msg;
                if (!(reconcile ? CheckStatementsValidForReconciliation(l1, l2, out msg) : CheckStatementsValidForCancellation(l1, l2, out msg)))
                    throw new ValidationException(msg);
                res = Create(l1, l2);
                onState(res);
                res = Update(res);
            });
            return res;
        }

        /// <summary>
        /// Matches at most the single result with that id, and only if it is a reconciliation or
        /// cancellation proposition.
        /// </summary>
        public virtual IQueryable<TRes> GetPropositionResults(long id) =>
            Queryable.Where(r => r.Id == id && (r.ResTp == RcnType.ReconProposition || r.ResTp == RcnType.CancellProposition));

        /// <summary>
        /// A missing result, one that is not a proposition, or a version different from ver all
        /// raise StaleObjectState. A reconciliation proposition refreshes the discrepancy and
        /// becomes Reconciled; any other proposition becomes Canceled. In both cases
        /// acceptPreReconciled is true.
        /// </summary>
        public virtual TRes AcceptPropositionResult(long id, DateTime? rcnDate, int ver)
        {
            TRes res = null;
            Ses.DoInTransaction(() =>
            {
                res = GetPropositionResults(id).SingleOrDefault() ?? throw new ValidationException(MiroLin.BL.SR.StaleObjectState);
                if (res.Ver != ver) throw new ValidationException(MiroLin.BL.SR.StaleObjectState);
                if (res.ResTp == RcnType.ReconProposition)
                {
                    GetDiscrepancy(res.Entities1.Select(l => l.Ent).ToList(), res.Entities2.Select(l => l.Ent).ToList());
                    OnReconciled(res, rcnDate, true, ReconciledEntityState.Reconciled);
                }
                else
                    OnCanceled(res, rcnDate, true, ReconciledEntityState.Canceled);
                res = Update(res);
            });
            return res;
        }

        /// <summary>
        /// Runs outside a transaction and reports failures through errMsg with a null return,
        /// instead of throwing. Passing null for both ids fails the check, because the selection is
        /// then empty. Added statements take PreReconciled or PreCanceled according to the
        /// proposition's type.
        /// </summary>
        public virtual TRes AddStatementsToPropositionResult(long id, IdVerPair<TId1> id1, IdVerPair<TId2> id2, ref string errMsg)
        {
            var res = GetPropositionResults(id).SingleOrDefault();
            if (res == null) { errMsg = MiroLin.BL.SR.StaleObjectState; return null; }
            var l1 = id1 == null ? new List<TEnt1>() : Load1(new[] { id1 });
            var l2 = id2 == null ? new List<TEnt2>() : Load2(new[] { id2 });
            if (!CheckStatementsValidForReconciliation(l1, l2, out var msg)) { errMsg = msg; return null; }
            var state = res.ResTp == RcnType.ReconProposition ? ReconciledEntityState.PreReconciled : ReconciledEntityState.PreCanceled;
            foreach (var e in l1) { res.Entities1.Add(new TEnt1Link { Ent = e, Result = res }); EntityReconciled1(e, state); }
            foreach (var e in l2) { res.Entities2.Add(new TEnt2Link { Ent = e, Result = res }); EntityReconciled2(e, state); }
            return Update(res);
        }

        /// <summary>
        /// A null id removes nothing from its side. Each removed link is deleted, and its statement
        /// goes back to NotReconciled. If no statements remain, the result itself is deleted.
        /// </summary>
        public virtual bool RemoveStatementsFromPropositionResult(long id, TId1? id1, TId2? id2, ref string message)
        {
            var res = GetPropositionResults(id).SingleOrDefault();
            if (res == null) { message = MiroLin.BL.SR.StaleObjectState; return false; }
            foreach (var l in res.Entities1.Where(l => id1.HasValue && l.Ent.Id.Equals(id1.Value)).ToList())
            {
                res.Entities1.Remove(l); Ent1LinkRepo.Delete(l); EntityReconciled1(l.Ent, ReconciledEntityState.NotReconciled);
            }
            foreach (var l in res.Entities2.Where(l => id2.HasValue && l.Ent.Id.Equals(id2.Value)).ToList())
            {
                res.Entities2.Remove(l); Ent2LinkRepo.Delete(l); EntityReconciled2(l.Ent, ReconciledEntityState.NotReconciled);
            }
            UpdateOrDeleteIfNoStatements(res);
            return true;
        }

        /// <summary>Deletes the result when no statements are left in it; true when deleted.</summary>
        protected bool UpdateOrDelete(TRes result)
        {
            // A result with statements left returns false. An empty one that was never saved is
            // not deleted but still returns true.
            if (result.Entities1.Count + result.Entities2.Count != 0) return false;
            if (!Ses.IsEntityTransient(result)) Delete(result);
            return true;
        }

        public virtual void UpdateOrDeleteIfNoStatements(TRes result)
        {
            // Saves the result only when it still holds statements.
            if (!UpdateOrDelete(result)) Update(result);
        }
        #endregion

        #region Unreconcile
        /// <summary>
        /// The done set ensures each result is handled once, even when it also appears in another
        /// result's related group. ok is combined with a non-short-circuit &amp;=, so every group
        /// is processed even after one fails.
        /// </summary>
        public virtual bool UnreconcileResults(IReadOnlyCollection<long> resultsIds)
        {
            var ok = true;
            Ses.DoInTransaction(() =>
            {
                var done = new HashSet<long>();
                foreach (var res in Queryable.Where(r => resultsIds.Contains(r.Id)).ToList())
                {
                    if (!done.Add(res.Id)) continue;
                    // done.Add both filters out results already handled and marks the new ones as
                    // handled. The current result was already added before this line, so it is let
                    // through explicitly.
                    var group = GetWithAllRelatedResults(res).Where(r => r.Id == res.Id || done.Add(r.Id)).ToList();
                    ok &= UnrecOneRelatedGroup(group);
                }
            });
            return ok;
        }

        /// <summary>
        /// Loading with version checks throws on stale input. The ids of every result linked to the
        /// given statements are collected without duplicates, and message is always left null.
        /// </summary>
        public virtual bool UnreconcileByEntries(IdVerPair<TId1>[] idVers1, IdVerPair<TId2>[] idVers2, out string message)
        {
            message = null;
            var ids = Load1(idVers1).SelectMany(e => e.Results.Select(l => l.Result.Id))
                .Concat(Load2(idVers2).SelectMany(e => e.Results.Select(l => l.Result.Id))).Distinct().ToList();
            return UnreconcileResults(ids);
        }

        /// <summary>
        /// By default a result has no related results and forms a group of one.
        /// </summary>
        protected virtual List<TRes> GetWithAllRelatedResults(TRes current) => new List<TRes> { current };

        /// <summary>
        /// All stops at the first result whose unreconcile returns null.
        /// </summary>
        protected virtual bool UnrecOneRelatedGroup(List<TRes> results) => results.All(r => DoUnreconcile(r) != null);

        /// <summary>The statements of the result go back to not reconciled; the result and its links are deleted.</summary>
        protected virtual TRes DoUnreconcile(TRes res)
        {
            // Statements are put back before the delete. If the delete then runs PutBackStatements
            // again under the UnRec context, the state filter makes that second pass do nothing.
            PutBackStatements(res);
            Delete(res);
            return res;
        }

        /// <summary>A result deleted in an unreconcile (the result list's delete, in the UnRec context) puts its statements back too.</summary>
        protected override void BeforeDeleteEntityFromDb(TRes res)
        {
            // Outside the UnRec context, deleting a result leaves its statements' states
            // unchanged.
            base.BeforeDeleteEntityFromDb(res);
            if (OperationCtx.IsContextActive(ReconciliationContext.UnRec)) PutBackStatements(res);
        }

        /// <summary>The result's statements not yet put back go back to not reconciled.</summary>
        private void PutBackStatements(TRes res)
        {
            // Only statements not yet NotReconciled are reset. Each reset statement also drops its
            // link to this result, so the result no longer appears among the statement's results.
            using (OperationCtx.AddContext(ReconciliationContext.Reconciliation))
            {
                foreach (var l in res.Entities1.Where(l => l.Ent.RecState != ReconciledEntityState.NotReconciled).ToList()) { EntityReconciled1(l.Ent, ReconciledEntityState.NotReconciled); l.Ent.Results.Remove(l); }
                foreach (var l in res.Entities2.Where(l => l.Ent.RecState != ReconciledEntityState.NotReconciled).ToList()) { EntityReconciled2(l.Ent, ReconciledEntityState.NotReconciled); l.Ent.Results.Remove(l); }
            }
        }

        /// <summary>
        /// By default no statements are restored.
        /// </summary>
        protected virtual IReadOnlyCollection<TEnt2> RestorePreRecState(TRes res, IList<EntityWithExtenders<TEnt2, TId2>> ent2WithExt) => new TEnt2[0];

        /// <summary>
        /// Unreconciles only the given ids that are propositions; the boolean outcome is returned
        /// boxed.
        /// </summary>
        public virtual object UnReconcilePropositionObj(IEnumerable<long> ids) =>
            UnreconcileResults(Queryable.Where(r => ids.Contains(r.Id) && (r.ResTp == RcnType.ReconProposition || r.ResTp == RcnType.CancellProposition)).Select(r => r.Id).ToList());

        /// <summary>
        /// Returns the ids of the results created by one run, materialized immediately.
        /// </summary>
        public virtual IEnumerable<long> GetResultsByRunId(long runId) => Queryable.Where(r => r.Run.Id == runId).Select(r => r.Id).ToList();

        public virtual IEnumerable<long> GetResultsByRunsIds(IEnumerable<long> runsIds)
        {
            // The run ids are copied into a list before the query, so the input sequence is
            // enumerated only once.
            var ids = runsIds.ToList();
            return Queryable.Where(r => ids.Contains(r.Run.Id)).Select(r => r.Id).ToList();
        }
        #endregion
    }
}

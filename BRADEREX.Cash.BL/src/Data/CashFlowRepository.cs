/*
 * Saves, deletes, clones and generates cash flows on top of the generic statement repository. It
 * keeps three kinds of dependent data in step with each flow: fee flows in its Fees collection,
 * mirror flows on intercompany accounts held in the same collection, and bindings to
 * reconciliation results. Saves and deletes run under a lock on the flow's account and branch on
 * the operation contexts active at the time, which decide whether fees are rebuilt, origin edit
 * flags set and result totals refreshed, and whether mirrors are fully rebuilt or only updated.
 * Fees come from IFeeBL, and each new fee is saved back through SaveOrUpdateImpl, so it takes the
 * same path as its parent. Mirror flows are built from the flow's interco fields through
 * IIntercoPaymentBL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.XEye;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.XEye;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowRepository : StatementRepository<CashFlow, long, Account2Cash, AccountBaseCompany, RcnBnkFlowResult,
        RcnBnkFlow2Flow, CashFlowOrigin, CashAllowEntriesBeforeInitialBalanceSetting,
        CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>,
        ICashFlowRepository
    {
        private readonly Lazy<IFeeBL> _feeBL;
        private readonly Lazy<IIntercoPaymentBL> _intercoPaymentBL;
        private readonly Lazy<IAvailabilityConditionRepository> _avlblRepo;
        /// <summary>
        /// Wraps CashFlowsGeneratorBLHlp.GetFor in a memoizing function keyed by generator type;
        /// SaveOrUpdateImpl passes the unproxied type, so a proxy and its real class share one key.
        /// </summary>
        private readonly Func<Type, ICashFlowsGeneratorBL> _generatorBLByTp = CacheHelper.MemoizeLocal<Type, ICashFlowsGeneratorBL>(CashFlowsGeneratorBLHlp.GetFor);
        private IFeeBL FeeBL => _feeBL.Value;
        protected IIntercoPaymentBL IntercoPaymentBL => _intercoPaymentBL.Value;
        private IAvailabilityConditionRepository AvlblRepo => _avlblRepo.Value;
        /// <summary>
        /// Every dependency is lazy, so nothing is resolved until FeeBL, IntercoPaymentBL or
        /// AvlblRepo is first read; the balance repository is rewrapped, still unresolved, as the
        /// balance-impacts lazy the base class takes.
        /// </summary>
        public CashFlowRepository(Lazy<IRepositoryExtended<RcnBnkFlowResult, long>> resRepo, Lazy<IFeeBL> feeBL, Lazy<IAccountCfBalanceRepository> balanceRepo, Lazy<IIntercoPaymentBL> intercoPaymentBL, Lazy<IAvailabilityConditionRepository> avlblRepo)
            : base(resRepo, new Lazy<IAccountBalanceImpacts<CashFlow, long>>(() => balanceRepo.Value))
        {
            _feeBL = feeBL;
            _intercoPaymentBL = intercoPaymentBL;
            _avlblRepo = avlblRepo;
        }

        /// <summary>A flow saved from its card gets what the card leaves to the server (its countervalue, direction, budget
        /// code, value date) before it is validated, as the generated flows get it.</summary>
        protected override void BeforeUpdate(CashFlow entity, bool isNew)
        {
            IocContainer.Get<MiroLin.Tech.BL.EntityInitialization.IInitializableEntityBL<CashFlow, long>>().Initialize(entity, isNew);
        }

        /// <summary>
        /// For a persisted flow this lets the generator react, stamps origin edit flags, rebuilds
        /// fees and drops result bindings when the account changes. A new flow gets its fees. Both
        /// kinds then get balance impact, result totals where allowed, mirror sync, the base save
        /// and XEye state propagation to their fees.
        /// </summary>
        protected override CashFlow SaveOrUpdateImpl(CashFlow entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            CashFlow res = null;
            // Locks on entity.Account with the same arguments the two delete overloads use.
            RedisLockManager.ExecuteLocked(() =>
            {
                // Contexts and the XEyeState are read before anything changes, so the final
                // propagation compares against the state the flow had on entry.
                var isCashBalanceCtx = OperationCtx.IsContextActive(BalanceModificationContext.Edit);
                var isCashReconciliationContext = RcnStatementEx.IsReconciliationContextActive(entity);
                var initialState = entity.XEyeState;
                if (!Ses.IsEntityTransient(entity))
                {
                    var isEdit = OperationCtx.IsContextActive(TransactionModificationContext.Edit);
                    // When only audit-excluded properties are dirty, the save takes a short path:
                    // mirrors are synced and the flow saved, but fees, origin flags, result
                    // bindings, balance impact and result totals are left untouched.
                    if (EntityDirtyStateHelper.IsOnlyAuditExcludedPropertiesDirtyCheck(entity))
                    {
                        using (OperationCtx.AddContext(CashFlowModificationContext.EditWithInterco))
                        {
                            SyncIntercoFlows(entity);
                        }
                        res = base.SaveOrUpdateImpl(entity);
                        ActalizeXEStatusForDependebtCashFlow(initialState, entity);
                        return;
                    }
                    if (isCashReconciliationContext)
                    {
                        var generator = entity.Generator;
                        // In a reconciliation context, a generator that is still a proxy is
                        // replaced by the unproxied object.
                        if (generator != null && TypeExtentions.IsNHibProxy(generator.GetType()))
                        {
                            entity.Generator = (CashFlowsGenerator)TypeExtentions.UnProxy(entity.Generator);
                        }
                    }
                    if (entity.Generator != null && !OperationCtx.IsContextActive(TransactionModificationContext.EditByCashFlowUpdate))
                    {
                        _generatorBLByTp(entity.Generator.GetTypeUnproxied()).OnCashFlowUpdate(entity);
                    }
                    // Dirty names are computed once and memoized, so the checks below and
                    // OnEntryWithResEdit share one list.
                    var updatedPropNames = CacheHelper.MemoizeLocal(() => this.DirtyPropertiesNames(entity, true));
                    var dirtyProps = updatedPropNames();
                    if (dirtyProps.Count != 0)
                    {
                        // Only flows not created manually get edit flags, and only outside
                        // transaction edit, reconciliation and balance edit. Flags are OR-ed onto
                        // the old ones. Example: Amount and Description dirty add EditedAmt and
                        // EditedMisc and clear NotEdited; Account counts as a dimension.
                        if (entity.Origin != StatementOriginCash.ManualCreated && !isEdit && !isCashReconciliationContext && !isCashBalanceCtx)
                        {
                            if (dirtyProps.Any(x => Array.IndexOf(_ammountPropsName, x) != -1))
                            {
                                entity.OriginFlags |= OriginFlags.EditedAmt;
                            }
                            if (dirtyProps.Any(x => Array.IndexOf(_dimsPropsName, x) != -1))
                            {
                                entity.OriginFlags |= OriginFlags.EditedDims;
                            }
                            if (dirtyProps.Except(_ammountPropsName).Except(_dimsPropsName).Any())
                            {
                                entity.OriginFlags |= OriginFlags.EditedMisc;
                            }
                            entity.OriginFlags &= ~OriginFlags.NotEdited;
                        }
                        //if parent, generate/update fees
                        if (entity.ParentFlow == null
                            ||
                            entity.ParentFlow.Interco == true && entity.Account.IsIntercoAccount()) // case for interco fees
                        {
                            // Fees are rebuilt only for a top-level flow, or for a flow on an
                            // interco account under an interco parent, when a fee-relevant
                            // property changed and no cancellation is running. AddFees still keeps
                            // existing fees that are actual or (pre)reconciled.
                            if (dirtyProps.Any(x => Array.IndexOf(_feeDirtyProps, x) != -1))
                            {
                                if (!OperationCtx.IsContextActive(ReconciliationContext.Cancelation))
                                {
                                    AddFees(entity, true);
                                }
                            }
                        }
                    }
                    // OnEntryWithResEdit is called for any bound flow outside balance edit, but it
                    // acts only on an account change.
                    if (entity.Results.Count > 0 && !isCashBalanceCtx)
                    {
                        OnEntryWithResEdit(entity, updatedPropNames);
                    }
                }
                else if (!OperationCtx.IsContextActive(CashReconciliationContext.AutoReconciliation)
                    && !OperationCtx.IsContextActive(CashReconciliationContext.ManualGeneration)
                    && !OperationCtx.IsContextActive(ReconciliationContext.Cancelation))
                {
                    // A new flow gets its fees here, except during auto reconciliation, manual
                    // generation or cancellation; those fees are saved before the flow itself is
                    // saved below.
                    AddFees(entity, false);
                }
                DoImpactOnEntryEdit(entity, false);
                if (!Ses.IsEntityTransient(entity))
                {
                    // Result totals are refreshed only for persisted flows, and not in
                    // reconciliation or balance edit contexts.
                    if (!isCashReconciliationContext && !isCashBalanceCtx)
                    {
                        UpdateResultsTotals(entity);
                    }
                }
                // In reconciliation or CPW contexts existing mirrors are only updated, never
                // created or removed; otherwise SyncIntercoFlows may create, reinitialize or
                // delete them.
                using (OperationCtx.AddContext(CashFlowModificationContext.EditWithInterco))
                {
                    if (isCashReconciliationContext || OperationCtx.IsContextActive(CashFlowModificationContext.EditCPW))
                    {
                        SyncIntercoFlowsState(entity);
                    }
                    else
                    {
                        SyncIntercoFlows(entity);
                    }
                }
                res = base.SaveOrUpdateImpl(entity);
                ActalizeXEStatusForDependebtCashFlow(initialState, res);
            }, entity.Account, 100, 5000, 300, () => SR.Account + " (" + SR.Code + " = '" + entity.Account.Master.Code + "')");
            return res;
        }

        /// <summary>
        /// Пересохраняем все зависимые от this.entity cf (любой уровень, т.е. кусочками), если 
        /// 1)самый зависимый имеет состояние "деньги идут" или
        /// 2) у this.entity было сотояние "деньги идут" (отменили XE)
        /// </summary>
        /// <param name="initialState">Состояние до обновления</param>
        /// <param name="entity"></param>
        private void ActalizeXEStatusForDependebtCashFlow(XEyeState initialState, CashFlow entity)
        {
            // && binds tighter than ||, so a restore from a shadow copy forces propagation even
            // when the state is unchanged; a flow without fees always returns here.
            if (entity.Fees.Count == 0 || entity.XEyeState == initialState && !MiroLin.BL.IocContainer.Get<IOprnContext>().IsContextActive(EntityWithXEyeModificationContext.RestoreFromShadowCopy))
            {
                return;
            }
            // Fees get DependentActive where the parent is Active and any other state as it is.
            // The loop covers the flow's direct Fees and saves each through the session.
            var propogatedStatus = entity.XEyeState;
            if (propogatedStatus == XEyeState.Active)
            {
                propogatedStatus = XEyeState.DependentActive;
            }
            foreach (var fee in entity.Fees)
            {
                fee.XEyeState = propogatedStatus;
                Ses.Save(fee);
            }
        }

        /// <summary>
        /// Обновляет подсчетные колонки RcnBnkFlowResult (ResidualCredit, ResidualDebit, ...)
        /// </summary>
        /// <param name="entity">Денежный поток которые попадает в результат сверки</param>
        public override void UpdateResultsTotals(CashFlow entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            // Read and update rights on results are switched on only inside this block, so the
            // refresh does not depend on the caller's own rights to results.
            using (var fright = MiroLin.BL.IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor<RcnBnkFlowResult>(_rights2EnableInUpdateResultsTotals))
            {
                // The id is copied to a local so the query captures a plain value. Only
                // reconciliation and proposition results count, and results already marked for
                // deletion are filtered out in memory after the query.
                var eid = entity.Id;
                var res = ResRepository.Queryable.Where(r => r.Entities2.Any(e => e.Ent.Id == eid) &&
                    (r.ResTp == RcnType.Reconciliation || r.ResTp == RcnType.ReconProposition)).AsEnumerable().Where(t => !IsEntityMarkedForDelete(t)).ToArray();
                if (res.IsNullOrEmpty())
                {
                    return;
                }
                // Each binding of this flow in those results takes the flow's current Amount, and
                // the results then go to ResRepository.Update in one call.
                foreach (var e in res.SelectMany(t => t.Entities2).Where(t => t.Ent.Id == eid))
                {
                    e.Ent.Amount = entity.Amount;
                }
                ResRepository.Update(res);
            }
        }

        protected override void OnEntryWithResEdit(CashFlow entity, Func<IReadOnlyCollection<string>> dirtyProps)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            if (dirtyProps == null)
            {
                throw new ArgumentNullException(nameof(dirtyProps));
            }

            // Bindings survive every change except one of Account. The old account is read deep
            // from the original state, and a null on either side or the same id leaves them alone.
            if (!dirtyProps().Contains(nameof(CashFlow.Account)))
            {
                return;
            }
            var oldAcc = (Account2Cash)GetOriginalEntityProperty(entity, nameof(CashFlow.Account), DirtyAnalysisMode.CmpDeep);
            if (entity.Account == null || oldAcc == null || entity.Account.Id == oldAcc.Id)
            {
                return;
            }
            var resBlRep = MiroLin.BL.IocContainer.Get<ICashRcnResultBaseRepository>();
            // Each binding is detached from its result, which is then updated or, when it has no
            // statements left, deleted; afterwards the flow holds no results and is NotReconciled.
            foreach (RcnBnkFlow2Flow bindingItem in entity.Results)
            {
                var res = bindingItem.Result;
                bindingItem.Result.Entities2.Remove(bindingItem);
                ICashRcnResultBaseRepository resBaseRep = resBlRep;
                resBaseRep.UpdateOrDeleteIfNoStatements(res);
            }
            entity.Results.Clear();
            entity.RecState = ReconciledEntityState.NotReconciled;
        }

        protected override void BeforeDeleteEntityFromDb(CashFlow entity)
        {
            // Takes the flow out of every result that binds it through Entities2 before the row is
            // deleted.
            ExcludeEntityFromAllResultsDeleteResultIfNeeded(entity, x => x.Entities2);
        }

        protected override void DeleteEntityImpl(CashFlow entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            // Under the account lock, the flow leaves its parent's fees and its mirror flows are
            // deleted before the base delete.
            RedisLockManager.ExecuteLocked(() =>
            {
                RemoveFee(entity);
                RemoveIntercoFlows(entity);
                base.DeleteEntityImpl(entity);
            }, entity.Account, 100, 5000, 300, () => SR.Account + " (" + SR.Code + " = '" + entity.Account.Master.Code + "')");
        }

        protected override void DeleteEntityImpl(EntityWithExtenders<CashFlow, long> entityWithExtenders)
        {
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException(nameof(entityWithExtenders));
            }
            RedisLockManager.ExecuteLocked(() =>
            {
                RemoveFee(entityWithExtenders.Entity);
                RemoveIntercoFlows(entityWithExtenders.Entity);
                // By now RemoveIntercoFlows has taken the mirrors out of Fees, so this snapshot
                // holds only the other fees.
                Delete(entityWithExtenders.Entity.Fees.ToList()); // its other fees go with it (else still pointing at it)
                base.DeleteEntityImpl(entityWithExtenders);
            }, entityWithExtenders.Entity.Account, 100, 5000, 300, () => SR.Account + " (" + SR.Code + " = '" + entityWithExtenders.Entity.Account.Master.Code + "')");
        }

        private static void RemoveFee(CashFlow cashFlow)
        {
            // A flow on an interco account stays in its parent's Fees; any other child is removed,
            // so the parent does not keep a deleted fee.
            if (cashFlow.ParentFlow != null && !IsIntercoFlow(cashFlow))
            {
                //remove newly added sourceFee from Fees collection
                cashFlow.ParentFlow.Fees.Remove(cashFlow);
            }
        }

        /// <summary>
        /// For manually created CFs generates fees if defined in purase corr. table. 
        /// Whenever CF manuall generated (not from Statement)
        /// </summary>
        /// <param name="ents1"></param>
        /// <param name="ents2"></param>
        public void GenerateOptionalFeesForManual(IReadOnlyCollection<BankTransaction> ents1, IReadOnlyCollection<CashFlow> ents2)
        {
            // Only the first bank transaction and the first flow are read. The transaction's
            // account picks the correspondence rule; its BTC and the flow's code pick the row, and
            // the outcome applies to every flow in ents2.
            if (ents1.IsNullOrEmpty() || ents2.IsNullOrEmpty()) { return; }
            var btc = ents1.First();
            var account = btc.Account;
            var corrIdR = MiroLin.BL.IocContainer.Get<IBtc2FlowCorrespondenceIdentificRuleRepository>();
            var corrIdRule = corrIdR.GetCorrespondenceRule(account, true);
            if (corrIdRule == null) { return; }
            var corrTable = corrIdRule.Correspondence.Correspondences;
            if (corrTable.IsNullOrEmpty()) { return; }
            var btcId = btc.BTC.Id;
            var flowCodeId = ents2.First().FlowCode.Id;
            // A row that matches both maps but does not allow ManualGen is passed over, so the
            // first row that matches and allows ManualGen wins.
            var corr = corrTable.FirstOrDefault(t =>
            {
                if (t.LeftMap.Any(u => u.Id == btcId) && t.RightMap.Any(v => v.Id == flowCodeId))
                { return t.ApplicableInGen.HasFlags(CorrespondenceApplicabilityGen.ManualGen); }
                return false;
            });
            if (corr == null) { return; }
            if (!corr.GenerateFee) { return; }//we do this check after we found corr to be able to differentiate is corr will be only skipped or really not found
            foreach (var ent in ents2)
            {
                // Fees are added without deleting old ones; a flow that already has an actual or
                // (pre)reconciled fee gets none.
                AddFees(ent);
            }
        }

        public IList<CashFlow> GetAutoGeneratedFlowsForFeeCreation(OperationRegistry operation)
        {
            // Flows come from one run's reconciliation results in three passes: rules with
            // GenerateFee, per-process rule overrides with GenerateFee, and generation
            // correspondences with GenerateFee. The list is not deduplicated, so a flow found by
            // several passes or bound to several results appears more than once.
            var allFeesFromAutoRecFlows = new List<CashFlow>();

            var resls = ResRepository.Queryable.Where(e => operation.Id == e.Run.Id && e.Rule.RuleType == RuleType.Reconciliation).ToList();
            if (resls.IsNullOrEmpty())
            {
                return allFeesFromAutoRecFlows;
            }

            //Get all fees from autoreconciliation flows if needed
            foreach (var rule in resls.Select(r => r.Rule).Where(r => r.GenerateFee == true).GroupBy(r => r.Id).Select(g => g.First()))
            {
                var rid = rule.Id;
                allFeesFromAutoRecFlows.AddRange(resls.Where(r => r.Rule.Id == rid).SelectMany(r => r.Entities2).Select(y => y.Ent).ToList());
            }

            //Get all fees from autoreconciliation flows if needed (with overrided rules)
            foreach (var process2rule in resls.SelectMany(p => p.Process.Rules).Where(r => r.GenerateFee == true).GroupBy(r => new { RuleId = r.Rule.Id, ProcessId = r.Process.Id }).Select(g => g.First()))
            {
                var rid = process2rule.Rule.Id;
                var pid = process2rule.Process.Id;
                allFeesFromAutoRecFlows.AddRange(
                    resls.Where(r => r.Rule.Id == rid && r.Process.Id == pid)
                        .SelectMany(r => r.Entities2).Select(y => y.Ent).ToList());
            }

            // The correspondence pass runs only if at least one result's rule uses
            // StatementRelation.UseSetup.
            if (resls.All(r => r.Rule.StatementRelation != StatementRelation.UseSetup))
            {//if there is no susp acc rules then return
                return allFeesFromAutoRecFlows;
            }

            // The correspondence rule comes from the first result's account and serves all
            // UseSetup results of the run.
            var firstAcc = resls[0].Account;
            var corrBll = MiroLin.BL.IocContainer.Get<IBtc2FlowCorrespondenceIdentificRuleRepository>();
            var accountCasuse = corrBll.GetCorrespondenceRule(firstAcc, true);
            if (accountCasuse == null)
            {//if there is no correspondence then return
                return allFeesFromAutoRecFlows;
            }
            var initCorr = accountCasuse.Correspondence.Correspondences;
            if (initCorr.IsNullOrEmpty())
            {//if correspondence is null then return
                return allFeesFromAutoRecFlows;
            }

            // Each matching correspondence adds the UseSetup flows whose flow code is in its right
            // map, so a flow can be added once per correspondence.
            foreach (var corr in initCorr.Where(c => c.GenerateFee && c.CorrespondenceType == CorrespondenceType.Generation))
            {
                allFeesFromAutoRecFlows.AddRange(
                    resls.Where(r => r.Rule.StatementRelation == StatementRelation.UseSetup).
                        SelectMany(r => r.Entities2)
                        .Where(e => corr.RightMap.Any(m => m.Id == e.Ent.FlowCode.Id))
                        .Select(e => e.Ent).ToList());
            }
            return allFeesFromAutoRecFlows;
        }

        private void AddFees(CashFlow entity, bool clearEntityFees = false)
        {
            // Existing fees that are actual, reconciled or pre-reconciled block regeneration, so
            // they are never deleted or replaced here, even with clearEntityFees.
            if (entity.Fees.Any(f => f.Status == CashFlowStatus.Actual || f.RecState == ReconciledEntityState.Reconciled || f.RecState == ReconciledEntityState.PreReconciled || f.RecState == ReconciledEntityState.Reconciled || f.RecState == ReconciledEntityState.Reconciled))
            {
                return;
            }
            // Old fees and their own fees are deleted before new ones are requested; when FeeBL
            // returns none, the flow is left without fees.
            if (clearEntityFees)
            {
                DeleteFees(entity);
            }
            var createFees = FeeBL.GetFees(entity);
            if (createFees.Count == 0)
            {
                return;
            }
            AddFees(entity, createFees);
        }

        public void DeleteFees(CashFlow entity)
        {
            // On an interco flow, fees on interco accounts are mirror flows owned by
            // SyncIntercoFlows and are not deleted here. A fee's own fees (its fee on fee) go first.
            foreach (var fee in entity.Fees.ToList().Where(cf => entity.Interco == false || cf.Account.IsIntercoAccount() == false))
            {
                // The ToList snapshot lets fees be removed from the collection while it is
                // iterated.
                entity.Fees.Remove(fee);
                DeleteFees(fee);
                DoDelete(fee);
            }
        }

        public void AddFees(CashFlow entity, IReadOnlyCollection<CashFlow> createFees)
        {
            // New fees join the parent's collection before each is saved; the fees on a fee, which
            // GetFees attached to it (the fee's own save looks for none), are saved after the fees.
            entity.Fees.UnionWith(createFees);
            // For a child on an interco account, its fees take its Status and RecState after their
            // own save.
            var isInterco = entity.Account.IsIntercoAccount() && entity.ParentFlow != null;
            foreach (var fee in createFees.Concat(createFees.SelectMany(f => f.Fees)).ToList())
            {
                // For a negative parent TrnAmount, each fee's TrnAmount and Amount change sign and
                // it takes the parent's status and description. Example: parent -100 and fee 2
                // give a fee of -2. A fee on a fee is checked against the same parent.
                if (entity.TrnAmount < 0)
                {
                    fee.TrnAmount = -fee.TrnAmount;
                    fee.Amount = -fee.Amount;
                    fee.Status = entity.Status;
                    fee.Description = entity.Description;
                }
                // Each fee goes through the full save path, including its account lock and interco
                // sync.
                SaveOrUpdateImpl(fee);
                if (isInterco)
                {
                    fee.Status = entity.Status;
                    fee.RecState = entity.RecState;
                }
            }
        }

        public override IDictionary<long, DebitCreditAmountPair> GetNonRecStatementsSumByAcc(IReadOnlyCollection<long> accIds, DateTime dateTo)
        {
            throw new NotImplementedException();
        }

        public override FunctionalRightsContainer GetFunctionalRightsContainer()
        {
            return new CashFlowRights();
        }

        private static bool IsIntercoFlow(CashFlow cashFlow)
        {
            return cashFlow.Account.IsIntercoAccount();
        }
        /// <summary>
        /// Amount group for EditedAmt; a dirty name in neither this group nor the dimension group
        /// counts as EditedMisc.
        /// </summary>
        private static readonly string[] _ammountPropsName = new[] { nameof(CashFlow.Amount), nameof(CashFlow.TrnAmount), nameof(CashFlow.TrnCurrency) };
        /// <summary>
        /// Dimension group for EditedDims; Account also appears among the fee triggers.
        /// </summary>
        private static readonly string[] _dimsPropsName = new[] { nameof(CashFlow.FlowCode), nameof(CashFlow.BudgetCode), nameof(CashFlow.TrnDate), nameof(CashFlow.ValueDate), nameof(CashFlow.Account) };
        /// <summary>
        /// A change to any of these makes SaveOrUpdateImpl rebuild fees; a change to any other
        /// property keeps them.
        /// </summary>
        private static readonly string[] _feeDirtyProps = new[] { nameof(CashFlow.Account), nameof(CashFlow.FlowCode), nameof(CashFlow.IsDebit), nameof(CashFlow.Number), nameof(CashFlow.QuotationPlace), nameof(CashFlow.TrnAmount), nameof(CashFlow.TrnCurrency), nameof(CashFlow.TrnDate), nameof(CashFlow.Description), nameof(CashFlow.Reference) };
        /// <summary>
        /// Rights on RcnBnkFlowResult that are enabled only while UpdateResultsTotals runs.
        /// </summary>
        private static readonly ISimpleRight[] _rights2EnableInUpdateResultsTotals = new ISimpleRight[] { SimpleRight<ReadRight>.Inst, SimpleRight<UpdateRight>.Inst };

        private void RemoveIntercoFlows(CashFlow cashFlow)
        {
            // Mirrors are chosen here by IsIntercoAccount, while SyncIntercoFlows and
            // SyncIntercoFlowsState choose fees by GetIntercoAccount.
            var intercoFlows = cashFlow.Fees.Where(cf => cf.Account.IsIntercoAccount()).ToList();
            RemoveIntercoFlows(cashFlow, intercoFlows);
        }

        private void RemoveIntercoFlows(CashFlow cashFlow, List<CashFlow> intercoFlows)
        {
            // Each mirror's origin is reset to AlgCreated and it is detached from the parent
            // before the whole batch is deleted.
            foreach (var intercoFlow in intercoFlows)
            {
                intercoFlow.Origin = new CashFlowOrigin(StatementOriginCash.AlgCreated);
                cashFlow.Fees.Remove(intercoFlow);
            }
            Delete(intercoFlows);
        }

        public void SyncIntercoFlows(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new ArgumentNullException(nameof(cashFlow));
            }
            if (IsIntercoFlow(cashFlow))
            {
                return;
            }
            // Existing mirrors are the fees whose account has an interco account.
            var intercoFlows = cashFlow.Fees.Where(cf => cf.Account.GetIntercoAccount() != null).ToList();
            if (cashFlow.Interco)
            {
                // && binds before ||, so IAcc alone is enough. An interco flow with neither IAcc
                // nor a counterparty company under the chart keeps whatever mirrors it has.
                if (!(cashFlow.UseIntercoChart && cashFlow.ICntpCmp != null || cashFlow.IAcc != null))
                {
                    return;
                }
                if (intercoFlows.Count > 0)
                {
                    if (cashFlow.UseIntercoChart && cashFlow.ICntpCmp != null)
                    {
                        // In chart mode the mirrors are updated in place when no virtual route is
                        // set, or when the route derived from the existing mirrors and Route
                        // equals it; otherwise they are deleted and generated anew.
                        if (String.IsNullOrEmpty(cashFlow.VirtualRoute) || IntercoPaymentBL.GetVirtualRote(intercoFlows, cashFlow.Route) == cashFlow.VirtualRoute)
                        {
                            UpdateIntercoFlowsProperties(cashFlow, intercoFlows);
                            return;
                        }
                        RemoveIntercoFlows(cashFlow, intercoFlows);
                        CreateIntercoFLows(cashFlow);
                    }
                    else
                    {
                        // In account mode the mirrors on IAcc and ICntpAcc are reused by account
                        // id or created. A debit flow puts ICrCode on IAcc and IDbCode on
                        // ICntpAcc; a credit flow does the reverse. Example: mirrors on IAcc and
                        // an old account X plus a new ICntpAcc leave IAcc reinitialized, ICntpAcc
                        // created and X deleted.
                        var list = new List<CashFlow>();
                        var flow = intercoFlows.Find(x => x.Account.Id == cashFlow.IAcc.Id);
                        if (flow != null)
                        {
                            intercoFlows.Remove(flow);
                            InitIntercoFlow(flow, cashFlow, cashFlow.IsDebit ? cashFlow.ICrCode : cashFlow.IDbCode);
                        }
                        else
                        {
                            flow = CreateIntercoFlow(cashFlow, cashFlow.IAcc, cashFlow.IsDebit ? cashFlow.ICrCode : cashFlow.IDbCode);
                            cashFlow.Fees.Add(flow);
                        }
                        list.Add(flow);
                        if (cashFlow.ICntpAcc != null)
                        {
                            flow = intercoFlows.Find(x => x.Account.Id == cashFlow.ICntpAcc.Id);
                            if (flow != null)
                            {
                                intercoFlows.Remove(flow);
                                InitIntercoFlow(flow, cashFlow, cashFlow.IsDebit ? cashFlow.IDbCode : cashFlow.ICrCode);
                            }
                            else
                            {
                                flow = CreateIntercoFlow(cashFlow, cashFlow.ICntpAcc, cashFlow.IsDebit ? cashFlow.IDbCode : cashFlow.ICrCode);
                                cashFlow.Fees.Add(flow);
                            }
                            list.Add(flow);
                        }
                        if (intercoFlows.Count > 0)
                        {
                            RemoveIntercoFlows(cashFlow, intercoFlows);
                        }
                        // Reused and new mirrors are saved together; any left over were deleted
                        // just before.
                        Update(list);
                    }
                }
                else
                {
                    CreateIntercoFLows(cashFlow);
                }
                return;
            }
            // A flow not marked Interco loses all its mirrors.
            if (intercoFlows.Count > 0)
            {
                RemoveIntercoFlows(cashFlow, intercoFlows);
            }
        }

        private void CreateIntercoFLows(CashFlow cashFlow)
        {
            IReadOnlyList<CashFlow> intercoFlows = null;
            if (cashFlow.UseIntercoChart && cashFlow.ICntpCmp != null)
            {
                // The pair is ordered by direction: for a debit flow the counterparty company
                // comes first and the account owner second, for a credit flow the reverse.
                intercoFlows = IntercoPaymentBL.GenerateCashFlows(cashFlow.IsDebit ? cashFlow.ICntpCmp : cashFlow.Account.Master.AccOwner, cashFlow.IsDebit ? cashFlow.Account.Master.AccOwner : cashFlow.ICntpCmp,
                        cashFlow.IDbCode, cashFlow.ICrCode, null, null, cashFlow.TrnCurrency, cashFlow.Status, cashFlow.Status, cashFlow.TrnDate, cashFlow.ValueDate, cashFlow.ValueDate, cashFlow.TrnAmount, cashFlow.Amount, cashFlow.Description, cashFlow.Description,
                        StatementOriginCash.AlgCreated, cashFlow.Reference, cashFlow.Reference, cashFlow.Route, cashFlow.VirtualRoute, cashFlow.RecState);
            }
            else if (cashFlow.IAcc != null)
            {
                // Uses the same rule for codes by direction as the account mode of
                // SyncIntercoFlows.
                var intercoFlow1 = CreateIntercoFlow(cashFlow, cashFlow.IAcc, cashFlow.IsDebit ? cashFlow.ICrCode : cashFlow.IDbCode);
                var list = new List<CashFlow>() { intercoFlow1 };
                if (cashFlow.ICntpAcc != null)
                {
                    var intercoFlow2 = CreateIntercoFlow(cashFlow, cashFlow.ICntpAcc, cashFlow.IsDebit ? cashFlow.IDbCode : cashFlow.ICrCode);
                    list.Add(intercoFlow2);
                }
                intercoFlows = list;
            }
            // When neither mode applies or nothing is generated, Fees stays unchanged.
            if (intercoFlows == null || intercoFlows.Count == 0)
            {
                return;
            }
            foreach (var intercoFlow in intercoFlows)
            {
                cashFlow.Fees.Add(intercoFlow);
            }
            Update(intercoFlows);
        }

        private void UpdateIntercoFlowsProperties(CashFlow cashFlow, List<CashFlow> intercoFlows)
        {
            // A null IDbCode or ICrCode falls back to the flow code of the existing debit or
            // credit mirror, so the mirrors keep their codes when the parent has none set.
            IntercoPaymentBL.UpdateCashFlows(intercoFlows, cashFlow.IDbCode ?? intercoFlows.Find(x => x.IsDebit)?.FlowCode, cashFlow.ICrCode ?? intercoFlows.Find(x => !x.IsDebit)?.FlowCode, null, null, cashFlow.TrnCurrency, cashFlow.Status, cashFlow.Status, cashFlow.TrnDate, cashFlow.ValueDate, cashFlow.ValueDate, cashFlow.TrnAmount, cashFlow.Amount, cashFlow.Description, cashFlow.Description, null, cashFlow.Reference, cashFlow.Reference, cashFlow.RecState, false, false);
        }

        private CashFlow CreateIntercoFlow(CashFlow cashFlow, Account2Cash account, FlowCode code)
        {
            // Builds a new AlgCreated mirror from the parent's currency, status, dates, amounts,
            // description, reference and reconciliation state.
            return IntercoPaymentBL.CreateFlow(account, code, null, cashFlow.TrnCurrency, cashFlow.Status, cashFlow.TrnDate, cashFlow.ValueDate, cashFlow.TrnAmount, cashFlow.Amount, cashFlow.Description, StatementOriginCash.AlgCreated, cashFlow.Reference, cashFlow.RecState);
        }

        private void InitIntercoFlow(CashFlow flow, CashFlow cashFlow, FlowCode code)
        {
            // Writes the same values as CreateIntercoFlow onto an existing mirror, so it is reused
            // rather than replaced.
            IntercoPaymentBL.InitFlow(flow, code, null, cashFlow.TrnCurrency, cashFlow.Status, cashFlow.TrnDate, cashFlow.ValueDate, cashFlow.TrnAmount, cashFlow.Amount, cashFlow.Description, StatementOriginCash.AlgCreated, cashFlow.Reference, cashFlow.RecState);
        }

        public void SyncIntercoFlowsState(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new ArgumentNullException(nameof(cashFlow));
            }
            var intercoFlows = cashFlow.Fees.Where(cf => cf.Account.GetIntercoAccount() != null).ToList();
            if (intercoFlows.Count == 0)
            {
                return;
            }
            // A child on an interco account passes only Status and RecState to its mirrors. Any
            // other flow has all mirror properties refreshed; mirrors are neither created nor
            // removed, whatever Interco says.
            if (cashFlow.Account.IsIntercoAccount() && cashFlow.ParentFlow != null)
            {
                foreach (var intercoFlow in intercoFlows)
                {
                    intercoFlow.Status = cashFlow.Status;
                    intercoFlow.RecState = cashFlow.RecState;
                }
                Update(intercoFlows);
                return;
            }
            UpdateIntercoFlowsProperties(cashFlow, intercoFlows);
        }

        protected override bool IsXEyeActivationNeeded(IEntityWithXEye entity)
        {
            // The base decides only for a flow without a generator saved outside a reconciliation
            // context; every other flow returns false.
            if (((CashFlow)entity)?.Generator == null && entity != null && !RcnStatementEx.IsReconciliationContextActive((CashFlow)entity))
                return base.IsXEyeActivationNeeded(entity);
            return false;
        }

        protected override CashFlow CloneImpl(CashFlow entity)
        {
            // The interco fields are set on the base clone, so the clone keeps the setup from
            // which SyncIntercoFlows builds mirrors; a null source returns whatever the base
            // gives.
            var flow = base.CloneImpl(entity);
            if (entity != null)
            {
                flow.ICntpCmp = entity.ICntpCmp;
                flow.ICntpAcc = entity.ICntpAcc;
                flow.IAcc = entity.IAcc;
                flow.IDbCode = entity.IDbCode;
                flow.ICrCode = entity.ICrCode;
            }
            return flow;
        }

        /// <summary>
        /// A cursor starts at startDate and moves by the formula's unit; each formula date from it
        /// that is distinct and not before startDate is kept. With endDate the run stops at the
        /// first date past it or at maxFlows dates; without it, flowsNumber capped at maxFlows.
        /// includeFirst adds startDate on top of either limit. The flows themselves are not saved
        /// here.
        /// </summary>
        public IReadOnlyList<CashFlow> GeneratePeriodicFlows(Account2Cash account, FlowCode flowCode, BudgetCode budgetCode, Currency currency, CashFlowStatus status, decimal amount, DateTime startDate, DateTime? endDate, int flowsNumber, string frequency, bool includeFirst, int maxFlows = 1000)
        {
            var flows = new List<CashFlow>();
            List<DateTime> datesToGenerate = new List<DateTime>();
            if (includeFirst)
            {
                datesToGenerate.Add(startDate);
            }
            var model = SlidingDateCalculator.GetFormulaModel(frequency);
            // An unknown frequency gives an empty list, even when includeFirst asked for
            // startDate.
            if (model == null)
            {
                return flows;
            }
            Func<DateTime, DateTime> addToDate;
            // Any unit other than these steps the cursor by one day.
            switch (model.DateUnit)
            {
                case CalculatedDateUnit.Week:
                    addToDate = d => d.AddDays(7);
                    break;
                case CalculatedDateUnit.Month:
                    addToDate = d => d.AddMonths(1);
                    break;
                case CalculatedDateUnit.Quarter:
                    addToDate = d => d.AddMonths(3);
                    break;
                case CalculatedDateUnit.HalfYear:
                    addToDate = d => d.AddMonths(6);
                    break;
                case CalculatedDateUnit.Year:
                    addToDate = d => d.AddYears(1);
                    break;
                default:
                    addToDate = d => d.AddDays(1);
                    break;
            }
            DateTime date = startDate;
            if (endDate.HasValue)
            {
                // Example: with includeFirst and maxFlows 3 the limit is 4 dates, startDate plus
                // three computed ones.
                for (var dateToGenerate = SlidingDateCalculator.CalculateDateTime(model, date); dateToGenerate <= endDate && datesToGenerate.Count < maxFlows + (includeFirst ? 1 : 0); dateToGenerate = SlidingDateCalculator.CalculateDateTime(model, date))
                {
                    // A computed date already listed, such as startDate added by includeFirst, is
                    // skipped and does not count toward the limit.
                    if (dateToGenerate >= startDate && !datesToGenerate.Contains(dateToGenerate))
                    {
                        datesToGenerate.Add(dateToGenerate);
                    }
                    date = addToDate(date);
                }
            }
            else
            {
                // Example: flowsNumber 5 with maxFlows 3 becomes 3, then 4 with includeFirst.
                if (flowsNumber > maxFlows)
                {
                    flowsNumber = maxFlows;
                }

                if (includeFirst)
                {
                    flowsNumber++;
                }
                while (datesToGenerate.Count < flowsNumber)
                {
                    var dateToGenerate = SlidingDateCalculator.CalculateDateTime(model, date);
                    if (dateToGenerate >= startDate && !datesToGenerate.Contains(dateToGenerate))
                    {
                        datesToGenerate.Add(dateToGenerate);
                    }
                    date = addToDate(date);
                }
            }

            foreach (var genDate in datesToGenerate)
            {
                flows.Add(CreatePeriodic(account, flowCode, budgetCode, currency, status, amount, genDate));
            }
            return flows;
        }

        private CashFlow CreatePeriodic(Account2Cash account, FlowCode flowCode, BudgetCode budgetCode, Currency currency, CashFlowStatus status, decimal amount, DateTime trnDate)
        {
            var bl = AvlblRepo;
            // The value date comes from the availability conditions for the transaction date, flow
            // code and account; either id may be null.
            var availDate = bl.GetValueDate(trnDate, flowCode?.Id, account?.Id);
            var flow = CreateNewTemplate();
            flow.Account = account;
            flow.Amount = amount;
            flow.TrnCurrency = currency;
            flow.TrnAmount = amount;
            // Direction follows the flow code's subcategory; without a flow code IsDebit is false.
            flow.IsDebit = flowCode != null ? flowCode.FlowSubcategory.Direction == TrxDirection.Debit : false;
            flow.Status = status;
            flow.FlowCode = flowCode;
            flow.BudgetCode = budgetCode;
            flow.TrnDate = trnDate;
            flow.ValueDate = availDate;
            flow.Origin = new CashFlowOrigin(StatementOriginCash.Periodic);
            // Fees are added only when both account and flow code are set; AddFees saves them
            // through SaveOrUpdateImpl, while this method does not save the periodic flow itself.
            if (account != null && flowCode != null)
            {
                AddFees(flow);
            }
            return flow;
        }
    }

}

/*
 * Reconciles bank transactions (side 1) against cash flows (side 2) and stores the outcome as
 * reconciliation results, building on the generic result repository through the protected
 * overrides below. Each public entry point first sets up a manual reconciliation process object
 * from IoC factories and stores it in _currentProcess. The validation and post-reconcile hooks
 * then read that process and add their errors and steps to it. Reconcile-by-creation and
 * reconcile-by-replace map extended input into new cash flows, group them with the chosen bank
 * transactions and reconcile each group inside one session transaction. Unreconciling rebuilds the
 * pre-reconciliation state of cash flows, their SEPA extenders and their UDF values from the
 * Envers audit rows of the result's last revision. Cancellation throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml.XPath;
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.ZBA;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Criterion;
using NHibernate.Engine;
using NHibernate.Transform;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Side 1 is BankTransaction and side 2 is CashFlow, each keyed by long and linked to the
    /// result through RcnBnkFlow2Bnk and RcnBnkFlow2Flow. The instance keeps per-call state in the
    /// fields below, so one reconcile call on an instance configures how the hooks behave for that
    /// call.
    /// </summary>
    public class RcnBnkFlowResultRepository : RcnResultBaseRepository<RcnBnkFlowResult, BankTransaction, long,
            RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow,
            CashRcnEngineStat, CashRcnProcess, CashRcnRule, AccountBalanceBnk, AccountBalanceCf, Account2Cash, Account2Cash,
            CashDiscrepancyLimit, CashDiscrepancyApplicability,
            BankTransactionOrigin, CashFlowOrigin, RcnBnkFlowResultRights>,
        ICashRcnResultBaseRepository
    {
        /// <summary>
        /// Set by ValidateAndReconcileStatements, AcceptPropositionResult and ReconcileByCreation.
        /// CheckStatementsValidForReconciliation and OnReconciled dereference it without a null
        /// check, so a path that reaches those hooks must run one of these entry points first.
        /// </summary>
        private IManualRcnProcess _currentProcess;
        /// <summary>
        /// Starts true, and each of the three entry points sets it to false; no line in this class
        /// sets it back to true. While it is false, SaveOrUpdateImpl stores the discrepancy taken
        /// from LastSignedDescripancy instead of the value recomputed from the entities' amounts.
        /// </summary>
        private bool _calcDiscrepancyBasedOnEntsAmount = true;
        /// <summary>
        /// Read by RestorePreRecState to decide whether cash flows that reconciliation deleted are
        /// rebuilt on unreconcile. UnrecOneRelatedGroup switches it on only for the last result of
        /// a group, so a shared deleted cash flow is rebuilt once rather than once per result.
        /// </summary>
        private bool _restoreDeletedCfOnUnrecResult = true;

        /// <summary>
        /// Passes the lazily resolved statement, link and statistics repositories to the base class
        /// and adds no state of its own.
        /// </summary>
        public RcnBnkFlowResultRepository(
            Lazy<IStatementRepository<BankTransaction, long>> ent1Repo,
            Lazy<IStatementRepository<CashFlow, long>> ent2Repo,
            Lazy<IRepository<RcnBnkFlow2Bnk, long>> ent1LinkRepo,
            Lazy<IRepository<RcnBnkFlow2Flow, long>> ent2LinkRepo,
            ICashDiscrepancyLimitRepository discrLimitRepo,
            Lazy<IRcnEngineStatisticsBaseRepository<RcnBnkFlowResult, BankTransaction, long,
                    RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow,
                    CashRcnEngineStat, CashRcnProcess, CashRcnRule>>
                statisticRepo)
            : base(ent1Repo, ent2Repo, ent1LinkRepo, ent2LinkRepo, discrLimitRepo, statisticRepo)
        { }

        protected override CashDiscrepancyApplicability DiscrepancyApplicability_ManualRec => CashDiscrepancyApplicability.ManualRec;
        /// <summary>
        /// Gives the base class the bank transaction's account. A null transaction throws
        /// ArgumentNullException instead of returning null.
        /// </summary>
        protected override IEntity<long> Get1Acc(BankTransaction ent1)
        {
            if (ent1 != null)
                return ent1.Account;

            throw new ArgumentNullException(nameof(ent1));
        }

        /// <summary>
        /// Gives the base class the cash flow's account, with the same null handling as Get1Acc.
        /// </summary>
        protected override IEntity<long> Get2Acc(CashFlow ent2)
        {
            if (ent2 != null)
                return ent2.Account;

            throw new ArgumentNullException(nameof(ent2));
        }

        /// <summary>
        /// The cast to Account2Cash runs at once, so any other entity type throws here. The
        /// returned delegate reads Master.Code only when it is invoked, so the message text is
        /// built lazily, as "&lt;Account&gt; (&lt;Code&gt; = 'X')".
        /// </summary>
        protected override Func<string> GetAccUserFriendlyDescription(IEntity<long> acc)
        {
            var account = (Account2Cash)acc;
            return () => SR.Account + " (" + SR.Code + " = '" + account.Master.Code + "')";
        }

        /// <summary>
        /// Before the base save, recomputes the sums, the discrepancy and the account from the
        /// result's current links so that the stored totals match the linked entities.
        /// </summary>
        protected override RcnBnkFlowResult SaveOrUpdateImpl(RcnBnkFlowResult entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            // Filled through the ref argument by the CalculateDiscrepancy override: the first bank
            // transaction's account, else the first cash flow's.
            Account2Cash acc = null;

            // The links wrap the real entities, and Select(e => e.Ent) unwraps them into the bank
            // transaction list and the cash flow list.
            var discrepancy = CalculateDiscrepancy(entity.Entities1.Select(e => e.Ent).ToList(), entity.Entities2.Select(e => e.Ent).ToList(),
                out var isDebit, out var value, out var forecastSum, ref acc);
            // Manual paths keep the signed discrepancy from LastSignedDescripancy. Its magnitude
            // is stored and the sign decides the direction: -15 stores Discrepancy 15, with
            // IsDiscrepancyDebit taken from IsDebitDiscrepancy(-15).
            if (!_calcDiscrepancyBasedOnEntsAmount)
            {
                entity.Discrepancy = Math.Abs(LastSignedDescripancy);
                entity.IsDiscrepancyDebit = IsDebitDiscrepancy(LastSignedDescripancy);
            }
            else
            {
                entity.Discrepancy = discrepancy;
                entity.IsDiscrepancyDebit = isDebit;
            }

            // Sum1 is the bank side total and Sum2 the cash flow side total, both as returned by
            // CalculateDiscrepancy.
            entity.Sum1 = value;
            entity.Sum2 = forecastSum;
            entity.Account = acc;
            return base.SaveOrUpdateImpl(entity);
        }

        /// <summary>
        /// The base overload has no process mode or copy scheme, so here it throws
        /// NotSupportedException. The overload below builds the manual process and then calls the
        /// base version itself.
        /// </summary>
        public override RcnBnkFlowResult ValidateAndReconcileStatements(IdVerPair<long>[] ids1, IdVerPair<long>[] ids2, DateTime rcnDate, decimal discrepancy = 0M)
        {
            throw new NotSupportedException("Use method with copy-scheme-Id in Cash module");
        }
        /// <summary>
        /// Builds the manual process for the mode, the copy scheme, the target cash flow and the
        /// confirmation flags, and loads both sides by id. It then lets the process collect
        /// discrepancy and multi-account confirmations and computes the discrepancy. manRecContext
        /// is set on both outcomes, so a caller that gets null can read from it which confirmations
        /// are still pending.
        /// </summary>
        public RcnBnkFlowResult ValidateAndReconcileStatements(IdVerPair<long>[] idspairs1, IdVerPair<long>[] idspairs2,
            DateTime rcnDate, ManRecMode recMode, out IManualRcnProcess manRecContext, long copySchemeId, long targetCfId = 0, ManRecConfirmations confirmationFlags = ManRecConfirmations.None)
        {
            // Makes SaveOrUpdateImpl use LastSignedDescripancy for this and every later save on
            // this instance.
            _calcDiscrepancyBasedOnEntsAmount = false;
            var factory = IocContainer.Get<IManualRcnProcessFactory>();
            var builderFactory = IocContainer.Get<IManualRcnProcessBuilderFactory>();
            _currentProcess = factory.GetInstance(recMode,
                builderFactory.GetInstance(recMode, copySchemeId, targetCfId, confirmationFlags));

            // Only the ids are used for loading; the versions stay in idspairs1 and idspairs2,
            // which are passed unchanged to the base reconcile.
            var ids1 = idspairs1.Select(x => x.Id).ToArray();
            var ids2 = idspairs2.Select(x => x.Id).ToArray();

            // Ids with no matching row are simply missing from the list. An empty side surfaces
            // later as a critical error in CheckStatementsValidForReconciliation, not here.
            var ent1List = Ent1Repository.Queryable.Where(e => ids1.Contains(e.Id)).ToList();
            var ent2List = Ent2Repository.Queryable.Where(e => ids2.Contains(e.Id)).ToList();

            // Both calls register items on the process. Any ConfirmationActions they add prevent
            // reconciliation in the return below.
            _currentProcess.DoDiscrValidationWithConfirm(ent1List, ent2List);
            _currentProcess.AddMultiAccountConfirmation(ent1List, ent2List);

            // The discrepancy computed from the loaded entities is handed to the base reconcile as
            // its expected discrepancy.
            var discrepancy = GetDiscrepancy(ent1List, ent2List);

            manRecContext = _currentProcess;

            // No pending confirmation leads to a real reconcile; otherwise nothing is saved and
            // null is returned.
            return manRecContext.ConfirmationActions.Count == 0
                ? base.ValidateAndReconcileStatements(idspairs1, idspairs2, rcnDate, discrepancy)
                : null;
        }

        /// <summary>
        /// Errors accumulate in the process's CriticalErrors and are reported joined with ", ". The
        /// list is not cleared here, so errors added earlier on the same process are reported as
        /// well. The base check runs only when no critical error exists, and its own message is
        /// returned in that case.
        /// </summary>
        protected override bool CheckStatementsValidForReconciliation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List, out string errorMessage)
        {
            // An empty side is recorded as an error rather than thrown, and refused at once: the
            // checks below compare with each side's first statement.
            if (ent1List.IsNullOrEmpty() || ent2List.IsNullOrEmpty())
            {
                _currentProcess.CriticalErrors.Add(MiroLin.Tech.BL.SR.ValidationErrAnyStatementOnBothSides);
                errorMessage = string.Join(", ", _currentProcess.CriticalErrors);
                return false;
            }

            // A false result means the two sides do not all share one account, which starts the
            // multi-account handling below.
            var result = CheckForSameAcc(ent1List, ent2List);
            // Outside Creation mode, different accounts are allowed but must pass the
            // multi-account checks. In Creation mode, different accounts are a critical error.
            if (!result && _currentProcess.Mode != ManRecMode.Creation)
            {
                ValidateStatementsForMultiAccountReconciliation(ent1List, ent2List);
            }
            if (_currentProcess.Mode == ManRecMode.Creation && !result)
                _currentProcess.CriticalErrors.Add(SR.ValidationAllStatementsMustHaveSameAccount);
            // Runs even after errors were found, so its own errors join the same list and the user
            // sees all of them at once.
            _currentProcess.DoPrerecValidation(ent1List, ent2List);
            if (_currentProcess.CriticalErrors.Count == 0)
                return base.CheckStatementsValidForReconciliation(ent1List, ent2List, out errorMessage);

            errorMessage = string.Join(", ", _currentProcess.CriticalErrors);
            return false;
        }

        /// <summary>
        /// Runs three independent checks and records one message for each that fails, so a
        /// selection can collect several messages. The First() calls in the helpers rely on the
        /// caller having rejected empty sides.
        /// </summary>
        private void ValidateStatementsForMultiAccountReconciliation(IReadOnlyCollection<BankTransaction> ent1List,
            IReadOnlyCollection<CashFlow> ent2List)
        {
            if (ent2List == null)
                throw new ArgumentNullException(nameof(ent2List));

            // Compares only the first bank transaction's currency with the first cash flow's: a
            // EUR bank item against a USD cash flow fails, and the other items are not compared
            // here.
            if (!CheckForSameCurrency(ent1List, ent2List))
                _currentProcess.CriticalErrors.Add(SR.ValidationCurrencyIsNotCompatible);

            if (!CheckForBankSameAcc(ent1List))
                _currentProcess.CriticalErrors.Add(SR.ValidationBankAccshouldBeSame);

            // Cash flows produced by a generator or marked intercompany cannot take part in a
            // multi-account match.
            if (HasSourceOrInterco(ent2List))
                _currentProcess.CriticalErrors.Add(SR.ValidationForecastHasSource);
        }

        /// <summary>
        /// True when at least one cash flow has a Generator or has Interco equal to true; an empty
        /// list gives false.
        /// </summary>
        private static bool HasSourceOrInterco(IReadOnlyCollection<CashFlow> ent2List)
        {
            return ent2List.Any(e => e.Generator != null || e.Interco == true);
        }

        /// <summary>
        /// Compares master account ids, so different Account2Cash rows that share one master count
        /// as the same bank account. Throws on an empty list.
        /// </summary>
        private static bool CheckForBankSameAcc(IReadOnlyCollection<BankTransaction> ent1List)
        {
            var firstBnkAcc = ent1List.First().Account.Master.Id;
            return ent1List.All(t => t.Account.Master.Id == firstBnkAcc);
        }

        /// <summary>
        /// Takes the currency from each side's master account; both lists must be non-empty.
        /// </summary>
        private static bool CheckForSameCurrency(IReadOnlyCollection<BankTransaction> ent1List,
            IReadOnlyCollection<CashFlow> ent2List)
        {
            return ent1List.First().Account.Master.Currency.Id == ent2List.First().Account.Master.Currency.Id;
        }

        /// <summary>
        /// Accepts a proposed result with a freshly built process that has no confirmation flags,
        /// so later hooks find _currentProcess set. The base class does the accepting.
        /// </summary>
        public RcnBnkFlowResult AcceptPropositionResult(long id, DateTime? rcnDate, int ver, ManRecMode recMode,
            long copySchemeId, long targetCfId)
        {
            _calcDiscrepancyBasedOnEntsAmount = false;
            var factory = IocContainer.Get<IManualRcnProcessFactory>();
            var builderFactory = IocContainer.Get<IManualRcnProcessBuilderFactory>();
            _currentProcess = factory.GetInstance(recMode, builderFactory.GetInstance(recMode, copySchemeId, targetCfId, ManRecConfirmations.None));

            return base.AcceptPropositionResult(id, rcnDate, ver);
        }

        /// <summary>
        /// Inside one session transaction, creates and reconciles the new cash flows ungrouped,
        /// then deletes the parents of the cash flows being replaced, then gives every new result
        /// the same Run. res stays null until the lambda completes and is returned after it.
        /// </summary>
        public IReadOnlyCollection<RcnBnkFlowResult> ReconcileByReplace(
            IReadOnlyCollection<RcnByCreationCashFlowExtended> entsExt2,
            IReadOnlyCollection<BankTransaction> ids1, 
            IReadOnlyCollection<CashFlow> cfs2Remove, 
            DateTime rcnDate, ManualRcnByReplaceProcess manualRcnProcess)
        {
            IReadOnlyCollection<RcnBnkFlowResult> res = null;
            Ses.DoInTransaction(() =>
            {
                // groupResultsByAccount is false, so each extended cash flow becomes its own
                // result.
                var results = ReconcileByCreation(entsExt2, ids1.Select(x => x.Id).ToArray(), rcnDate, manualRcnProcess, false);
                // The process resolves the parents of the listed cash flows, and those parents are
                // the rows that get deleted, not the listed rows themselves.
                var parentsAdCashFlows2Remove = manualRcnProcess.FindParents(cfs2Remove);

                DeleteSelectedCashFlows(parentsAdCashFlows2Remove.Select(x => x.Id).ToArray());
                
                // The shared Run lets GetWithAllRelatedResults find all of these manual results by
                // Run id, so they are unreconciled as one group.
                SetOneOpRegToAllResults(results);

                res = results;
            });
            return res;
        }

        /// <summary>
        /// Copies the first result's Run onto every result, so three results with runs A, B and C
        /// all end with A. A null collection or a single result is left unchanged.
        /// </summary>
        private void SetOneOpRegToAllResults(IReadOnlyCollection<RcnBnkFlowResult> results)
        {
            if ((results?.Count ?? 0) < 2)
                return;

            var res0OpReg = results.First().Run;
            foreach (var r in results)
            {
                r.Run = res0OpReg;
            }
        }

        /// <summary>
        /// Loads each cash flow with its cascaded details before deleting it, one at a time; an
        /// empty array does nothing.
        /// </summary>
        private void DeleteSelectedCashFlows(long[] cfIds2Remove)
        {
            foreach (var cfIncome2Remove in cfIds2Remove)
            {
                var ewe = Ent2Repository.GetWithExtenders(cfIncome2Remove, EagerLoadingMode.CascadeDetails);
                Ent2Repository.Delete(ewe);
            }
        }

        /// <summary>
        /// Needs a process that has no critical errors or pending confirmations and at least one
        /// bank transaction id. One CashFlow is mapped from each extended input and grouped with
        /// the bank transactions it lists, by input index or by account. Each group is then saved,
        /// given optional fees, validated and reconciled, all in one transaction under the
        /// manual-generation context.
        /// </summary>
        public IReadOnlyCollection<RcnBnkFlowResult> ReconcileByCreation(
            IReadOnlyCollection<RcnByCreationCashFlowExtended> entsExt2,
            long[] ids1, DateTime rcnDate, IManualRcnByCreationProcess manualRcnProcess, bool groupResultsByAccount = false)
        {
            _calcDiscrepancyBasedOnEntsAmount = false;
            // Storing the process first lets the validation hooks called later in this method read
            // it.
            _currentProcess = manualRcnProcess ?? throw new ArgumentNullException(nameof(manualRcnProcess));
            // A null or empty id array fails before any database query.
            if (ids1.IsNullOrEmpty())
                throw new ValidationException("No selected entities");

            // Bank transactions are loaded once here, and each group later picks its items from
            // this list.
            var ent1List = Ent1Repository.Queryable.Where(e => ids1.Contains(e.Id)).ToList();

            var allSepaFieldsAreNull = true;
            var cfwsExtender = new CashFlowWithSepa();
            // Only the first selected bank transaction's file entry details serve as the SEPA
            // source for every created cash flow. Without such details, allSepaFieldsAreNull stays
            // true and no SEPA extender is created.
            var firstChosenBankStatement = ent1List.FirstOrDefault();
            if (firstChosenBankStatement?.BnkFileEntryDetails is BnkFileStatementEntryDetails entryDetails)
            {
                IocContainer.Get<IMapperHelper>()
                            .GlobalMapper.Map(entryDetails, cfwsExtender);
                // Reads each ISepaInfo property of the mapped extender by reflection. When only
                // EndToEndId has a value, for example, the result is false and the extender is
                // copied onto the new cash flows.
                allSepaFieldsAreNull = typeof(ISepaInfo).GetProperties()
                                                        .All(p => p.GetValue(cfwsExtender, null) == null);
            }

            // The process must be fully resolved before anything is written: errors and
            // confirmations abort with a ValidationException before the transaction starts.
            if (!manualRcnProcess.CriticalErrors.IsNullOrEmpty())
                throw new ValidationException(string.Join(", ", manualRcnProcess.CriticalErrors));
            if (!manualRcnProcess.ConfirmationActions.IsNullOrEmpty())
                throw new ValidationException("Not confirmed");

            var recResults = new List<RcnBnkFlowResult>();
            // The context is active for the whole transaction and is removed when the using block
            // is disposed.
            using (OperationCtx.AddContext(CashReconciliationContext.ManualGeneration))
            {
                Ses.DoInTransaction(() =>
                {
                    if (!allSepaFieldsAreNull)
                    {
                        // A clone of the SEPA template is made for each input, and its Master is
                        // set to that input's ParentFlow.
                        var cashFlowWithSepaRepo = new Repository<CashFlowWithSepa, long>();
                        foreach (var cashFlowWithSepa in entsExt2)
                        {
                            cashFlowWithSepaRepo.Clone(cfwsExtender)
                                                .Master = cashFlowWithSepa.ParentFlow;
                        }
                    }

                    var mapper = IocContainer.Get<IMapperHelper>();
                    // Keyed by input index when not grouping, or by account id when grouping; each
                    // value holds the bank transactions and cash flows of one future result.
                    var linksStatements = new Dictionary<long, (List<BankTransaction> ent1List, List<CashFlow> ent2List)>();
                    var i = 0;
                    foreach (var ent2 in entsExt2)
                    {
                        // Keeps the loaded bank transactions that this input's BankTransactions
                        // collection contains; ids that were not loaded cannot be matched.
                        var newEnt1Statemet = ent1List.Where(e => ent2.BankTransactions.Contains(e)).ToList();
                        var cashFlows = new List<CashFlow> {mapper.GlobalMapper.Map<RcnByCreationCashFlowExtended, CashFlow>(ent2)};
                        // Grouping merges inputs with the same account id: inputs on accounts 5, 5
                        // and 7 give two groups, 5 with two cash flows and 7 with one. Without
                        // grouping they give keys 0, 1 and 2.
                        if (groupResultsByAccount)
                        {
                            var accId = ent2.Account.Id;
                            var toAppend = linksStatements.GetOrAdd(
                                                              accId,
                                                              id => 
                                                                  (ent1List: new List<BankTransaction>(),
                                                                  ent2List: new List<CashFlow>()));
                            toAppend.ent1List.AddRange(newEnt1Statemet);
                            toAppend.ent2List.AddRange(cashFlows);
                        }
                        else
                        {
                            // The running index makes every key unique, so Add cannot collide.
                            linksStatements.Add(i, (newEnt1Statemet, cashFlows));
                        }
                        i++;
                    }

                    foreach (var linkStatement in linksStatements)
                    {
                        var (bnkList, cfList) = linkStatement.Value;
                        // The new cash flows are saved before fee generation and before the id and
                        // version pairs below are read from them.
                        Ent2Repository.Update(cfList);
                        
                        IocContainer.Get<ICashFlowRepository>().GenerateOptionalFeesForManual(bnkList, cfList);

                        string errorMessage;
                        // A failing group throws ValidationException out of the transaction lambda
                        // with the joined error text.
                        if (!CheckStatementsValidForReconciliation(bnkList, cfList, out errorMessage))
                            throw new ValidationException(errorMessage);
                        var res = ValidateAndReconcileStatements(bnkList.Select(b => new IdVerPair<long> { Id = b.Id, Ver = b.Ver }).ToArray(),
                            cfList.Select(c => new IdVerPair<long> { Id = c.Id, Ver = c.Ver }).ToArray(), rcnDate);
                        recResults.Add(res);
                    }
                });
            }

            return recResults;
        }

        /// <summary>
        /// Ignores the supplied date: the result and the base hook both get the current UTC time.
        /// </summary>
        protected override void OnPreReconciled(RcnBnkFlowResult res, DateTime rcnDate)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));
            rcnDate = DateTimeHelper.UtcNow;
            res.ReconciliationDate = rcnDate;
            base.OnPreReconciled(res, rcnDate);
        }

        /// <summary>
        /// Deletes every linked cash flow whose Amount is exactly 0, loading it with its cascaded
        /// details first. The links are removed from Entities2 in a second loop because removing
        /// them while enumerating the set would throw InvalidOperationException.
        /// </summary>
        protected void DeleteZeroCashFlows(RcnBnkFlowResult res)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));

            var toRemove = new List<RcnBnkFlow2Flow>();
            foreach (var link in res.Entities2)
            {
                if (link.Ent.Amount == 0)
                {
                    toRemove.Add(link);
                    var ent2 = Ent2Repository.GetWithExtenders(link.Ent.Id, EagerLoadingMode.CascadeDetails);
                    Ent2Repository.Delete(ent2);
                }
            }

            foreach (var r in toRemove)
            {
                res.Entities2.Remove(r);
            }
        }

        /// <summary>
        /// Does nothing unless the current process supports copy schemes. In that case it lets the
        /// process update the result's cash flows from the copy scheme and change their status.
        /// </summary>
        protected void ApplyCopySchemaIfSupported(RcnBnkFlowResult res)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));

            if(!(_currentProcess is IManualRcnProcessWithCopyScheme processWithCopyScheme))
                return;

            // The copy scheme's changes to the reconciled cash flows are saved in the reconciliation
            // context, in which their editability and validation let a reconciliation change them.
            using (OperationCtx.AddContext(ReconciliationContext.Reconciliation))
            {
                processWithCopyScheme.UpdateCfByCopySchemeAndChangeStatus(Ent1Repository, Ent2Repository, res);
            }
        }

        /// <summary>
        /// Order matters: the date and the discrepancy are set first, then the process and the base
        /// hook run. After that, cash flows are moved to the bank account when the accounts differ,
        /// zero-amount cash flows are dropped, and the copy scheme runs last on the links that
        /// remain.
        /// </summary>
        protected override void OnReconciled(RcnBnkFlowResult res, DateTime? rcnDate, bool acceptPreReconciled,
            MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState state)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));

            // As in OnPreReconciled, the caller's date is replaced by the current UTC time.
            rcnDate = DateTimeHelper.UtcNow;
            res.ReconciliationDate = (DateTime)rcnDate;

            // Set from LastSignedDescripancy whatever _calcDiscrepancyBasedOnEntsAmount holds, as
            // a magnitude plus a debit flag.
            res.Discrepancy = Math.Abs(LastSignedDescripancy);
            res.IsDiscrepancyDebit = IsDebitDiscrepancy(LastSignedDescripancy);

            // The process gets the limit repository, the result and the UTC date for its own
            // post-reconcile steps before the base hook runs.
            _currentProcess.OnReconciled((ICashDiscrepancyLimitRepository)DiscrLimitRepository, res, rcnDate, acceptPreReconciled);

            base.OnReconciled(res, rcnDate, acceptPreReconciled, state);

            // In a multi-account match, the cash flows take the bank side's account so that both
            // sides end on one account.
            if (!CheckForSameAcc(res.Entities1.Select(x => x.Ent).AsReadOnlyCollection(), res.Entities2.Select(x => x.Ent).AsReadOnlyCollection()))
                AdjustAccounts(res.Entities1, res.Entities2);

            DeleteZeroCashFlows(res);

            ApplyCopySchemaIfSupported(res);
        }

        /// <summary>
        /// Uses the account of the first bank link and gives every linked cash flow that account
        /// plus the budget code that the substitution rules assign to its master account. When no
        /// rule matches, BudgetCode becomes null.
        /// </summary>
        private static void AdjustAccounts(ISet<RcnBnkFlow2Bnk> entities1, ISet<RcnBnkFlow2Flow> entities2)
        {
            var newAcc = entities1.FirstOrDefault().Ent.Account;
            foreach (var cf in entities2.Select(x => x.Ent))
            {
                cf.Account = newAcc;
                cf.BudgetCode = GetBudgetCodeByNewAccount(newAcc);
            }
        }

        /// <summary>
        /// Looks up the substitution rule by master account and returns its budget code, or null
        /// when there is no rule.
        /// </summary>
        private static BudgetCode GetBudgetCodeByNewAccount(Account2Cash acc)
        {
            return IocContainer.Get<IBudgetCodeSubstitutionRuleRepository>()
                               .GetByAccount(acc.Master)
                               ?.BudgetCode;
        }

        /// <summary>
        /// Unreconciles the results in list order and returns false at the first DoUnreconcile that
        /// yields null, leaving earlier results unreconciled. With three results the restore flag
        /// is false, false, then true. The finally block puts the flag back after an early return
        /// or an exception too.
        /// </summary>
        protected override bool UnrecOneRelatedGroup(List<RcnBnkFlowResult> results)
        {
            var initialValue = _restoreDeletedCfOnUnrecResult;
            try
            {
                for (var index = 0; index < results.Count; index++)
                {
                    var res = results[index];

                    _restoreDeletedCfOnUnrecResult = index == results.Count - 1;
                    {
                        if (DoUnreconcile(res) == null)
                            return false;
                    }
                }

                return true;
            }
            finally
            {
                _restoreDeletedCfOnUnrecResult = initialValue;
            }
        }

        /// <summary>
        /// An automatic result stands alone. A manual result brings every result that shares its
        /// Run id, itself included, which is how SetOneOpRegToAllResults groups results made by one
        /// replace.
        /// </summary>
        protected override List<RcnBnkFlowResult> GetWithAllRelatedResults(RcnBnkFlowResult current)
        {
            if (!current.IsManual)
                return new List<RcnBnkFlowResult> {current};

            var opReg = current.Run.Id;
            return Queryable.Where(x => x.Run.Id == opReg)
                            .ToList();
        }
        /// <summary>
        /// Audit restore table for the SEPA extender. The first entry must be the Id, because
        /// RestorePreRecState skips it with one MoveNext and treats it as the row key. Each setter
        /// casts the raw column value to the property type.
        /// </summary>
        private static readonly FieldRestoreConfig<CashFlowWithSepa, CfReposCont>[] _cfwsCachedFields =
        {
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(false, true, t => t.Id, (cf, _, f) => cf.Id = (long) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.RemittanceInformation,
                (cfws, _, f) => cfws.RemittanceInformation = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AccountServicerReference,
                (cfws, _, f) => cfws.AccountServicerReference = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalTransactionInfo,
                (cfws, _, f) => cfws.AdditionalTransactionInfo = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.InstructionId,
                (cfws, _, f) => cfws.InstructionId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.TransactionId,
                (cfws, _, f) => cfws.TransactionId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.EndToEndId,
                (cfws, _, f) => cfws.EndToEndId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.MandateId,
                (cfws, _, f) => cfws.MandateId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.InstructedAmount,
                (cfws, _, f) => cfws.InstructedAmount = (decimal?) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.InstructedAmountSourceCurrency,
                (cfws, _, f) => cfws.InstructedAmountSourceCurrency = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.InstructedAmountExchangeRate,
                (cfws, _, f) => cfws.InstructedAmountExchangeRate = (decimal?) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.DebtorName,
                (cfws, _, f) => cfws.DebtorName = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.DebtorId,
                (cfws, _, f) => cfws.DebtorId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.DebtorCode,
                (cfws, _, f) => cfws.DebtorCode = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.DebtorAccount,
                (cfws, _, f) => cfws.DebtorAccount = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.CreditorName,
                (cfws, _, f) => cfws.CreditorName = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.CreditorId,
                (cfws, _, f) => cfws.CreditorId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.CreditorCode,
                (cfws, _, f) => cfws.CreditorCode = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.CreditorAccount,
                (cfws, _, f) => cfws.CreditorAccount = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.UltimateDebtorName,
                (cfws, _, f) => cfws.UltimateDebtorName = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.UltimateDebtorId,
                (cfws, _, f) => cfws.UltimateDebtorId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.UltimateDebtorCode,
                (cfws, _, f) => cfws.UltimateDebtorCode = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.UltimateCreditorName,
                (cfws, _, f) => cfws.UltimateCreditorName = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.UltimateCreditorId,
                (cfws, _, f) => cfws.UltimateCreditorId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.UltimateCreditorAnyBIC,
                (cfws, _, f) => cfws.UltimateCreditorAnyBIC = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.RemittanceInformationRef,
                (cfws, _, f) => cfws.RemittanceInformationRef = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.DebtorAccountId,
                (cfws, _, f) => cfws.DebtorAccountId = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalInformation1,
                (cfws, _, f) => cfws.AdditionalInformation1 = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalInformation2,
                (cfws, _, f) => cfws.AdditionalInformation2 = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalInformation3,
                (cfws, _, f) => cfws.AdditionalInformation3 = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalInformation4,
                (cfws, _, f) => cfws.AdditionalInformation4 = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalInformation5,
                (cfws, _, f) => cfws.AdditionalInformation5 = (string) f),
            new FieldRestoreConfig<CashFlowWithSepa, CfReposCont>(true, true, t => t.AdditionalInformation6,
                (cfws, _, f) => cfws.AdditionalInformation6 = (string) f),

        };
        
        /// <summary>
        /// Audit restore table for cash flows. Again the Id comes first. References are rebuilt as
        /// proxies from the stored key, such as BudgetCode column 12 becoming
        /// BudgetCodeRepo.GetProxy(12), and a null column gives a null reference. The last four
        /// entries ignore the column: they stamp the current UTC time, clear ModifiedBy and reset
        /// Ver to 1.
        /// </summary>
        private static readonly FieldRestoreConfig<CashFlow, CfReposCont>[] _cfCachedFields =
        {
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, true, t => t.Id, (cf, _, f) => cf.Id = (long) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Account,
                (cf, repos, f) => cf.Account = f == null ? null : repos.AccRepo.GetProxy((long) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Amount,
                (cf, _, f) => cf.Amount = (decimal) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, true, t => t.Generator,
                (cf, repos, f) => cf.Generator = f == null ? null : repos.TrnRepo.GetProxy((long) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.BudgetCode,
                (cf, repos, f) => cf.BudgetCode = f == null ? null : repos.BudgetCodeRepo.GetProxy((int) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Description,
                (cf, _, f) => cf.Description = (string) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.FlowCode,
                (cf, repos, f) => cf.FlowCode = f == null ? null : repos.FlowCodeRepo.GetProxy((int) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Interco,
                (cf, _, f) => cf.Interco = (bool) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.IsDebit,
                (cf, _, f) => cf.IsDebit = (bool) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Number,
                (cf, _, f) => cf.Number = (int) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, true, t => t.ParentFlow,
                (cf, repos, f) => cf.ParentFlow = f == null ? null : repos.CashFlowRepo.GetProxy((long) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, true, t => t.QuotationPlace,
                (cf, repos, f) => cf.QuotationPlace =
                               f == null ? null : repos.QuotationPlaceRepo.GetProxy((int) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.RateDate,
                (cf, _, f) => cf.RateDate = (DateTime?) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Reference,
                (cf, _, f) => cf.Reference = (string) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.Status,
                (cf, _, f) => cf.Status = (CashFlowStatus) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.TrnAmount,
                (cf, _, f) => cf.TrnAmount = (decimal) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.TrnCurrency,
                (cf, repos, f) => cf.TrnCurrency = f == null ? null : repos.CurrencyRepo.GetProxy((string) f)),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.TrnDate,
                (cf, _, f) => cf.TrnDate = (DateTime) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(true, true, t => t.ValueDate,
                (cf, _, f) => cf.ValueDate = (DateTime) f),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, false, t => t.CreationDateTime,
                (cf, _, __) => cf.CreationDateTime = DateTimeHelper.UtcNow),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, false, t => t.ModificationDateTime,
                (cf, _, __) => cf.ModificationDateTime = DateTimeHelper.UtcNow),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, false, t => t.ModifiedBy,
                (cf, _, __) => cf.ModifiedBy = null),
            new FieldRestoreConfig<CashFlow, CfReposCont>(false, false, t => t.Ver, (cf, _, __) => cf.Ver = 1)
        };
        /// <summary>
        /// UDF value table. It has no leading key entry, and the UDF loop below does not skip one;
        /// Ver is reset to 1 instead of being read.
        /// </summary>
        private static readonly FieldRestoreConfig<CashFlowUDF, CfReposCont>[] _cfUdfCachedFields =
        {
            new FieldRestoreConfig<CashFlowUDF, CfReposCont>(true, true, t => t.ValueBool,
                (cf, _, f) => cf.ValueBool = (bool?) f),
            new FieldRestoreConfig<CashFlowUDF, CfReposCont>(true, true, t => t.ValueDate,
                (cf, _, f) => cf.ValueDate = (DateTime?) f),
            new FieldRestoreConfig<CashFlowUDF, CfReposCont>(true, true, t => t.ValueDict,
                (cf, repos, f) => cf.ValueDict =
                               f == null ? null : repos.UdfDictRepo.GetProxy((long) f)),
            new FieldRestoreConfig<CashFlowUDF, CfReposCont>(true, true, t => t.ValueNum,
                (cf, _, f) => cf.ValueNum = (decimal?) f),
            new FieldRestoreConfig<CashFlowUDF, CfReposCont>(true, true, t => t.ValueStr,
                (cf, _, f) => cf.ValueStr = (string) f),
            new FieldRestoreConfig<CashFlowUDF, CfReposCont>(false, false, t => t.Ver,
                (cf, _, __) => cf.Ver = 1),
        };

        /// <summary>
        /// Undoes a reconciliation's changes to side 2 by using the audit rows of the result's last
        /// revision, chosen by revision type. Cash flows added then are unlinked and deleted,
        /// modified ones get their stored values back, and deleted ones are rebuilt when the
        /// restore flag allows. SEPA extenders and UDF values are handled the same way. Writes
        /// happen at the end; the method returns the rebuilt top-level cash flows.
        /// </summary>
        protected override IReadOnlyCollection<CashFlow> RestorePreRecState(RcnBnkFlowResult res, IList<EntityWithExtenders<CashFlow, long>> ent2WithExt)
        {
            if (res == null)
                throw new ArgumentNullException(nameof(res));

            // No cash flows means nothing to restore, and no audit query is run.
            if (ent2WithExt.IsNullOrEmpty())
                return Array.Empty<CashFlow>();

            // One loader per audited type, so each extender finds its own field table by type;
            // GetValueOrDefault gives null for a type missing here.
            var audLoaders = new Dictionary<Type, IAuditLoader<long>>
            {
                [typeof(CashFlow)] = new AuditLoader<CashFlow, long, CfReposCont>(_cfCachedFields),
                [typeof(CashFlowWithSepa)] = new AuditLoader<CashFlowWithSepa, long, CfReposCont>(_cfwsCachedFields)
            };
            var cfAuditLoader = (AuditLoader<CashFlow, long, CfReposCont>) audLoaders.GetValueOrDefault(typeof(CashFlow));

            // The repositories that the field setters use to turn stored keys back into entity
            // proxies.
            var repos = new CfReposCont(
                IocContainer.Get<IRepository<Account2Cash, long>>(),
                IocContainer.Get<IRepository<FlowCode, int>>(),
                IocContainer.Get<IRepository<BreakdownRule, int>>(),
                IocContainer.Get<IRepository<BudgetCode, int>>(),
                Ent2Repository,
                IocContainer.Get<IRepository<QuotationPlace, int>>(),
                IocContainer.Get<IRepository<Currency, string>>(),
                IocContainer.Get<IRepository<BalancingTransfer, long>>(),
                IocContainer.Get<IUDFDictionaryRepository>(),
                IocContainer.Get<IRepository<UDFDef, int>>());
            var cfswRepo = IocContainer.Get<IRepository<CashFlowWithSepa, long>>();

            var insertedList = new List<CashFlow>();
            var updatedList = new List<CashFlow>();
            var deletedList = new List<CashFlow>();

            var insertedListCfws = new List<CashFlowWithSepa>();
            var updatedListCfws = new List<CashFlowWithSepa>();
            var deletedListCfws = new List<CashFlowWithSepa>();

            var cfIdsByEnt2 = ent2WithExt.Select(t => t.Entity.Id).ToArray();
            // Every restore is anchored to the result's latest audit revision; Last() throws
            // InvalidOperationException when the result has none.
            var lastRevId = Ses.AuditReader().GetRevisions(typeof(RcnBnkFlowResult), res.Id).Last();
            var query = cfAuditLoader.GetRestoreQuery(lastRevId, cfIdsByEnt2);
            // AliasToEntityMap returns each row as a Hashtable keyed by column alias, which the
            // loops below index by each field's DbField.
            IList err = Ses.CreateSQLQuery(query).SetResultTransformer(Transformers.AliasToEntityMap).List();

            // Rebuilt cash flows keyed by their old id, so that UDF rows of a deleted cash flow
            // can be attached to the rebuilt one later.
            var cfRestoredMap = new Dictionary<long, CashFlow>();

            foreach (Hashtable aliasToValueMap in err)
            {
                var revType = (int)aliasToValueMap["R_REVTYPE"];
                using (var fieldIterator = cfAuditLoader.GetFields(false).GetEnumerator())
                {
                    fieldIterator.MoveNext();

                    // The first field is the Id, which identifies which of the given cash flows
                    // this audit row belongs to.
                    var cfId = (long)aliasToValueMap[fieldIterator.Current.DbField];
                    var ent2Ewe =
                        ent2WithExt.FirstOrDefault(t => t.Entity.Id == cfId);
                    // Added in the reconcile revision: undoing it means removing the cash flow
                    // from the result, deleting the link, dropping the link from the cash flow's
                    // Results, and queuing the cash flow for deletion.
                    if (revType == (int) NHibernate.Envers.RevisionType.Added)
                    {
                        var cf = ent2Ewe.Entity;
                        deletedList.Add(cf);
                        var toRemove = res.Entities2.FirstOrDefault(t => t.Ent.Id == cf.Id);
                        res.Entities2.Remove(toRemove);
                        Ent2LinkRepo.Delete(toRemove);
                        cf.Results.Remove(toRemove);
                    }
                    else if (revType == (int) NHibernate.Envers.RevisionType.Modified)
                    {
                        var cf = ent2Ewe.Entity;
                        // The Id was consumed above; only fields marked IsForUpdate are written
                        // back.
                        while (fieldIterator.MoveNext())
                        {
                            if (fieldIterator.Current.IsForUpdate)
                                fieldIterator.Current.Set(cf, repos, aliasToValueMap[fieldIterator.Current.DbField]);
                        }

                        updatedList.Add(cf);

                        // ToList takes a copy because the Added case below sets an entry of
                        // Extenders to null, and changing the dictionary while enumerating it
                        // would throw.
                        foreach (var extender in ent2Ewe.Extenders.ToList())
                        {
                            var type = extender.Key;
                            var entity = extender.Value;
                            // Extenders share the cash flow's id, so their audit history is looked
                            // up by cfId.
                            var entityId = cfId;

                            // default means the extender has no audit revision, so it is left as
                            // it is.
                            var lastRevIdByEntity = Ses.AuditReader().GetRevisions(type, entityId).LastOrDefault();
                            if (lastRevIdByEntity != default)
                            {
                                var auditLoaderCf = audLoaders.GetValueOrDefault(type);
                                var queryCfws = auditLoaderCf.GetRestoreQuery(lastRevIdByEntity, new[] { entityId });

                                IList listCfws = Ses.CreateSQLQuery(queryCfws).SetResultTransformer(Transformers.AliasToEntityMap).List();
                                foreach (Hashtable getUpdatedAliasToValueMap in listCfws)
                                {
                                    var getUpdatedRevType = (int)getUpdatedAliasToValueMap["R_REVTYPE"];
                                    // Only a SEPA extender whose latest revision is the result's
                                    // revision is reverted. When it changed in revision 40 and the
                                    // result was last revised in 40, it is reverted; a later
                                    // change in 45 leaves it alone.
                                    if (lastRevId == lastRevIdByEntity && type == typeof(CashFlowWithSepa))
                                    {
                                        using (var iterator = ((AuditLoader<CashFlowWithSepa, long, CfReposCont>)auditLoaderCf).GetFields(false).GetEnumerator())
                                        {
                                            iterator.MoveNext();
                                            var cfws = (CashFlowWithSepa)entity;
                                            switch (getUpdatedRevType)
                                            {
                                                // Created by the reconciliation, so it is queued for
                                                // deletion and detached from the cash flow.
                                                case (int)NHibernate.Envers.RevisionType.Added:
                                                    deletedListCfws.Add(cfws);
                                                    ent2Ewe.Extenders[type] = null;
                                                    break;

                                                case (int)NHibernate.Envers.RevisionType.Modified:
                                                    while (iterator.MoveNext())
                                                    {
                                                        if (iterator.Current.IsForUpdate)
                                                            iterator.Current.Set(cfws, repos, getUpdatedAliasToValueMap[iterator.Current.DbField]);
                                                    }

                                                    updatedListCfws.Add(cfws);
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With the flag off, a cash flow deleted by the reconciliation is not
                        // rebuilt by this call.
                        if (_restoreDeletedCfOnUnrecResult)
                        {
                            var eweDeleted = IocContainer.Get<IRepository<CashFlow, long>>().CreateNewTemplateWithAllExtenders(false);
                            var cfDeleted = eweDeleted.Entity;
                            // Registered before its fields are filled so the UDF pass can find it
                            // by its old id.
                            cfRestoredMap.Add(cfId, cfDeleted);

                            foreach (var extender in eweDeleted.Extenders)
                            {
                                var type = extender.Key;
                                var entity = extender.Value;
                                var entityId = cfId;

                                var lastRevIdByEntity = Ses.AuditReader().GetRevisions(type, entityId).LastOrDefault();
                                // Same revision test as for modified cash flows; a matching SEPA
                                // extender of the new template is filled from its audit row and
                                // queued in insertedListCfws.
                                if (lastRevIdByEntity != default)
                                {
                                    var auditLoaderCf = audLoaders.GetValueOrDefault(type);
                                    var queryCfws = auditLoaderCf.GetRestoreQuery(lastRevIdByEntity, new[] { entityId });

                                    IList listCfws = Ses.CreateSQLQuery(queryCfws).SetResultTransformer(Transformers.AliasToEntityMap).List();
                                    foreach (Hashtable getUpdatedAliasToValueMap in listCfws)
                                    {
                                        if (lastRevId == lastRevIdByEntity && type == typeof(CashFlowWithSepa))
                                        {
                                            using (var iterator = ((AuditLoader<CashFlowWithSepa, long, CfReposCont>)auditLoaderCf).GetFields(false).GetEnumerator())
                                            {
                                                iterator.MoveNext();
                                                var cfws = (CashFlowWithSepa) entity;
                                                while (iterator.MoveNext())
                                                {
                                                    if (iterator.Current.IsForUpdate)
                                                        iterator.Current.Set(cfws, repos, getUpdatedAliasToValueMap[iterator.Current.DbField]);
                                                }

                                                insertedListCfws.Add(cfws);
                                            }
                                        }
                                    }
                                }
                            }

                            // Every remaining field is set here, not just the IsForUpdate ones; a
                            // field not filled from the database receives null, which the
                            // bookkeeping setters ignore.
                            while (fieldIterator.MoveNext())
                            {
                                fieldIterator.Current.Set(cfDeleted, repos, fieldIterator.Current.IsFilledFromDb ? aliasToValueMap[fieldIterator.Current.DbField] : null);
                            }

                            // Only cash flows without a ParentFlow are queued for insertion and
                            // returned to the caller.
                            if (cfDeleted.ParentFlow == null)
                                insertedList.Add(cfDeleted);
                        }
                    }
                }
            }

            var udfRepo = IocContainer.Get<IRepository<CashFlowUDF, UdfId<UDFDef, CashFlow>>>();

            var createdListCfUdf = new List<CashFlowUDF>();
            var updatedListCfUdf = new List<CashFlowUDF>();
            var deletedListCfUdf = new List<CashFlowUDF>();
            var auditLoaderCfUdf = new AuditLoader<CashFlowUDF, UdfId<UDFDef, CashFlow>, CfReposCont>(_cfUdfCachedFields);

            // The UDF sets are used only when the first cash flow has one; otherwise
            // affectedUdfIds is null.
            var udfSets = ent2WithExt.Select(e => e.UDFs).First() != null
                ? ent2WithExt.Select(e => e.UDFs)
                : null;
            var affectedUdfIds = udfSets?.SelectMany(x => x.Select(u => (UdfId<UDFDef, CashFlow>)((IEntity)u).Id)).ToArray();

            var queryUdf = auditLoaderCfUdf.GetRestoreQuery(lastRevId, affectedUdfIds);
            IList revDataUdf = Ses.CreateSQLQuery(queryUdf)
                               .SetResultTransformer(Transformers.AliasToEntityMap)
                               .List();
            // Finds the database column names of the UDF's relations to CashFlow and to UDFDef, so
            // each audit row can be matched to its owner and definition.
            var udfMetaData = EntityMetaDataManager.EntityMetaData(typeof(CashFlowUDF));
            var udfKeysAfter = udfMetaData.Relations
                .First(r => r.Value.MetaData.EntityType == typeof(CashFlow)).Value.DBColName;
            var udfGroupKeysAfter = udfMetaData.Relations
                .First(r => r.Value.MetaData.EntityType == typeof(UDFDef)).Value.DBColName;

            foreach (Hashtable aliasToValueMap in revDataUdf)
            {
                var udfRevType = (int)aliasToValueMap["R_REVTYPE"];
                var ownerId = aliasToValueMap[udfKeysAfter];
                var defId = aliasToValueMap[udfGroupKeysAfter];
                using (var iterator = auditLoaderCfUdf.GetFields(false).GetEnumerator())
                {
                    var cfId = (long)ownerId;

                    // Added during the reconcile, so the UDF is loaded and queued in
                    // createdListCfUdf, which is deleted below.
                    if (udfRevType == (int)NHibernate.Envers.RevisionType.Added)
                    {
                        var toAdd = ent2WithExt.First(t => t.Entity.Id == cfId)
                            .UDFs
                            .First(t => ((UdfId<UDFDef, CashFlow>)((IEntity)t).Id).EqualsById(ownerId, defId));
                        var udf = udfRepo.Get(((IEntity)toAdd).Id as UdfId<UDFDef, CashFlow>, EagerLoadingMode.CascadeDetails);
                        createdListCfUdf.Add(udf);
                    }
                    else if (udfRevType == (int)NHibernate.Envers.RevisionType.Modified)
                    {
                        var toUpdate = ent2WithExt.First(t => t.Entity.Id == cfId)
                            .UDFs
                            .First(t => ((UdfId<UDFDef, CashFlow>)((IEntity)t).Id).EqualsById(ownerId, defId));
                        var udf = udfRepo.Get(((IEntity)toUpdate).Id as UdfId<UDFDef, CashFlow>, EagerLoadingMode.CascadeDetails);

                        while (iterator.MoveNext())
                        {
                            if (iterator.Current.IsForUpdate)
                                iterator.Current.Set(udf, repos, aliasToValueMap[iterator.Current.DbField]);
                        }
                        updatedListCfUdf.Add(udf);
                    }
                    else
                    {
                        // Deleted: a new UDF is built for the live cash flow, or else for the one
                        // rebuilt above, and all its fields are set. It is queued in
                        // deletedListCfUdf, which is saved again below.
                        var cf = ent2WithExt.FirstOrDefault(t => t.Entity.Id == cfId)?.Entity
                                 ?? (cfRestoredMap.ContainsKey(cfId) ? cfRestoredMap[cfId] : null);
                        var ctg = IocContainer.Get<IRepository<UDFDef, int>>().Queryable
                            .FirstOrDefault(x => x.Id == (int)defId);
                        var entityUDFBase = new CashFlowUDF { Id = new UdfId<UDFDef, CashFlow>(ctg, cf) };
                        var udf = entityUDFBase;
                        while (iterator.MoveNext())
                        {
                            iterator.Current.Set(udf, repos, iterator.Current.IsFilledFromDb ? aliasToValueMap[iterator.Current.DbField] : null);
                        }
                        deletedListCfUdf.Add(udf);
                    }

                }
            }


            // Whatever these writes do to res.ResTp is undone in the finally block, also when one
            // of them throws.
            var prevResTp = res.ResTp;
            try
            {
                
                // The ZBA service processes the cash flows that are about to be deleted before
                // they are deleted.
                IocContainer.Get<IZBAService>().ProcessZBADeletion(deletedList);

                Ent2Repository.Delete(deletedList);
                Ent2Repository.Update(updatedList);

                cfswRepo.Delete(deletedListCfws);
                cfswRepo.Update(updatedListCfws);
                cfswRepo.Update(insertedListCfws);
            
            }
            finally
            {
                res.ResTp = prevResTp;
            }

            // After the result type is restored, the rebuilt cash flows are saved, UDFs created by
            // the reconcile are deleted, and modified and rebuilt UDFs are saved.
            Ent2Repository.Update(insertedList);
            udfRepo.Delete(createdListCfUdf);
            udfRepo.Update(updatedListCfUdf);
            udfRepo.Update(deletedListCfUdf);

            return insertedList;
        }

        /// <summary>
        /// No account in this module reverses the sign direction of its amounts.
        /// </summary>
        protected override bool IsOppositeDirection(Account2Cash acc)
        {
            return false;
        }

        /// <summary>
        /// Signed sum with debits negative: a credit of 100 and a debit of 30 give 70. The
        /// discrepancy limit is not used.
        /// </summary>
        protected override decimal SumEnts2(IEnumerable<CashFlow> entities2, CashDiscrepancyLimit dlim)
        {
            return entities2.Sum(st => (st.IsDebit ? -1 : 1) * st.Amount);
        }

        /// <summary>
        /// Any acc2rec the caller passes in is replaced before the base calculation runs.
        /// </summary>
        public override decimal CalculateDiscrepancy(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List, out bool isDebit, out decimal ent1Sum, out decimal ent2Sum,
            ref Account2Cash acc2rec)
        {
            // The account is taken from the bank side when it has items, else from the first cash
            // flow; with both sides empty there is none (no limit), and the reconcile is refused.
            acc2rec = ent1List.FirstOrDefault()?.Account ?? ent2List.FirstOrDefault()?.Account;
            return base.CalculateDiscrepancy(ent1List, ent2List, out isDebit, out ent1Sum, out ent2Sum, ref acc2rec);
        }


        /// <summary>
        /// Cancellation paths in the base class end here with NotImplementedException.
        /// </summary>
        protected override void OnCanceled(RcnBnkFlowResult res, DateTime? rcnDate, bool acceptPreReconciled,
            MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState state)
        {
            throw new NotImplementedException("Cash module do not support cancelation.");
        }

        protected override void OnPreCanceled(RcnBnkFlowResult res, DateTime rcnDate)
        {
            throw new NotImplementedException("Cash module do not support cancelation.");
        }

        protected override bool CheckStatementsValidForCancellation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List, out string message)
        {
            throw new NotImplementedException("Cash module do not support cancelation.");
        }

        /// <summary>
        /// Returns up to take latest distinct reconciliation dates per given account, or across all
        /// results when accounts is null. The lists are merged, sorted ascending and deduplicated,
        /// so several accounts can return more than take dates. With take 2, A holding 10, 9, 8 and
        /// B holding 9, 7 gives 7, 9, 10. companyId, branchId and bankId are not read.
        /// </summary>
        public override IList<DateTime> GetReconciliationDates(IEnumerable<long> accounts, int? companyId, int? branchId, int? bankId, int take)
        {
            var result = new List<DateTime>();
            if (accounts != null)
            {
                foreach (var account in accounts)
                {
                    result.AddRange(Queryable.Where(r => account == r.Account.Id)
                                             .Select(r => r.ReconciliationDate)
                                             .OrderByDescending(x => x)
                                             .Distinct()
                                             .Take(take)
                                             .ToList());
                }
            }
            else
            {
                result.AddRange(Queryable.Select(r => r.ReconciliationDate)
                                         .OrderByDescending(x => x)
                                         .Distinct()
                                         .Take(take)
                                         .ToList());
            }

            // Puts the merged per-account dates back into ascending order and removes dates found
            // for more than one account.
            return result.OrderBy(el => el).Distinct().ToList();
        }
    }
}

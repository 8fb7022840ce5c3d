/*
 * Validates and prepares manual reconciliations in which the selected cash flows are replaced by a
 * generated one, building on the creation process with the Reconciliation copy scheme. The check
 * methods add messages to CriticalErrors instead of throwing, so callers run them and then inspect
 * that collection. Some field checks are skipped when the copy scheme fills that field; otherwise
 * every selected cash flow must share the value. The generated cash flow's description, reference,
 * number and flow code come from the value shared by the existing cash flows, which are loaded by
 * id through the repository.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class ManualRcnByReplaceProcess : ManualRcnByCreationProcess
    {
        public ManualRcnByReplaceProcess(IManualRcnProcessBaseBuilderWithCopyScheme builder) : base(builder)
        {
        }

        protected override CopySchemeType CopySchemeType => CopySchemeType.Reconciliation;


        public override void DoPrerecValidation(IReadOnlyCollection<BankTransaction> ent1List,
            IReadOnlyCollection<CashFlow> ent2List)
        {
            base.DoPrerecValidation(ent1List, ent2List);
            CheckAccounts(ent1List, ent2List);
        }

        public void CheckBtOnRecState(IReadOnlyCollection<BankTransaction> ent1List)
        {
            foreach (var bt in ent1List)
            {
                AddErrIfReconciled(bt);
            }
        }

        public void CheckCfOnRecState(IReadOnlyCollection<CashFlow> ent2List)
        {
            foreach (var cf in ent2List)
            {
                // Each cash flow is checked together with its fees at every depth, so a reconciled
                // or canceled fee also raises the error.
                foreach (var linkedCf in GetWithChildrenFlows(cf))
                {
                    AddErrIfReconciled(linkedCf);
                }
            }
        }

        private void AddErrIfReconciled(IRcnStatement rcnStatement)
        {
            // Both Reconciled and Canceled states count, and the same message is added once per
            // matching item, so it can appear several times.
            if (rcnStatement.RecState == MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Reconciled || rcnStatement.RecState == MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Canceled)
            {
                CriticalErrors.Add(SR.ValidationErrSomeReconciledOrCanceled);
            }
        }

        public void CheckAccounts(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            // Passes only when there is exactly one distinct account id: an empty list gives zero
            // ids and two accounts give two, and both cases are reported.
            if (ent1List.Select(x => x.Account.Id).Distinct().Count() != 1)
            {
                CriticalErrors.Add(SR.AllSelectedBankTransactionsMustHaveSameAccount);
            }
        }

        public void CheckCashFlowOrigin(IReadOnlyCollection<CashFlow> ent2List)
        {
            var allowedOrigins = GetAllowedOrigins();
            foreach (var cf in ent2List)
            {
                IOriginInstance originInst = cf.Origin.CurrentInstance;
                // Only the ManualCreated and Imported origins pass, and each other cash flow adds
                // its own error naming its origin's display text.
                if (!allowedOrigins.Contains((int)originInst.Id))
                {
                    CriticalErrors.Add(string.Format(SR.CashFlowOriginIsNotAllowedForThisOperation,
                        originInst.Display));
                }
            }
        }

        public void CheckCashFlowDescription(IReadOnlyCollection<CashFlow> ent2List)
        {
            // A copy scheme entry that targets Description skips the check. Otherwise all selected
            // descriptions must be equal, and an empty list also fails because it forms zero
            // groups.
            if (GetCopyScheme().FieldMatches.FirstOrDefault(x => x.TargetField == nameof(CashFlow.Description)) != null)
            {
                return;
            }

            if (SelectedCfsHasSame(cf => cf.Description, ent2List))
            {
                return;
            }

            string err = string.Format(Cult.Inv(),
                SR.ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows,
                SR.Description);
            CriticalErrors.Add(err);
        }

        public void CheckCashFlowReference(IReadOnlyCollection<CashFlow> ent2List)
        {
            // Same rule as the description check, keyed on Reference.
            if (GetCopyScheme().FieldMatches.FirstOrDefault(x => x.TargetField == nameof(CashFlow.Reference)) != null)
            {
                return;
            }

            if (SelectedCfsHasSame(cf => cf.Reference, ent2List))
            {
                return;
            }

            string err = string.Format(Cult.Inv(),
                SR.ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows,
                SR.Reference);
            CriticalErrors.Add(err);
        }

        public void CheckCashFlowNumber(IReadOnlyCollection<CashFlow> ent2List)
        {
            // Number is only checked when the copy scheme does not copy it, and then all selected
            // numbers must be equal.
            if (!GetCopyScheme().CopyNumber)
            {
                if (SelectedCfsHasSame(cf => cf.Number, ent2List))
                {
                    return;
                }

                string err = string.Format(Cult.Inv(),
                    SR.ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows, SR.Number);

                CriticalErrors.Add(err);
            }
        }

        private IEnumerable<int> GetAllowedOrigins()
        {
            return new[]
            {
                (int) StatementOriginCash.ManualCreated.Id,
                (int) StatementOriginCash.Imported.Id
            };
        }

        public void CheckAllLinkedCfSelected(IReadOnlyCollection<CashFlow> ent2List)
        {
            // Selected root cash flows, meaning those with no parent, are collected by id, and
            // every other selected flow is checked against them.
            var master = new HashSet<long>(ent2List.Count);
            var linked = new List<CashFlow>();
            foreach (var cf in ent2List)
            {
                if (cf.ParentFlow == null)
                    master.Add(cf.Id);
                else
                    linked.Add(cf);
            }

            if (linked.Count == 0)
                return;

            foreach (var cf in linked)
            {
                // The walk climbs to the top-most ancestor, so a flow is accepted only if that
                // root is selected, not just its direct parent. Example: F under P under R passes
                // only when R is in the list.
                var parent = GetParentCf(cf);
                if (!master.Contains(parent.Id))
                {
                    CriticalErrors.Add(String.Format(SR.SelectedCashFlowWithId0IsLinkedWithNotSelectedParent, cf.Id));
                }
            }
        }

        protected override (FlowCode? flowCode, string? errMsg) GetFlowCodeImpl(BankTransaction bt, decimal sumCntrvAmount,
            long[] cfIds)
        {
            // -1 marks failure: GetUniqueValue returns it when cfIds is empty or the flow codes
            // differ, and the method then returns the message instead of a flow code.
            var flowCodeGet = GetUniqueValue(cfIds, x => x.FlowCode.Id, SR.FlowCode, -1);
            int flowCode = flowCodeGet.val;
            if (flowCode == -1)
            {
                return (null, SR.AllCashFlowMustHaveSameFlowCodeIfOtherFlowCodeIsNotSelected);
            }

            var flow = _flowCodeRepo.Get(flowCode, EagerLoadingMode.FirstLevelRelations);
            return (flow, null);
        }

        public IEnumerable<CashFlow> FindParents(IReadOnlyCollection<CashFlow> ent2List)
        {
            // Keeps only root cash flows and drops repeated ids, keeping the first occurrence of
            // each.
            return ent2List.Where(x => x.ParentFlow == null).GroupBy(x => x.Id).Select(x => x.First());
        }

        private CashFlow GetParentCf(CashFlow cf)
        {
            if (cf.ParentFlow == null)
            {
                return cf;
            }

            return GetParentCf(cf.ParentFlow);
        }

        private IEnumerable<CashFlow> GetWithChildrenFlows(CashFlow cf)
        {
            yield return cf;

            // A null Fees collection ends that branch after the flow itself has been yielded.
            if (cf.Fees == null)
                yield break;

            foreach (var f in cf.Fees)
            {
                foreach (var c in GetWithChildrenFlows(f))
                {
                    yield return c;
                }
            }
        }

        protected override string? GetDecriptionForGeneratedCf(long[] existingCfIds)
        {
            // The error half of the result is ignored, so null is used when descriptions differ or
            // no ids are given.
            var descGet = GetUniqueValue(existingCfIds, cf => cf.Description, SR.Description);
            return descGet.val;
        }

        protected override string? GetReferenceForGeneratedCf(long[] existingCfIds)
        {
            var descGet = GetUniqueValue(existingCfIds, cf => cf.Reference, SR.Reference);
            return descGet.val;
        }

        protected override int GetNumberForGeneratedCf(long[] existingCfIds)
        {
            var numGet = GetUniqueValue(
                existingCfIds, cf => cf.Number, SR.Number, new CashFlow().Number);
            return numGet.val;
        }

        private (TVal? val, string? error) GetUniqueValue<TVal>(long[] existingCfIds, Func<CashFlow, TVal> prop, string propLocalName,
            TVal defaultV = default)
        {
            // With no ids, loading is skipped and the default value is returned with the error
            // message. On success the value is read from cfs[0], the lowest id, which equals all
            // the others.
            if (existingCfIds.Length != 0)
            {
                var cfs = LoadCfs(existingCfIds);
                if (SelectedCfsHasSame(prop, cfs))
                {
                    return (prop(cfs[0]), null);
                }
            }

            return (defaultV,
                string.Format(SR.ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows,
                    propLocalName));
        }

        private bool SelectedCfsHasSame<TVal>(Func<CashFlow, TVal> prop, IReadOnlyCollection<CashFlow> cfs)
        {
            // True only when the projection yields exactly one group. An empty collection gives
            // zero groups and returns false.
            return cfs.GroupBy(prop).Count() == 1;
        }

        private List<CashFlow> LoadCfs(long[] ids)
        {
            // Resolves the repository from the IoC container on each call and sorts by id, so
            // GetUniqueValue reads the lowest-id cash flow.
            return IocContainer.Get<IRepository<CashFlow, long>>().Queryable
                .Where(t => ids.Contains(t.Id))
                .OrderBy(t => t.Id).ToList();
        }
    }
}

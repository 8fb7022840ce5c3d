/*
 * Creates ZBA balancing transfers for an operation and undoes them when their cash flows are
 * deleted. For generation, ZBAPair items come from IZBAPairsGenerator. Each incomplete pair that
 * matches an existing transfer is reconciled into it, and GenerateTransfers builds new transfers
 * for the pairs that remain. All of this runs in one transaction that is flushed afterwards. For
 * deletion, each ZBA cash flow in the caller's list is either unreconciled or deleted together
 * with its transfer, and is then removed from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
namespace BRADEREX.Cash.BL.ZBA
{
    /// <summary>
    /// The lock uses an instance field, so generation is serialized only among calls on the same
    /// ZBAService instance.
    /// </summary>
    public class ZBAService : IZBAService
    {
        public void ProcessZBAGeneration(OperationRegistry operation)
        {
            IList<ZBAPair> zbaPairs = IocContainer.Get<IZBAPairsGenerator>().GeneratePairs(operation);
            // An empty pair list returns before taking the lock or opening a transaction.
            if (zbaPairs.Count == 0)
                return;

            // ZBA generation is sync as race conditions can happen in multiple instance environment 
            // and can cause not proper transfer reconciliations
            lock (_lockObj)
            {
                IRepository<BalancingTransfer, long> transferRepo = IocContainer.Get<IRepository<BalancingTransfer, long>>();
                DoInTransaction(() =>
                {
                    // Matched pairs are removed from zbaPairs here, so the GenerateTransfers call
                    // below only builds transfers for the pairs still left.
                    ProcessExistingZBATransfers(zbaPairs, transferRepo);

                    transferRepo.Update(zbaPairs.GenerateTransfers());
                }, doFlush: true);
            }
        }

        /// <summary>
        /// The list passed in is changed in place: every ZBA flow handled here is removed, and
        /// other flows stay.
        /// </summary>
        public void ProcessZBADeletion(IList<CashFlow> cashFlowsToDelete)
        {
            IRepository<CashFlow, long> cashFlowRepo = IocContainer.Get<IRepository<CashFlow, long>>();
            IRepository<BalancingTransfer, long> transferRepo = IocContainer.Get<IRepository<BalancingTransfer, long>>();

            DoInTransaction(() =>
            {
                // The loop runs backwards so that RemoveAt(i) never shifts an item that has not
                // been visited yet.
                for (int i = cashFlowsToDelete.Count - 1; i >= 0; i--)
                {
                    CashFlow cashFlow = cashFlowsToDelete[i];
                    if (cashFlow.Origin != StatementOriginCash.ZBA)
                        continue;
                    BalancingTransfer transfer = cashFlow.Generator.GetUnproxied() as BalancingTransfer;
                    // A ZBA flow whose Generator does not unproxy to a BalancingTransfer stops the
                    // whole transaction.
                    if (transfer == null)
                        throw new BLException("ZBA cash flow must be associated with transfer");

                    // The opposite flow is the transfer's other flow whose account is not an
                    // intercompany account. SingleOrDefault throws if more than one flow matches.
                    CashFlow oppositeFlow = transfer.CashFlows.SingleOrDefault(x => x.Id != cashFlow.Id && !x.Account.IsIntercoAccount());
                    if (oppositeFlow == null)
                        throw new BLException("ZBA transfer must contain two real cash flows");

                    // If the opposite side is Actual, the transfer is kept and only this flow is
                    // reset. Otherwise the transfer and its generated cash flows are deleted.
                    if (oppositeFlow.Status == CashFlowStatus.Actual)
                    {
                        // The flow is loaded with its extenders so that Unreconcile can clear the
                        // CashFlowWithSepa extender before the update.
                        EntityWithExtenders<CashFlow, long> cashFlowWithExtenders = cashFlowRepo.GetWithExtenders(cashFlow.Id, EagerLoadingMode.None);
                        Unreconcile(transfer, cashFlowWithExtenders);
                        cashFlowRepo.Update(cashFlowWithExtenders);
                        transferRepo.Update(transfer);
                    }
                    else
                    {
                        IocContainer.Get<ICashFlowsGeneratorBL<BalancingTransfer>>().DeleteCashFlows(transfer);
                        transferRepo.Delete(transfer);
                    }
                    cashFlowsToDelete.RemoveAt(i);
                }
            });
        }


        /// <summary>
        /// Complete pairs are skipped and left for new transfers. An incomplete pair whose single
        /// flow fits an existing transfer is reconciled into that transfer and dropped from the
        /// list.
        /// </summary>
        private static void ProcessExistingZBATransfers(IList<ZBAPair> zbaPairs, IRepository<BalancingTransfer, long> transferRepo)
        {
            for (int i = zbaPairs.Count - 1; i >= 0; i--)
            {
                ZBAPair zbaPair = zbaPairs[i];
                if (zbaPair.IsComplete)
                    continue;

                CashFlow cashFlow = zbaPair.GetSingleFlow();
                BalancingTransfer existingTransfer = FindCorrespondingTransfer(cashFlow, zbaPair.OppositeAccount, transferRepo);
                if (existingTransfer != null)
                {
                    Reconcile(existingTransfer, cashFlow);
                    transferRepo.Update(existingTransfer);
                    // The transfer's cash flows are synced after the reconciled transfer is
                    // updated.
                    IocContainer.Get<ICashFlowsGeneratorBL<BalancingTransfer>>().SyncCashFlows(existingTransfer);
                    zbaPairs.RemoveAt(i);
                }
            }
        }

        private static BalancingTransfer FindCorrespondingTransfer(CashFlow cashFlow, Account2Cash cptAcc, IRepository<BalancingTransfer, long> transferRepo)
        {
            IQueryable<BalancingTransfer> queryable = transferRepo.Queryable.Where(x => (x.Properties.TrnAmount == cashFlow.TrnAmount) && (x.Properties.TrnDate == cashFlow.TrnDate) &&
                                                                (x.Properties.TransactionType.Id == (int)StatementOriginCash.ZBA.Id));
            // Matching needs the same amount and date and the ZBA transaction type. For example, a
            // debit flow of 100 on account A with opposite account B matches a transfer with
            // AccToDb = A, AccToCr = B and amount 100. Among the matches, the first one that still
            // has an unreconciled flow on a non-intercompany account is returned.
            if (cashFlow.IsDebit)
                queryable = queryable.Where(x => x.Participants.AccToCr.Id == cptAcc.Id && x.Participants.AccToDb.Id == cashFlow.Account.Id);
            else
                queryable = queryable.Where(x => x.Participants.AccToDb.Id == cptAcc.Id && x.Participants.AccToCr.Id == cashFlow.Account.Id);

            // filter transfers that have at least one not yet reconciled "real" cash flow
            return queryable.ToList().Find(t => t.CashFlows.Any(x => x.RecState == ReconciledEntityState.NotReconciled && !x.Account.IsIntercoAccount()));
        }

        private static void Reconcile(BalancingTransfer transfer, CashFlow cashFlow)
        {
            // The transfer's unreconciled real flow is replaced by the given flow. If there is no
            // such flow, nothing changes. If there are two, SingleOrDefault throws.
            CashFlow toBeRemoved = transfer.CashFlows.SingleOrDefault(x => x.RecState == ReconciledEntityState.NotReconciled && !x.Account.IsIntercoAccount());
            if (toBeRemoved == null)
                return;
            transfer.CashFlows.Remove(toBeRemoved);

            cashFlow.Origin = new CashFlowOrigin(7);
            // The incoming flow gets its new origin saved before it joins the transfer's
            // CashFlows.
            IocContainer.Get<IRepository<CashFlow, long>>().Update(cashFlow);

            transfer.CashFlows.Add(cashFlow);
            transfer.Properties.CreateInterco = true;
        }

        /// <summary>
        /// This method returns the flow to an unreconciled, confirmed state with no description and
        /// no reference. It copies the value date from the opposite real flow, which is the one
        /// whose debit side differs.
        /// </summary>
        private static void Unreconcile(BalancingTransfer transfer, EntityWithExtenders<CashFlow, long> cashFlowWithExtenders)
        {
            // delete CF with SEPA in case Cash is installed
            cashFlowWithExtenders.Extenders[typeof(CashFlowWithSepa)] = null;
            cashFlowWithExtenders.Entity.RecState = ReconciledEntityState.NotReconciled;
            cashFlowWithExtenders.Entity.Status = CashFlowStatus.Confirmed;
            cashFlowWithExtenders.Entity.Description = null;
            cashFlowWithExtenders.Entity.Reference = null;
            // Single throws unless exactly one non-intercompany flow has the other debit
            // direction.
            CashFlow oppositeFlow = transfer.CashFlows.Single(x => x.IsDebit != cashFlowWithExtenders.Entity.IsDebit && !x.Account.IsIntercoAccount());
            cashFlowWithExtenders.Entity.ValueDate = oppositeFlow.ValueDate;
            transfer.Properties.CreateInterco = true;
        }

        /// <summary>
        /// The action runs in a session transaction inside the Save validation context. When
        /// doFlush is set, the session is flushed after the transaction call and before that
        /// context is disposed.
        /// </summary>
        private static void DoInTransaction(Action action, bool doFlush = false)
        {
            ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
            using (IocContainer.Get<IOprnContext>().AddContext(EntityValidationContext.Save))
            {
                sessionHelper.DoInTransaction(action);

                if (doFlush)
                {
                    sessionHelper.Flush();
                }
            }
        }
        /// <summary>
        /// This is the monitor object behind the lock in ProcessZBAGeneration.
        /// </summary>
        private readonly object _lockObj = new object();
    }
}

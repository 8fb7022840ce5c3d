/*
 * Aligns the amounts of intercompany twin cash flows after a reconciliation run. For each cash
 * flow in the run's results that has a Generator, every sibling flow of that generator on an
 * interco account whose TrnAmount differs takes the reconciled flow's TrnAmount and Amount and is
 * updated.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Linq;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoFlowsSynchronizer : IIntercoFlowsSynchronizer
    {
        private readonly IRepository<BRADEREX.Cash.BL.Data.RcnBnkFlowResult, long> _cashRcnResRepo;
        private readonly BRADEREX.Cash.BL.Data.ICashFlowRepository _cashFlowRepo;

        public IntercoFlowsSynchronizer(IRepository<BRADEREX.Cash.BL.Data.RcnBnkFlowResult, long> cashRcnResRepo, BRADEREX.Cash.BL.Data.ICashFlowRepository cashFlowRepo)

        {
            _cashRcnResRepo = cashRcnResRepo ?? throw new ArgumentNullException(nameof(cashRcnResRepo));
            _cashFlowRepo = cashFlowRepo ?? throw new ArgumentNullException(nameof(cashFlowRepo));
        }

        public void SyncAmounts(OperationRegistry operation)
        {
            if (operation == null)
                throw new ArgumentNullException(nameof(operation));

            var rcnResults = _cashRcnResRepo.Queryable.Where(e => operation.Id == e.Run.Id).ToList();

            foreach (var cashFlow in rcnResults
                .SelectMany(r => r.Entities2)
                .Select(y => y.Ent)
                .ToList())
            {
                // Flows with no Generator have no twins and are skipped.
                if (cashFlow.Generator != null)
                {
                    foreach (var twinCFlow in cashFlow.Generator.CashFlows.Where(x => x.Account.IsIntercoAccount()))
                    {
                        // Only TrnAmount is compared. When it already matches, a differing Amount
                        // is left alone: TrnAmount 100 on both with Amount 90 against 95 causes no
                        // update. If the reconciled flow itself is on an interco account, it
                        // matches itself and is not updated.
                        if (twinCFlow.TrnAmount != cashFlow.TrnAmount)
                        {
                            twinCFlow.TrnAmount = cashFlow.TrnAmount;
                            twinCFlow.Amount = cashFlow.Amount;
                            _cashFlowRepo.Update(twinCFlow);
                        }
                    }
                }
            }
        }

    }
}

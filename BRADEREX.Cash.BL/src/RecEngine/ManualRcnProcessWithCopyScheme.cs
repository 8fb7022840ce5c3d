/*
 * Declares reconciliation steps, each with a key and a single-call flag. A check works on lists of
 * bank transactions and cash flows, and an update works on one result with one entity from each
 * side; both return a CheckResult. A separate interface updates a cash flow by copy scheme and
 * changes its status, given both statement repositories and the result.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.RecEngine
{
    public interface IReconciliationBase
    {
        string Key { get; }
        bool IsSingleCall { get; }
    }

    public interface IReconciliationCheck : IReconciliationBase
    {
        CheckResult Check(IReadOnlyCollection<BankTransaction> entities1, IReadOnlyCollection<CashFlow>  entities2);
    }

    public interface IReconciliationUpdate : IReconciliationBase
    {
        CheckResult Update(RcnBnkFlowResult res, BankTransaction entity1, CashFlow entity2);
    }

    public interface IManualRcnProcessWithCopyScheme
    {
        void UpdateCfByCopySchemeAndChangeStatus
            (IStatementRepository<BankTransaction, long> ent1Repository, IStatementRepository<CashFlow, long> ent2Repository,
            RcnBnkFlowResult res
            );
    }
}

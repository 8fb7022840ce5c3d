/*
 * Produces commission results for one entity, or totalized over several, within a date range and
 * set of cash flow statuses; the optional reworking flag defaults to false.
 */
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface ICommissionService
    {
        Account2Cash AccountForTerms { get; set; }

        IReadOnlyList<CommissionResult> GetCommissions(ISelectByEntity entity, DateRange dateRange, ISet<CashFlowStatus> statuses, bool isForReworking = false);

        IReadOnlyList<CommissionResult> GetTotalizedCommissions(IReadOnlyCollection<ISelectByEntity> entities, DateRange dateRange, ISet<CashFlowStatus> statuses, bool isForReworking = false);
    }
}

/*
 * Produces proposal amounts keyed by account from balances of one balance type and set of cash
 * flow statuses on a single date. One overload works account by account; the generic one groups
 * accounts by entity and keys each result by that entity's pivot account.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public interface IProposalAmountService
    {
        IReadOnlyDictionary<Account2Cash, decimal> GetProposalAmounts(IReadOnlyCollection<Account2Cash> accounts, DateTime date, BalTypeCashCf balType, ISet<CashFlowStatus> statuses);

        IReadOnlyDictionary<Account2Cash, decimal> GetProposalAmounts<TEntity>(IReadOnlyCollection<TEntity> entities, IDictionary<string, Account2Cash> pivots, IReadOnlyCollection<Account2Cash> accountsForEntities, DateTime date, BalTypeCashCf balType, ISet<CashFlowStatus> statuses)
            where TEntity : class, ISelectByEntity;
    }
}

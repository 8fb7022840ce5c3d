using MiroLin.BL;
using MiroLin.Tools;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup;

public interface IAccount2CashRepository : IRepository<Account2Cash, long>
{
    /// <summary>
    /// Returns a read-only collection of accounts matching one entity selection.
    /// </summary>
    IReadOnlyCollection<Account2Cash> GetByEntity(ISelectByEntity entity);
    /// <summary>
    /// Return all items of Account2Cash, that satisfy the one of ISelectByEntity input values 
    /// For prev solution (commit 205359) with 1000+ accounts input collection - works slower, than this
    /// </summary>
    /// <param name="entities"></param>
    /// <returns></returns>
    IReadOnlyCollection<Account2Cash> GetByEntities(IEnumerable<ISelectByEntity> entities);
    /// <summary>
    /// Filters the accounts by currency; intercompany accounts are left out unless
    /// withIntercoAccounts is true.
    /// </summary>
    IReadOnlyCollection<Account2Cash> GetByEntitiesAndFilteredByCurrency(IEnumerable<ISelectByEntity> entities, string currencyId, bool withIntercoAccounts = false);
    bool IsAccountUsedInChart(long id);
}

/*
 * Long-keyed repository of cash flows with SEPA data, with lookups for one entity or for several
 * entities of any ISelectByEntity type.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
    public interface ICashFlowWithSepaRepository : IRepository<CashFlowWithSepa, long>
    {
        IEnumerable<CashFlowWithSepa> GetByEntity<TEntity>(TEntity entity) where TEntity : ISelectByEntity;

        IEnumerable<CashFlowWithSepa> GetByEntities<TEntity>(IEnumerable<TEntity> entities) where TEntity : ISelectByEntity;
    }
}

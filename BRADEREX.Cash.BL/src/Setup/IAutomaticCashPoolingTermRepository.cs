/*
 * Declares the AutomaticCashPoolingTerm repository, a best-match triangle repository over
 * Account2Cash keyed by long, with a lookup by any entity type.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup;

public interface IAutomaticCashPoolingTermRepository : IBestMatchTriangleRepository<AutomaticCashPoolingTerm, long, Account2Cash>
{
    AutomaticCashPoolingTerm GetByEntity<TEntity>(TEntity entity);
}

/*
 * Persistence mapping for CashFlowBalanceImpactOrigin; the empty constructor leaves everything to
 * BaseOriginNHibMap.
 */
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowBalanceImpactOriginNHibMap : BaseOriginNHibMap<CashFlowBalanceImpactOrigin>
    {
        public CashFlowBalanceImpactOriginNHibMap() : base()
        {
        }
    }
}

/*
 * Persistence mapping for BankTransactionBalanceImpactOrigin; the empty constructor leaves every
 * mapping detail to BaseOriginNHibMap.
 */
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionBalanceImpactOriginNHibMap : BaseOriginNHibMap<BankTransactionBalanceImpactOrigin>
    {
        public BankTransactionBalanceImpactOriginNHibMap () : base()
        {

        }
    }
}

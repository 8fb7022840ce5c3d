/*
 * Persistence mapping for BankTransactionOrigin, inherited unchanged from BaseOriginNHibMap.
 */
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionOriginNHibMap : BaseOriginNHibMap<BankTransactionOrigin>
    {
        public BankTransactionOriginNHibMap () : base()
        {

        }
    }
}

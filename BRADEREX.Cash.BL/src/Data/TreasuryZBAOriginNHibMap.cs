/*
 * Persistence mapping for TreasuryZBAOrigin, inherited unchanged from BaseOriginNHibMap.
 */
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class TreasuryZBAOriginNHibMap : BaseOriginNHibMap<TreasuryZBAOrigin>
    {
        public TreasuryZBAOriginNHibMap () : base()
        {

        }
    }
}

/*
 * Declares the market data setup category with a fixed id, the code "stpmarketdata" and a
 * localized menu name, under the "commonm" module base.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class MarketDataCategoryStp : BaseGSCategoryStp
    {
        public override Guid CategoryUID { get; } = new Guid("5CE3A0E7-4474-4DAD-B7D0-087DB99FAFFD");
        public override String CategoryCode => "stpmarketdata";

        public override Expression<Func<string>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.MenuCategory_MarketDataStp;
        }
    }
}

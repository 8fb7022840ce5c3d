/*
 * Declares the in-house banking setup category for the common module, with a fixed id, the code
 * "inhousebanking" and a localized name.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class InHouseBankingCategoryStp : BaseGSCategoryStp
    {
        #region Overrids

        public override Guid CategoryUID => new Guid("8F709964-1876-4638-B7F1-58FAF52A15AD");

        public override String CategoryCode => "inhousebanking";

        public override Expression<Func<String>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.InhouseBanking;
        }
        #endregion
    }
}

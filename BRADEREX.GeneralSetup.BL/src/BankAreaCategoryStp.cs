/*
 * Declares the bank area setup category for the common module, giving it a fixed id, the code
 * "bankarea" and a localized name from SR.BankArea.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class BankAreaCategoryStp : BaseGSCategoryStp
    {
        #region Overrids

        public override Guid CategoryUID => new Guid("C40BCD90-0E09-47F2-9D5F-DBBC74735CA9");

        public override String CategoryCode => "bankarea";

        public override Expression<Func<String>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.BankArea;
        }
        #endregion
    }
}

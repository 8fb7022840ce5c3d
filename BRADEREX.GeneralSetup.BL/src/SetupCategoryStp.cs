/*
 * Declares the general setup category with a fixed id, the code "setup" and a localized name. It
 * also exposes the calendar card's order within the category.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class SetupCategoryStp : BaseGSCategoryStp
    {
        /// <summary>Order of the calendar card in the category.</summary>
        public const byte Calendar = 53;

        #region Overrids

        public override Guid CategoryUID => new Guid("AA0FD60F-6088-48A5-9F95-148749900F01");

        public override String CategoryCode => "setup";

        public override Expression<Func<String>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.Setup;
        }
        #endregion
    }
}

/*
 * Declares the bank data setup category with a fixed id, the code "stpbnk" and a localized menu
 * name, under the shared "commonm" module base.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class BnkDataCategoryStp : BaseGSCategoryStp
    {
        public override Guid CategoryUID { get; } = new Guid("0FF20F66-A7AC-4A39-8831-84F9C64BA165");
        public override String CategoryCode => "stpbnk";
        public override Expression<Func<String>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.MenuCategory_BnkStp;
        }
    }
}

/*
 * Declares the company data setup category with a fixed id, the code "stpcmp" and a localized menu
 * name, under the "commonm" module base.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class CompayDataCategoryStp : BaseGSCategoryStp
    {
        public override Guid CategoryUID { get; } = new Guid("BE817611-872C-4514-9CC5-96597756A663");
        public override String CategoryCode => "stpcmp";
        public override Expression<Func<String>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.MenuCategory_CmpStp;
        }
    }
}

/*
 * Declares CRUD rights for BreakdownRule, listed under the SR.BreakdownRule node, and a functional
 * right definition tying them to its int-keyed repository.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    [ClassId("A9D8EAE8-BDEC-496E-9C20-70834B97526B")]
    public class BreakdownRuleRights : CrudRights<BreakdownRule>
    {
        public override string NodeName => SR.BreakdownRule;
    }

    [ClassId("606DD0B5-7B8C-4B0B-87C5-01F1EA83836A")]
    public class BreakdownRuleRightDef : RepositoryFunctionalRightDef<BreakdownRule, int, IRepositoryExtended<BreakdownRule, int>, BreakdownRuleRights>
    { }
}

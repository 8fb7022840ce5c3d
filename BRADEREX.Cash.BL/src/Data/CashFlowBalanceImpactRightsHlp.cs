/*
 * Holds a static, assignable collection of rights that stays null until some code sets it.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Data
{
    internal static class CashFlowBalanceImpactRightsHlp
    {
        internal static IReadOnlyCollection<ISimpleRight> ManageByUserRights;
    }
}

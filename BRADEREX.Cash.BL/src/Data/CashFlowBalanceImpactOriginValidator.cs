/*
 * Validates CashFlowBalanceImpactOrigin with only the inherited BaseOriginValidator rules.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowBalanceImpactOriginValidator : BaseOriginValidator<CashFlowBalanceImpactOrigin>
    {
    }
}

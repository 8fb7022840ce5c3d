/*
 * Validates BankTransactionBalanceImpactOrigin with only the inherited BaseOriginValidator rules.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionBalanceImpactOriginValidator : BaseOriginValidator<BankTransactionBalanceImpactOrigin>
    {
    }
}

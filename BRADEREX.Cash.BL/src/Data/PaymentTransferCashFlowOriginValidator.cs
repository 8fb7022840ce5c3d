/*
 * Validates PaymentTransferCashFlowOrigin with only the inherited BaseOriginValidator rules.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class PaymentTransferCashFlowOriginValidator : BaseOriginValidator<PaymentTransferCashFlowOrigin>
    {
    }
}

/*
 * Validates RcnBnkFlow2Flow links between a CashFlow with a long key and an RcnBnkFlowResult.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class RcnBnkFlow2FlowValidator : Ent2ResultValidator<RcnBnkFlow2Flow, CashFlow, long, RcnBnkFlowResult>
    {
    }
}

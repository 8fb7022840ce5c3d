/*
 * Validates RcnBnkFlow2Bnk links between a BankTransaction with a long key and an
 * RcnBnkFlowResult.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class RcnBnkFlow2BnkValidator : Ent2ResultValidator<RcnBnkFlow2Bnk, BankTransaction, long, RcnBnkFlowResult>
    {
    }
}

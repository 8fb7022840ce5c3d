/*
 * Computes a proposal amount from an initial balance, a cash pooling term and a date.
 */
using System;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public interface IProposalAmountCalculator
    {
        decimal Calculate(decimal initialBalance, Setup.AutomaticCashPoolingTerm term, DateTime date);
    }
}

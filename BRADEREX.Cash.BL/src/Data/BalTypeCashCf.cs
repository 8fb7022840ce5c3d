/*
 * Byte-backed cash flow balance type; only TransFlow is set explicitly, so the others follow as 1,
 * 2 and 3.
 */
namespace BRADEREX.Cash.BL.Data
{
    public enum BalTypeCashCf : byte
    {
        TransFlow = 0,
        ValueFlow,
        TransBudget,
        ValueBudget
    }
}

/*
 * A statement amount with a debit flag, a transaction date and a value date.
 */
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    public interface IAmountWithDirectionStatement
    {
        decimal Amount { get; set; }
        bool IsDebit { get; set; }
        DateTime TrnDate { get; set; }
        DateTime ValueDate { get; set; }
    }
}

/*
 * Adds a premium to a list only when its rounded cash flow amount is nonzero.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using MiroLin.BL;
    using MiroLin.BL.Exceptions;
    using BRADEREX.Cash.BL;
    using BL;
    using Microsoft.AspNet.OData;
    using MiroLin.OData;

    internal static class ListExtensions
    {
        /// <summary>
        /// Reading CashFlow here builds the flow, so a missing flow code or account throws at this
        /// point.
        /// </summary>
        internal static void AddIfNonZeroAmount(this List<Premium> list, Premium item)
        {
            // Documenti con importo zero non vanno generati
            if (item.CashFlow.Amount == 0)
            {
                return;
            }

            list.Add(item);
        }
    }
}

/*
 * Flag enumerations classifying cash transactions by category and by buy or sell side, with
 * resource-backed display names.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Payment;
using NHibernate.Envers;
using NHibernate.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    [Flags]
    public enum CashTransactionCategory : byte
    {
        /// <summary>
        /// Display keys can differ from member names, here TreasuryTransfer for Balancing, so UI
        /// text does not match code identifiers.
        /// </summary>
        [Display(Name = "TreasuryTransfer", ResourceType = typeof(SR))]
        Balancing = 1,

        [Display(Name = "IntercoPayment", ResourceType = typeof(SR))]
        Intercompany = 2,
        
        [Display(Name = "PaymentTransfer", ResourceType = typeof(SR))]
        Payment = 4,
        
        [Display(Name = "SpotExchange", ResourceType = typeof(SR))]
        SpotExchange = 8,
    }

    /// <summary>
    /// Buy and Sell are separate bits, so both can be set in one value.
    /// </summary>
    [Flags]
    public enum CashTransactionSubCategory : byte
    {
        [Display(Name = "Buy", ResourceType = typeof(SR))]
        Buy = 1,
        [Display(Name = "Sell", ResourceType = typeof(SR))]
        Sell = 2
    }
}

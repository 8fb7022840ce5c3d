using System;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Form model of a transaction with an amount in its currency and its countervalue on the account.
    /// </summary>
    public interface IEntityWithCurrencyConversionVM
    {
        decimal TrnAmount { get; set; }
        Currency TrnCcy { get; set; }
        bool TrnIsDebit { get; set; }
        TrxDirection TrnDirection { get; set; }
        decimal CntrvAmount { get; set; }
        bool CntrvIsDebit { get; set; }
        TrxDirection CntrvDirection { get; set; }
        QuotationPlace QP { get; set; }
        decimal AppliedRate { get; set; }
        DateTime? RateDate { get; set; }
        DateTime TrnDate { get; set; }
    }
}

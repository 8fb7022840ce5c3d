/*
 * Combines the short-term transaction data contract with the generic transaction view model and
 * the account currency contracts. It adds carry-forward, amortization date and previous-value
 * currency and amount fields.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using System;
using System.Web;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public interface IShortTermTransactionVM<TScheduleModel> : IShortTermTransaction, IBaseTransactionVM<TScheduleModel>, ITransactionWithAccounts
        where TScheduleModel : IBasePaymentScheduleModel
    {
        /// <summary>
        /// The currency members here use the Currency type from BRADEREX.GeneralSetup.BL, not the
        /// string codes of ITransactionWithAccounts.
        /// </summary>
        decimal TotalRedemptionOP { get; set; }
        Currency CarryForwardPaymentCcy { get; set; }
        DateTime AmortizationPaymentDate { get; set; }
        decimal PrevCcyAmount { get; set; }
        Currency PrevVersionCcy { get; set; }
        decimal PrevCcyRegulatedAmount { get; set; }
        bool PrevTrnIsPrepaid { get; set; }
        Currency ChangeCcyRegulatedCcy { get; set; }
    }
}

/*
 * Defines the term transaction view model over two schedule model types. TScheduleModel comes
 * through the base contract, and TPaymentModel is exposed as PaymentModel. Both must implement
 * IBasePaymentScheduleModel.
 */
using BRADEREX.GeneralSetup.BL;
using RALRENEX.Web.Models.Schedule;
using System.Web;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public interface ITermTransactionVM<TScheduleModel, TPaymentModel> : IBaseTransactionVM<TScheduleModel>, ITransactionWithAccounts
        where TScheduleModel : IBasePaymentScheduleModel
        where TPaymentModel : IBasePaymentScheduleModel
    {
        TPaymentModel PaymentModel { get; set; }
        /// <summary>
        /// Apart from FirstRedemptionCcy, these members repeat those of the short-term contract,
        /// but they are declared again here because neither interface inherits the other.
        /// </summary>
        Currency FirstRedemptionCcy { get; set; }
        decimal TotalRedemptionOP { get; set; }
        Currency CarryForwardPaymentCcy { get; set; }
        decimal PrevCcyAmount { get; set; }
        Currency PrevVersionCcy { get; set; }
        decimal PrevCcyRegulatedAmount { get; set; }
        bool PrevTrnIsPrepaid { get; set; }
        Currency ChangeCcyRegulatedCcy { get; set; }
    }
}

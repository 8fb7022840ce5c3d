using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using System;
using System.Web;

namespace RALRENEX.Web.Models.Transactions.Term {
    /// <summary>
    /// Configures view models for term transactions. The view model type must derive from the
    /// transaction type itself, so the view model can be handled directly as the transaction
    /// entity.
    /// </summary>
    public partial class TermTrnVmConfigurator<TVM, TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TScheduleModel, 
        TPaymentModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel {

        /// <summary>
        /// Captions each record with its transaction number, read from the entity's general info.
        /// Lookup and conversion of the passed object are left to the base helper.
        /// </summary>
        public override String GetCaptionId(Object entity) {
            return base.GetCaptionIdFromEntity<TVM>(x => x.Entity.GeneralInfo.TrnNumber, entity);
        }
    }
}

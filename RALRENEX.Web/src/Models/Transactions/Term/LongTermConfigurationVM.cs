/*
 * Supplies, for long-term transaction view models, the list of view-model properties that take no
 * part in schedule computation. The generic class adds two property selectors of its own to
 * whatever the base configuration reports. Every derived configuration, such as the loan one,
 * inherits the combined list without overriding it.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModels;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public abstract class LongTermConfigurationVM<TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment,
        TScheduleModel, TPaymentModel, TFileStore> :
        TermTrnConfiguration<TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
        where TTrnVM : TTrn, IViewModel<TTrn>, ITermTransactionVM<TScheduleModel, TPaymentModel>,
        ICashFlowsGeneratorVM<TTrnVM>,
        IEntityWithAttachments<TFileStore>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : IBasePaymentScheduleModel
        where TPaymentModel : IBasePaymentScheduleModel
        where TFileStore : BaseFileStore<TTrn>
    {
        public override IReadOnlyCollection<System.Linq.Expressions.Expression<System.Func<TTrnVM, object>>> GetNotUsedInScheduleProps()
        {
            // The files and carry-forward currency selectors go in first and the base entries are
            // appended after them, so the result lists own entries before inherited ones. No
            // duplicate check is made, so a selector the base already returns would appear twice
            // in the returned array.
            var items = new List<System.Linq.Expressions.Expression<System.Func<TTrnVM, object>>>();
            items.Add(t => t.Files);
            items.Add(t => t.CarryForwardPaymentCcy);
            items.AddRange(base.GetNotUsedInScheduleProps());
            return items.ToArray();
        }
    }
}

/*
 * AutoMapper profile for a generic long-term schedule type that registers three maps. The first
 * merges one schedule into another, copying values but keeping the target's id, transaction links
 * and cash flows. The second turns a schedule into a LongTermScheduleItem with computed actual
 * amount, discrepancy and actuals flag. The third maps the item back, parsing its string id and
 * currency code.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using System;
using System.Linq;
using CF = BRADEREX.Cash.BL.Data;

namespace RALRENEX.Web.Models.Schedule
{
    /// <summary>
    /// Each closed set of type arguments makes a separate profile with its own maps.
    /// </summary>
    public class TermTrnScheduleMapper<TSchedule, TTrn, TProperties, TPayment> : Profile
        where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, ITermTransaction<TTrn, TProperties, TPayment>, ITrnWithGlobalSchedule<TSchedule>, new()
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
    {
        public TermTrnScheduleMapper()
        {
            // Maps For Inner TScheduleTrn Object (Merge With Existing)
            this.CreateMap<TSchedule, TSchedule>()
                .ForMember(dest => dest.Id, opts => opts.Ignore())
                .ForMember(dest => dest.Transaction, opts => opts.Ignore())
                .ForMember(dest => dest.Transactions, opts => opts.Ignore())
                .ForMember(dest => dest.CashFlows, opts => opts.Ignore())
                ;

            // A null Ccy yields a null code and zero decimals. Interco flows are passed to the
            // helper only when the setup's IntercoAccounts is true, otherwise null. HasActuals is
            // false for an empty CashFlows list.
            this.CreateMap<TSchedule, LongTermScheduleItem>()
                .ForMember(dest => dest.Id, opts => opts.MapFrom(src => src.Id.ToStringInvariant()))
                .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => (src.Ccy != null) ? src.Ccy.Id : null))
                .ForMember(dest => dest.CcyDecimals, opts => opts.MapFrom(src => (src.Ccy != null) ? src.Ccy.DecimalsNumber : (byte)0))
                .ForMember(dest => dest.ActualAmount, opts => opts.MapFrom(src => PaymentMapperHelper.GetActualAmount(src.CashFlows, src.Transaction.Setup.BankAccounts, src.Transaction.Setup.IntercoAccounts ? (IntercoFlowsType?)src.Transaction.Setup.IntercoFlowsType : (IntercoFlowsType?)null)))
                .ForMember(dest => dest.Discrepancy, opts => opts.MapFrom(src => PaymentMapperHelper.GetDiscrepancyOfTrnSchedule<TSchedule, TTrn>(src, src.Transaction.Setup.BankAccounts, src.Transaction.Setup.IntercoAccounts ? (IntercoFlowsType?)src.Transaction.Setup.IntercoFlowsType : (IntercoFlowsType?)null)))
                // new logic for existing actuals
                .ForMember(dest => dest.HasActuals, opts => opts.MapFrom(src => src.CashFlows.Any(x => x.Status == CF.CashFlowStatus.Actual)))
                ;

            // Transaction, Transactions and CashFlows are left unset here, so the caller must
            // attach them. Unlike the merge map, Id is written, converted from the item's string
            // by PaymentMapperHelper.ToId.
            this.CreateMap<LongTermScheduleItem, TSchedule>()
                .ForMember(dest => dest.Transaction, opts => opts.Ignore())
                .ForMember(dest => dest.Transactions, opts => opts.Ignore())
                .ForMember(dest => dest.CashFlows, opts => opts.Ignore())
                .ForMember(dest => dest.Id, otps => otps.MapFrom(src => PaymentMapperHelper.ToId(src.Id)))
                .ForMember(dest => dest.Ccy, otps => otps.MapFrom(src => PaymentMapperHelper.ToCcy(src.Ccy)))
                ;
        }
    }
}

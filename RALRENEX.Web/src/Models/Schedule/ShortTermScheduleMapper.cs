/*
 * AutoMapper profile for one short-term schedule type and its transaction type, registering three
 * maps: schedule onto schedule, schedule to a ShortTermScheduleItem, and the item back to a
 * schedule. The schedule-to-item map fills in currency fields and computed amounts. Both maps that
 * produce a schedule skip its Transaction, Transactions and CashFlows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using AutoMapper;

namespace RALRENEX.Web.Models.Schedule
{
    public class ShortTermScheduleMapper<TSchedule, TTrn> : Profile
        where TSchedule : BaseShortTermSchedule<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, IShortTermTransaction, ITrnWithGlobalSchedule<TSchedule>, new()
    {
        public ShortTermScheduleMapper()
        {
            // A schedule copied onto another keeps the destination's own Id, Transaction,
            // Transactions and CashFlows, because those members are ignored.
            CreateMap<TSchedule, TSchedule>()
                .ForMember(dest => dest.Id, opts => opts.Ignore())
                .ForMember(dest => dest.Transaction, opts => opts.Ignore())
                .ForMember(dest => dest.Transactions, opts => opts.Ignore())
                .ForMember(dest => dest.CashFlows, opts => opts.Ignore());


            // A null Ccy yields a null currency id and 0 decimals. The amount fields read
            // src.Transaction.Setup without a null check. The interco flows type is passed only
            // when Setup.IntercoAccounts is true, otherwise null. HasActuals is true when any cash
            // flow's status, cast to int, equals 2.
            CreateMap<TSchedule, ShortTermScheduleItem>()
                .ForMember(dest => dest.Id, opts => opts.MapFrom(src => src.Id.ToStringInvariant()))
                .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.Id : null))
                .ForMember(dest => dest.CcyDecimals, opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.DecimalsNumber : (byte)0))
                .ForMember(dest => dest.ActualAmount,
                    opts => opts.MapFrom(src => PaymentMapperHelper.GetActualAmount(src.CashFlows, src.Transaction.Setup.BankAccounts, src.Transaction.Setup.IntercoAccounts ? (IntercoFlowsType?)src.Transaction.Setup.IntercoFlowsType : null)))
                .ForMember(dest => dest.Discrepancy, opts => opts.MapFrom(src => PaymentMapperHelper.GetDiscrepancyOfTrnSchedule<TSchedule, TTrn>(src, src.Transaction.Setup.BankAccounts, src.Transaction.Setup.IntercoAccounts ? (IntercoFlowsType?)src.Transaction.Setup.IntercoFlowsType : null)))
                .ForMember(dest => dest.HasActuals, opts => opts.MapFrom(src => src.CashFlows.Any(x => (int)x.Status == 2)));

            // Id and Ccy are converted from the item's values by PaymentMapperHelper. The links to
            // the transaction and cash flows are left to the caller.
            CreateMap<ShortTermScheduleItem, TSchedule>()
                .ForMember(dest => dest.Transaction, opts => opts.Ignore())
                .ForMember(dest => dest.Transactions, opts => opts.Ignore())
                .ForMember(dest => dest.CashFlows, opts => opts.Ignore())
                .ForMember(dest => dest.Id, opts => opts.MapFrom(src => PaymentMapperHelper.ToId(src.Id)))
                .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => PaymentMapperHelper.ToCcy(src.Ccy)));
        }
    }
}

/*
 * Registers three AutoMapper maps for movable-leasing schedules: a copy of one schedule onto
 * another, a projection from the schedule entity to its item model, and a mapping from the item
 * back to the entity. The item projection gets its actual amount and discrepancy from the
 * schedule's cash flows and the transaction setup's bank accounts. It passes the setup's interco
 * flows type only when the setup's IntercoAccounts flag is true, and null otherwise.
 */
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;

namespace RALRENEX.Web.Models.Schedule
{
    public class MovableLeasingScheduleMapper : Profile
    {
        /// <summary>
        /// All maps are declared here, so they exist once this profile has been added to the mapper
        /// configuration.
        /// </summary>
        public MovableLeasingScheduleMapper()
        {
            // When the destination schedule already exists, the ignored members keep their values.
            // Its identity and its links to the transaction, the transactions and the cash flows
            // stay unchanged, and only the plain fields are overwritten. The item-to-entity map
            // below also skips these links, so they must be set by other code.
            CreateMap<MovableLeasingSchedule, MovableLeasingSchedule>()
              .ForMember(dest => dest.Id, opts => opts.Ignore())
              .ForMember(dest => dest.Transaction, opts => opts.Ignore())
              .ForMember(dest => dest.Transactions, opts => opts.Ignore())
              .ForMember(dest => dest.CashFlows, opts => opts.Ignore());

            // MovableLeasingSchedule -> MovableLeasingScheduleItem
            CreateMap<MovableLeasingSchedule, MovableLeasingScheduleItem>()
              .ForMember(dest => dest.Id, opts => opts.MapFrom(src => src.Id.ToStringInvariant()))
              .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.Id : null))
              .ForMember(dest => dest.ItemType, opts => opts.MapFrom(src => src.ItemType))
              .ForMember(dest => dest.CcyDecimals, opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.DecimalsNumber : (byte)0))
              .ForMember(dest => dest.ActualAmount, opts => opts.MapFrom(src => PaymentMapperHelper.GetActualAmount(src.CashFlows, src.Transaction.Setup.BankAccounts, src.Transaction.Setup.IntercoAccounts ? (IntercoFlowsType?)src.Transaction.Setup.IntercoFlowsType : null)))
              .ForMember(dest => dest.Discrepancy, opts => opts.MapFrom(src => PaymentMapperHelper.GetDiscrepancyOfTrnSchedule<MovableLeasingSchedule, MovableLeasing>(src, src.Transaction.Setup.BankAccounts, src.Transaction.Setup.IntercoAccounts ? (IntercoFlowsType?)src.Transaction.Setup.IntercoFlowsType : null)))
              .ForMember(dest => dest.HasActuals, opts => opts.MapFrom(src => src.CashFlows.Any(x => x.Status == CashFlowStatus.Actual)));

            // MovableLeasingScheduleItem -> MovableLeasingSchedule
            CreateMap<MovableLeasingScheduleItem, MovableLeasingSchedule>()
              .ForMember(dest => dest.Transaction, opts => opts.Ignore())
              .ForMember(dest => dest.Transactions, opts => opts.Ignore())
              .ForMember(dest => dest.CashFlows, opts => opts.Ignore())
              .ForMember(dest => dest.ItemType, opts => opts.MapFrom(src => src.ItemType))
              .ForMember(dest => dest.Id, opts => opts.MapFrom(src => PaymentMapperHelper.ToId(src.Id)))
              .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => PaymentMapperHelper.ToCcy(src.Ccy)));
        }
    }
}

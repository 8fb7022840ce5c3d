/*
 * Defines AutoMapper maps between a financial-line schedule entity and its screen item,
 * FinLineScheduleItem, generically over the schedule and line types. Two empty subclasses close
 * the generic profile over credit lines and authorization lines, so each pair gets its own maps.
 * The profile builds three maps: schedule to schedule, schedule to item for display, and item back
 * to schedule from input.
 */
using System.Linq;
using System.Web;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.FinLines;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;

namespace RALRENEX.Web.Models.Schedule
{
    /// <summary>
    /// AutoMapper profile for one schedule/financial-line pair; each concrete subclass below
    /// registers these three maps for its own types.
    /// </summary>
    public class FinLineScheduleProfile<TSchedule, TFinLine> : Profile
        where TSchedule : FinLineSchedule<TFinLine>, new()
        where TFinLine : BaseFinancialLine<TFinLine, TSchedule>, new()
    {
        /// <summary>
        /// Runs once for each concrete subclass, so every subclass registers the same three maps
        /// for its own schedule and line types.
        /// </summary>
        public FinLineScheduleProfile()
        {
            // Copies one stored schedule onto another while keeping the target's identity, owner
            // and cash flows.
            CreateMap<TSchedule, TSchedule>()
                .ForMember(d => d.Id, o => o.Ignore())
                .ForMember(d => d.Owner, o => o.Ignore())
                .ForMember(d => d.CashFlows, o => o.Ignore());


            // A schedule with no currency maps to a null currency code and 0 decimals rather than
            // failing. HasActuals is true when at least one cash flow has Actual status, so an
            // empty cash-flow list gives false.
            CreateMap<TSchedule, FinLineScheduleItem>()
                .ForMember(d => d.Id, opts => opts.MapFrom(src => src.Id.ToStringInvariant()))
                .ForMember(d => d.Ccy,
                    opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.Id : null))
                .ForMember(d => d.CcyDecimals,
                    opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.DecimalsNumber : 0))
                .ForMember(d => d.ActualAmount, opts => opts.MapFrom(src => PaymentMapperHelper.GetActualAmountOfFinLineSchedule(src.CashFlows)))
                .ForMember(d => d.Discrepancy, opts => opts.MapFrom(src => PaymentMapperHelper.GetActualAmountOfFinLineSchedule(src.CashFlows)))
                .ForMember(d => d.HasActuals, opts => opts.MapFrom(src => src.CashFlows.Any(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual)));


            // Owner and cash flows are never taken from screen input.
            CreateMap<FinLineScheduleItem, TSchedule>()
                .ForMember(d => d.Owner, o => o.Ignore())
                .ForMember(d => d.CashFlows, o => o.Ignore())
                .ForMember(d => d.Id, opts => opts.MapFrom(src => PaymentMapperHelper.ToId(src.Id)))
                .ForMember(d => d.Ccy, opts => opts.MapFrom(src => PaymentMapperHelper.ToCcy(src.Ccy)));
        }
    }


    /// <summary>
    /// Closes the generic profile for credit lines; it adds no maps of its own.
    /// </summary>
    public class CreditLineScheduleMapper :
        FinLineScheduleProfile<CreditLineSchedule, CreditLine>
    {
    }

    /// <summary>
    /// Closes the generic profile for authorization lines, in the same way as the credit-line
    /// profile.
    /// </summary>
    public class AuthorizationLineScheduleMapper :
        FinLineScheduleProfile<AuthorizationLineSchedule, AuthorizationLine>
    {
    }
}

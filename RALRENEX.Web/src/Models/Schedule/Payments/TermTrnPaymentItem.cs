/*
 * Holds one row of a term-transaction payment grid, plus the AutoMapper profile that converts such
 * rows to and from the business payment type given by TPayment.
 */
using AutoMapper;

using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI.Fluent;

using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main;

using System;


namespace RALRENEX.Web.Models.Schedule.Payments
{
    public class TermTrnPaymentItem : BaseScheduleItem
    {
        public DateTime PayDate { get; set; }

        public decimal Amount { get; set; }

        public string Ccy { get; set; }
    }

    public class TermTrnPaymentMapper<TPayment, TTrn> : Profile where TPayment : TermTrnPayment<TTrn> where TTrn : Entity<long>
    {
        public TermTrnPaymentMapper()
        {

            // Toward the grid, Id becomes an invariant string. A null Ccy yields a null code and 0
            // decimals instead of failing.
            CreateMap<TPayment, TermTrnPaymentItem>()
                .ForMember(dest => dest.Id, opts => opts.MapFrom(src => src.Id.ToStringInvariant()))
                .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.Id : null))
                .ForMember(dest => dest.CcyDecimals, opts => opts.MapFrom(src => src.Ccy != null ? src.Ccy.DecimalsNumber : (byte)0));

            // Back from the grid, Id and Ccy are rebuilt through PaymentMapperHelper. Owner is
            // never set from the row, so a mapped payment has to get its owner elsewhere.
            CreateMap<TermTrnPaymentItem, TPayment>()
                .ForMember(dest => dest.Id, opts => opts.MapFrom(src => PaymentMapperHelper.ToId(src.Id)))
                .ForMember(dest => dest.Ccy, opts => opts.MapFrom(src => PaymentMapperHelper.ToCcy(src.Ccy)))
                .ForMember(dest => dest.Owner, opts => opts.Ignore());

        }
    }
}

using System;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    /// <summary>
    /// Represents a mapper between different model representations of <see cref="CashFlowModel"/>.
    /// </summary>
    public class CashFlowModelMapper : Profile
    {
        public CashFlowModelMapper()
        {
            // Identifier gets a new GUID on every mapping, so mapping the same flow twice gives
            // different identifiers. Hash and Fees are left unset here and must be filled by the
            // caller.
            this.CreateMap<CashFlow, CashFlowModel>()
                .ForMember(e => e.Identifier, opt => opt.MapFrom(_ => Guid.NewGuid().ToString()))
                .ForMember(e => e.Hash, opt => opt.Ignore())
                .ForMember(e => e.OldAmount, opt => opt.MapFrom(e => e.TrnAmount))
                .ForMember(e => e.Rate, opt => opt.Ignore())
                .ForMember(e => e.Id, opt => opt.MapFrom(e => e.Id.ToStringInvariant()))
                .ForMember(e => e.Account, opt => opt.MapFrom(e => GetNullable(e.Account, e.Account.Master.Code)))
                .ForMember(e => e.FlowCode, opt => opt.MapFrom(e => GetNullable(e.FlowCode, e.FlowCode.Code)))
                .ForMember(e => e.BudgetCode, opt => opt.MapFrom(e => GetNullable(e.BudgetCode, e.BudgetCode.Code)))
                .ForMember(e => e.TrnCurrency, opt => opt.MapFrom(e => GetNullable(e.TrnCurrency, e.TrnCurrency.Id)))
                .ForMember(e => e.Currency, opt => opt.MapFrom(e => GetNullable(e.Account.Master.Currency, e.Account.Master.Currency.Id)))
                .ForMember(e => e.IsFee, opt => opt.MapFrom(e => e.ParentFlow != null))
                .ForMember(e => e.Fees, opt => opt.Ignore())
                .ForMember(e => e.Origin, opt => opt.MapFrom(e => e.Origin.Id)) // the Origin has explicit id.
                .AfterMap((cf, cfVM) =>
                {
                    // Rate is ignored in the member maps and set here from the source amounts.
                    // TrnAmount 100 and Amount 110 give 1.1. A zero TrnAmount gives 1 rather than
                    // dividing by zero.
                    cfVM.Rate = cf.TrnAmount != 0 ? cf.Amount / cf.TrnAmount : 1;
                });
        }

        /// <summary>
        /// A helper that return the property when the nullable has a value, otherwise null.
        /// </summary>
        /// <typeparam name="TNullable">The type of the reference property as the predicate of the conversion.</typeparam>
        /// <typeparam name="TValue">The type of the property to be returned.</typeparam>
        /// <param name="nullable">The property as the predicate of the conversion.</param>
        /// <param name="property">The property to be returned.</param>
        protected static TValue GetNullable<TNullable, TValue>(TNullable nullable, TValue property) where TValue : class where TNullable : class
        {
            // The cast gives the null a type for TValue. Property is returned as passed whenever
            // nullable is not null.
            return nullable != null ? property : (TValue)null;
        }
    }
}

/*
 * Registers AutoMapper mappings for the cash reconciliation stats portlet between the DTO, the
 * model and the filter types. Entry counts and the filter are left out of the model/DTO copies.
 * The filter model maps onto itself, copying only non-null members. Filter entities become DTOs
 * holding only id sequences.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Reconciliation.BL.Data;
using System.Linq;

namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
    public class CashRcnStatsByDatePortlerMapper : Profile
    {
        public CashRcnStatsByDatePortlerMapper()
        {
            // Entry counts are ignored, so mapping a DTO onto a model leaves the model's counts
            // unchanged.
            CreateMap<CashRcnStatsByDateDto, CashRcnStatsByDateModel>()
                .ForMember(t => t.Bnk_EntriesCount, t => { t.Ignore(); })
                .ForMember(t => t.Opp_EntriesCount, t => { t.Ignore(); });

            // Filter is ignored going back to the DTO; the DTO filter comes from the separate
            // filter-to-DTO mapping below.
            CreateMap<CashRcnStatsByDateModel, CashRcnStatsByDateDto>()
                .ForMember(t => t.Filter, t => { t.Ignore(); });

            // Self-map used as a merge: a source member is copied only when its value is non-null,
            // so a partial filter overlays an existing one without clearing its other settings.
            CreateMap<CashRcnStatsByDateFilterModel, CashRcnStatsByDateFilterModel>()
                .ForAllMembers(o => o.Condition((_, __, value) => value != null));

            // Each entity collection is flattened to its Id values, e.g. three selected banks
            // become a sequence of three bank ids.
            CreateMap<CashRcnStatsByDateFilter, CashRcnStatsByDateFilterDto>()
                .ForMember(t => t.Accounts, t => t.MapFrom(source => source.Accounts.Select(x => x.Id)))
                .ForMember(t => t.Banks, t => t.MapFrom(source => source.Banks.Select(x => x.Id)))
                .ForMember(t => t.Branches, t => t.MapFrom(source => source.Branches.Select(x => x.Id)))
                .ForMember(t => t.BTCs, t => t.MapFrom(source => source.BTCs.Select(x => x.Id)))
                .ForMember(t => t.Companies, t => t.MapFrom(source => source.Companies.Select(x => x.Id)))
                .ForMember(t => t.Users, t => t.MapFrom(source => source.Users.Select(x => x.Id)));
        }
    }
}

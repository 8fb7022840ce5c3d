/*
 * AutoMapper profile that sets up the maps for reconciliation result stats. Stats go both ways
 * between DTO and model. A filter model can be merged onto another instance, and a filter is
 * flattened into a DTO by turning each collection of objects into the sequence of their Ids.
 */
using System.Linq;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using AutoMapper;

namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet
{
    public class CashRcnResultStatsMapper : Profile
    {
        public CashRcnResultStatsMapper()
        {
            CreateMap<CashRcnResultStatsDto, CashRcnResultStatsModel>();
            // The reverse map leaves Acc_Ids and Filter untouched on the DTO, so callers must fill
            // both themselves after mapping.
            CreateMap<CashRcnResultStatsModel, CashRcnResultStatsDto>()
                .ForMember(t => t.Acc_Ids, t => t.Ignore()) // come from the Filers
                .ForMember(t => t.Filter, t => t.Ignore());

            // Mapping a filter model onto an existing instance copies only non-null members. For
            // example, a null source Banks keeps the destination's current Banks.
            CreateMap<CashRcnResultStatsFilterModel, CashRcnResultStatsFilterModel>()
                .ForAllMembers(o => o.Condition((_, __, value) => value != null));

            CreateMap<CashRcnResultStatsFilter, CashRcnResultStatsFilterDto>()
                .ForMember(t => t.Accounts, t => t.MapFrom(source => source.Accounts.Select(x => x.Id)))
                .ForMember(t => t.Banks, t => t.MapFrom(source => source.Banks.Select(x => x.Id)))
                .ForMember(t => t.Branches, t => t.MapFrom(source => source.Branches.Select(x => x.Id)))
                .ForMember(t => t.BTCs, t => t.MapFrom(source => source.BTCs.Select(x => x.Id)))
                .ForMember(t => t.Companies, t => t.MapFrom(source => source.Companies.Select(x => x.Id)))
                .ForMember(t => t.Processes, t => t.MapFrom(source => source.Processes.Select(x => x.Id)))
                .ForMember(t => t.Rules, t => t.MapFrom(source => source.Rules.Select(x => x.Id)));
        }
    }
}

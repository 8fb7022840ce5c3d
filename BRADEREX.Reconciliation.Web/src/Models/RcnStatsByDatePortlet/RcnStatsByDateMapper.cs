/*
 * Registers AutoMapper maps between the reconciliation statistics DTO and model, between their
 * filter types, and from a filter to its DTO. It also registers two self-maps that copy one filter
 * onto another. The constructor only declares maps, and AutoMapper reads them once the profile is
 * added to a mapper configuration.
 */
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;

namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet
{
    public class RcnStatsByDateMapper : Profile
    {
        public RcnStatsByDateMapper()
        {
            // The two entry counts are ignored, so mapping leaves whatever the destination model
            // already holds.
            base.CreateMap<RcnStatsByDateDto, RcnStatsByDateModel>()
                .ForMember(t => t.Bnk_EntriesCount, t => t.Ignore())
                .ForMember(t => t.Opp_EntriesCount, t => t.Ignore());

            // Filter is ignored here, so the destination DTO keeps its own filter.
            base.CreateMap<RcnStatsByDateModel, RcnStatsByDateDto>()
                .ForMember(t => t.Filter, t => t.Ignore());

            // A member is copied only when its source value is non-null. For example, a source
            // with a null field leaves the destination's existing value, so a partial filter
            // merges into a full one.
            base.CreateMap<RcnStatsByDateFilterModel, RcnStatsByDateFilterModel>()
                .ForAllMembers(o =>
                    o.Condition((src, dest, value) => value != null));

            // Each entity collection becomes the sequence of its Id values.
            base.CreateMap<RcnStatsByDateFilter, RcnStatsByDateFilterDto>()
                .ForMember(t => t.Accounts, t => t.MapFrom(source => source.Accounts.Select(x => x.Id)))
                .ForMember(t => t.Banks, t => t.MapFrom(source => source.Banks.Select(x => x.Id)))
                .ForMember(t => t.Branches, t => t.MapFrom(source => source.Branches.Select(x => x.Id)))
                .ForMember(t => t.BTCs, t => t.MapFrom(source => source.BTCs.Select(x => x.Id)))
                .ForMember(t => t.Companies, t => t.MapFrom(source => source.Companies.Select(x => x.Id)))
                .ForMember(t => t.Users, t => t.MapFrom(source => source.Users.Select(x => x.Id)));

            // The six collections and Ver are excluded from plain member copying, so the
            // destination keeps its own Ver. After the scalar members are copied, each collection
            // is passed to MapSameCollection in the order registered.
            base.CreateMap<RcnStatsByDateFilter, RcnStatsByDateFilter>()
                .ForMember(t => t.Accounts, t => t.Ignore())
                .ForMember(t => t.Banks, t => t.Ignore())
                .ForMember(t => t.Branches, t => t.Ignore())
                .ForMember(t => t.BTCs, t => t.Ignore())
                .ForMember(t => t.Companies, t => t.Ignore())
                .ForMember(t => t.Users, t => t.Ignore())
                .ForMember(t => t.Ver, t => t.Ignore())

                // This will be same model, in some of using modules only mapped collections will be set.

                .AfterMap((src, dest) => src.MapSameCollection(dest, (RcnStatsByDateFilter e) => e.Accounts))
                .AfterMap((src, dest) => src.MapSameCollection(dest, (RcnStatsByDateFilter e) => e.Banks))
                .AfterMap((src, dest) => src.MapSameCollection(dest, (RcnStatsByDateFilter e) => e.Branches))
                .AfterMap((src, dest) => src.MapSameCollection(dest, (RcnStatsByDateFilter e) => e.BTCs))
                .AfterMap((src, dest) => src.MapSameCollection(dest, (RcnStatsByDateFilter e) => e.Companies))
                .AfterMap((src, dest) => src.MapSameCollection(dest, (RcnStatsByDateFilter e) => e.Users));
        }
    }
}

/*
 * Lets AutoMapper copy one CashRcnResultStatsFilter onto another. Scalar members are mapped by
 * AutoMapper's conventions, while the seven collection members and Ver are excluded. The
 * collections are then passed to MapperHelperExt.MapSameCollection in AfterMap, and Ver keeps the
 * value the destination already has.
 */
namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using AutoMapper;
    using MiroLin.BL.Localization;
    using MiroLin.BL;
    using System.Linq.Expressions;
    using System.Resources;

    public class CashRcnResultStatsFilterMapper : Profile {
        public CashRcnResultStatsFilterMapper()
            : base() {
            // A collection property not listed both in an Ignore call and in AfterMap would fall
            // back to AutoMapper's default member mapping; Accounts, Processes and Rules come from
            // the base filter class.
            this.CreateMap<CashRcnResultStatsFilter, CashRcnResultStatsFilter>()
                .ForMember(t => t.Accounts, opt => { opt.Ignore(); })
                .ForMember(t => t.Banks, opt => { opt.Ignore(); })
                .ForMember(t => t.Branches, opt => { opt.Ignore(); })
                .ForMember(t => t.BTCs, opt => { opt.Ignore(); })
                .ForMember(t => t.Companies, opt => { opt.Ignore(); })
                .ForMember(t => t.Processes, opt => { opt.Ignore(); })
                .ForMember(t => t.Rules, opt => { opt.Ignore(); })
                .ForMember(t => t.Ver, opt => { opt.Ignore(); })
                .AfterMap(
                    (src, dest) => {
                        // Portlet:
                        MapperHelperExt.MapSameCollection(src, dest, e => e.Accounts);
                        MapperHelperExt.MapSameCollection(src, dest, e => e.Banks);
                        MapperHelperExt.MapSameCollection(src, dest, e => e.Branches);
                        MapperHelperExt.MapSameCollection(src, dest, e => e.BTCs);
                        MapperHelperExt.MapSameCollection(src, dest, e => e.Companies);
                        MapperHelperExt.MapSameCollection(src, dest, e => e.Processes);
                        MapperHelperExt.MapSameCollection(src, dest, e => e.Rules);
                    });
        }
    }
}

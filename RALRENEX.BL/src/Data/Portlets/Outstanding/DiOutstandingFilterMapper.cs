/*
 * Configures AutoMapper to copy one DiOutstandingFilter onto another. The listed set members and
 * Ver are left out of the default member copy. After mapping, each of the seven sets is handed to
 * MapSameCollection from source to destination, while this map does not copy Ver at all. All other
 * members follow AutoMapper's usual name matching.
 */
using AutoMapper;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;

namespace RALRENEX.BL.Data.Portlets.Outstanding

{
    public class DiOutstandingFilterMapper : Profile
    {
        public DiOutstandingFilterMapper()
        {
            CreateMap<DiOutstandingFilter, DiOutstandingFilter>()
                .ForMember(src => src.Companies, opt => opt.Ignore())
                .ForMember(src => src.ConterParties, opt => opt.Ignore())
                .ForMember(src => src.Folders, opt => opt.Ignore())
                .ForMember(src => src.InitialAccs, opt => opt.Ignore())
                .ForMember(src => src.Intermediaries, opt => opt.Ignore())
                .ForMember(src => src.Portfolios, opt => opt.Ignore())
                .ForMember(src => src.TrnCurrencies, opt => opt.Ignore())
                .ForMember(src => src.Ver, opt => opt.Ignore())
                .AfterMap((src, dest) =>
                          {
                              src.MapSameCollection<DiOutstandingFilter, Company2DI>(dest, e => e.Companies);
                              // Counterparties and intermediaries share the PartyBase2DI element
                              // type but are mapped as two separate collections.
                              src.MapSameCollection<DiOutstandingFilter, PartyBase2DI>(dest, e => e.ConterParties);
                              src.MapSameCollection<DiOutstandingFilter, Folder>(dest, e => e.Folders);
                              src.MapSameCollection<DiOutstandingFilter, Account2DI>(dest, e => e.InitialAccs);
                              src.MapSameCollection<DiOutstandingFilter, PartyBase2DI>(dest, e => e.Intermediaries);
                              src.MapSameCollection<DiOutstandingFilter, Portfolio>(dest, e => e.Portfolios);
                              src.MapSameCollection<DiOutstandingFilter, Currency>(dest, e => e.TrnCurrencies);
                          });
        }
    }
}

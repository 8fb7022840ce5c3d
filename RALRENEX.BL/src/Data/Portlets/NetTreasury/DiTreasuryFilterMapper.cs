/*
 * Configures an AutoMapper self-map that copies one DiTreasuryFilter onto another. Scalar members
 * are copied by AutoMapper's naming convention, while the six collections and Ver are excluded
 * from that pass. The collections are then handled one by one in AfterMap through
 * MapSameCollection, and Ver gets no step at all.
 */
using AutoMapper;
using MiroLin.BL;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public class DiTreasuryFilterMapper : Profile
    {
        public DiTreasuryFilterMapper()
        {
            // Each ignored collection needs a matching MapSameCollection call below, or it stays
            // unchanged on the destination; Ver has none, so the destination keeps its own Ver.
            CreateMap<DiTreasuryFilter, DiTreasuryFilter>()
                .ForMember(src => src.Accounts, opt => opt.Ignore())
                .ForMember(src => src.Companies, opt => opt.Ignore())
                .ForMember(src => src.ConterParties, opt => opt.Ignore())
                .ForMember(src => src.Banks, opt => opt.Ignore())
                .ForMember(src => src.Intermediaries, opt => opt.Ignore())
                .ForMember(src => src.TrnCurrencies, opt => opt.Ignore())
                .ForMember(src => src.Ver, opt => opt.Ignore())
                .AfterMap((src, dest) =>
                {
                    // AfterMap runs after the member copy; each call hands MapSameCollection both
                    // objects and one selector naming the collection.
                    MapperHelperExt.MapSameCollection(src, dest, e => e.Accounts);
                    MapperHelperExt.MapSameCollection(src, dest, e => e.Companies);
                    MapperHelperExt.MapSameCollection(src, dest, e => e.ConterParties);
                    MapperHelperExt.MapSameCollection(src, dest, e => e.Banks);
                    MapperHelperExt.MapSameCollection(src, dest, e => e.Intermediaries);
                    MapperHelperExt.MapSameCollection(src, dest, e => e.TrnCurrencies);
                });

        }
    }
}

/*
 * Configures AutoMapper to build a BankBranchDto from a branch record of the branch service. The
 * constructor registers a single map that copies or derives each destination member and leaves Id,
 * NetAddresses and Country unset. Identifiers come from the private GetIdentifiers helper, while
 * the bank id and addresses come from EntityMappingHelper.
 */
using AutoMapper;
using AlreDor.BL.BranchServiceReference;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO;
using AlreDor.BL.IxnedorEntitiesProxies;
using System.Collections.Generic;

namespace AlreDor.BL.Mapping
{
    /// <summary>
    /// Профиль маппинга объектов типа <see cref="BankBranchDto"/>.
    /// </summary>
    public class BankBranchAutoMapperProfile : Profile
    {
        /// <summary>
        /// Создаёт объект типа <see cref="BankBranchAutoMapperProfile"/>.
        /// </summary>
        public BankBranchAutoMapperProfile()
        {
            // Description falls back to Code when it is blank, so Code "B01" with Description "  "
            // gives "B01". Bank is a new Bank that carries only the Id resolved from BankCode
            // through the BankSync lookup.
            CreateMap<Branch, BankBranchDto>()
                .AddStandardMappingOptions<Branch, BankBranchDto, int>()
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.Code, opt => opt.MapFrom(s => s.Code))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(s => string.IsNullOrWhiteSpace(s.Description) ? s.Code : s.Description))
                .ForMember(dest => dest.Notes, opt => opt.MapFrom(s => s.Description2))
                .ForMember(d => d.Bank, opt => opt.MapFrom(s => new Bank() { Id = EntityMappingHelper.GetBraderexEntityId<BankSync, int>(s.BankCode) }))
                .ForMember(dest => dest.Identifiers, opt => opt.MapFrom(s => GetIdentifiers(s)))
                .ForMember(dest => dest.Addresses, opt => opt.MapFrom(s => EntityMappingHelper.GetAddressesBB(s.Address)))
                .ForMember(dest => dest.NetAddresses, opt => opt.Ignore())
                .ForMember(dest => dest.Country, opt => opt.Ignore())
                .ForMember(dest => dest.Domicliation, opt => opt.MapFrom(s => s.Domiciliation));
        }

        private static OrganizationIdentifierBBDto[] GetIdentifiers(Branch source)
        {
            // If BicCode, CorpIDCode and OtherId are all empty, the result is null rather than an
            // empty list.
            if(string.IsNullOrEmpty(source.BicCode) && string.IsNullOrEmpty(source.CorpIDCode) && string.IsNullOrEmpty(source.OtherId))
            {
                return null;
            }
            var identifiers = new List<OrganizationIdentifierBBDto>();
            // Each value is passed with a type label: literal text for BIC and Corp.ID code, and
            // for OtherId a code converted from OtherIdType, which is converted even when OtherId
            // is empty.
            EntityMappingHelper.AddIdentifierToListBB(identifiers, source.BicCode, "BIC");
            EntityMappingHelper.AddIdentifierToListBB(identifiers, source.CorpIDCode, "Corp.ID code");
            EntityMappingHelper.AddIdentifierToListBB(identifiers, source.OtherId, IdentifierTypesProvider.GetIxnedorIdentifierTypeCode(source.OtherIdType));
            return identifiers.ToArray();
        }

    }
}

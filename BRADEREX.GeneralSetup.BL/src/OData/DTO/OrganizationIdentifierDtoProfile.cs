/*
 * Sets up two-way AutoMapper maps between organization identifier entities and their DTOs. There
 * is one pair each for company, bank branch, bank and counterparty, all with int ids. The DTO
 * flattens the nested Identifier's code and type. Mapping back writes these values into the
 * existing Identifier instead of replacing it.
 */
using AutoMapper;
using MiroLin.BL;
using System;
using MiroLin.OData;
using MiroLin.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    public class OrganizationIdentifierDtoProfile : Profile
    {
        public OrganizationIdentifierDtoProfile()
        {
            InitMapping<int, Company, OrganizationIdentifierC, OrganizationIdentifierCDto>();
            InitMapping<int, BankBranch, OrganizationIdentifierBB, OrganizationIdentifierBBDto>();
            InitMapping<int, Bank, OrganizationIdentifierB, OrganizationIdentifierBDto>();
            InitMapping<int, CounterParty, OrganizationIdentifierCP, OrganizationIdentifierCPDto>();
        }

        /// <summary>
        /// The constraints limit this to identifier entities of owner TOwner and to DTOs with the
        /// matching id type.
        /// </summary>
        private void InitMapping<TId, TOwner, TOrganizationIdentifierSrc, TOrganizationIdentifierDest>()
            where TOrganizationIdentifierSrc : OrganizationIdentifier<TId, TOwner>
            where TOrganizationIdentifierDest : OrganizationIdentifierDto<TId>
            where TId : IEquatable<TId>
        {
            CreateMap<TOrganizationIdentifierSrc, TOrganizationIdentifierDest>()
                .ForMember(dest => dest.IdentifierCode, cfg => cfg.MapFrom(src => src.Identifier.IdentifierCode))
                .ForMember(dest => dest.Type, cfg => cfg.MapFrom(src => src.Identifier.Type));

            // Identifier and Owner are not mapped from the DTO, so the destination keeps its own
            // Identifier and owner.
            CreateMap<TOrganizationIdentifierDest, TOrganizationIdentifierSrc>()
                .ForMember(src => src.Identifier, cfg => cfg.Ignore())
                .ForMember(src => src.Owner, cfg => cfg.Ignore())
                .AfterMap((src, dest) =>
                {
                    // This requires dest.Identifier to be non-null already, because only its two
                    // fields are overwritten.
                    dest.Identifier.IdentifierCode = src.IdentifierCode;
                    dest.Identifier.Type = src.Type;
                });
        }
    }
}

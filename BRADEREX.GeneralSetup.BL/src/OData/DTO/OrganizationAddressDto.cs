/*
 * Builds two-way mappings between organization addresses and their DTOs for both company and
 * bank-branch owners, using one generic method called once per owner type. The DTO carries Country
 * at top level. It is read from the nested address going out and written back into it coming in.
 */
using System;
using AutoMapper;
using MiroLin.BL;
using MiroLin.OData;
using MiroLin.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    public class OrganizationAddressDtoProfile : Profile
    {
        public OrganizationAddressDtoProfile()
        {
            this.InitMappings<int, Company, OrganizationAddressC, OrganizationAddressCDto>();
            this.InitMappings<int, BankBranch, OrganizationAddressBB, OrganizationAddressBBDto>();
        }

        /// <summary>
        /// The constraints guarantee that the source has Addr and Owner and the destination has
        /// Country, which the member and after-map configuration rely on.
        /// </summary>
        void InitMappings<TId, TOwner, TOrganizationAddressSrc, TOrganizationAddressDest>() where TId : IEquatable<TId>
            where TOrganizationAddressSrc : OrganizationAddress<TId, TOwner> where TOrganizationAddressDest : OrganizationAddressDto<TId>
        {
            CreateMap<TOrganizationAddressSrc, TOrganizationAddressDest>()
                .ForMember(dest => dest.Country, cfg => { cfg.MapFrom(src => src.Addr.Country); cfg.ExplicitExpansion(); })
            ;
            // Owner is ignored, so mapping back never changes which entity owns the address.
            // Country is written into Addr after Addr has been mapped, which requires Addr to be
            // non-null.
            CreateMap<TOrganizationAddressDest, TOrganizationAddressSrc>().ForMember(dest => dest.Owner, cfg => cfg.Ignore())
                .AfterMap((src, dest) => dest.Addr.Country = src.Country)
            ;
        }
    }

    [DtoEntity(typeof(OrganizationAddressC))]
    class OrganizationAddressCDto : OrganizationAddressDto<int> {}

    [DtoEntity(typeof(OrganizationAddressBB))]
    class OrganizationAddressBBDto : OrganizationAddressDto<int> {}

    /// <summary>
    /// Shared shape for both address DTOs. Country repeats Addr.Country as a separately expandable
    /// member.
    /// </summary>
    class OrganizationAddressDto<TId> : IDtoEntity<TId>
    {
        public TId Id { get; set; }
        public bool Main { get; set; }
        public string Comment { get; set; }
        public AddressDto Addr { get; set; }

        public Country Country { get; set; }
    }
}

/*
 * Maps bank branches to and from an OData transfer shape with AutoMapper. Going out, the
 * identifier, address and net-address collections are filled only when a query expands them.
 * Coming back, those collections keep the entity's own set instances, and PartyType is taken from
 * the entity rather than from the DTO. The DTO exposes the scalar fields and refers to the Bank
 * and Country entities directly rather than through DTOs.
 */
using System.Collections.Generic;
using AutoMapper;
using MiroLin.BL.Validation;
using MiroLin.OData.DTO;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    public class BankBranchDtoProfile : Profile
    {
        public BankBranchDtoProfile()
        {
            // As for companies: the detail collections are filled only on explicit expansion and
            // are updated in place when mapped back.
            CreateMap<BankBranch, BankBranchDto>()
                .ForMember(dest => dest.Identifiers, cfg => cfg.ExplicitExpansion())
                .ForMember(dest => dest.Addresses, cfg => cfg.ExplicitExpansion())
                .ForMember(dest => dest.NetAddresses, cfg => cfg.ExplicitExpansion());

            // The DTO has no PartyType, so the member is ignored and a mapped-back branch keeps
            // whatever PartyType the entity already had.
            CreateMap<BankBranchDto, BankBranch>()
                .ForMember(dest => dest.PartyType, cfg => cfg.Ignore())
                .ForMember(dest => dest.Identifiers, cfg => cfg.UseDestinationValue())
                .ForMember(dest => dest.Addresses, cfg => cfg.UseDestinationValue())
                .ForMember(dest => dest.NetAddresses, cfg => cfg.UseDestinationValue())
                .MapBusinessEntity();
        }
    }

    /// <summary>
    /// Transfer shape of BankBranch, with its identifiers and addresses as DTOs.
    /// </summary>
    [DtoEntity(typeof(BankBranch))]
    class BankBranchDto : IDtoEntity<int>
    {
        public int Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Bank and Country are entity types rather than DTOs, so they travel as whole entity
        /// references.
        /// </summary>
        public Bank Bank { get; set; }
        public Country Country { get; set; }
        public string Domicliation { get; set; }
        /// <summary>
        /// These start as empty sets, so a branch read without expansion shows empty collections
        /// rather than null.
        /// </summary>
        public ISet<OrganizationIdentifierBBDto> Identifiers { get; set; } = new HashSet<OrganizationIdentifierBBDto>();
        public ISet<OrganizationAddressBBDto> Addresses { get; set; } = new HashSet<OrganizationAddressBBDto>();
        /// <summary>
        /// Unlike the other two sets, this one holds the NetAddressBB entity itself rather than a
        /// DTO.
        /// </summary>
        public ISet<NetAddressBB> NetAddresses { get; set; } = new HashSet<NetAddressBB>();
    }
}

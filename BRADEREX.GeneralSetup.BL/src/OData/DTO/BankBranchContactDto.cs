/*
 * Maps BankBranchContact to and from a DTO in which the contact's fields are separate top-level
 * members. Going out, each Contact field is copied to its Contact* member, and phones and net
 * addresses are sent only on explicit expansion. Coming in, AutoMapper skips Contact and AfterMap
 * writes the DTO values into the entity's existing Contact. MapBusinessEntity then finishes the
 * mapping.
 */
using System.Collections.Generic;
using AutoMapper;
using MiroLin.BL.Validation;
using MiroLin.OData.DTO;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    public class BankBranchContactDtoProfile : Profile
    {
        public BankBranchContactDtoProfile()
        {
            // The contact is flattened as for companies (see CompanyDtoProfile).
            CreateMap<BankBranchContact, BankBranchContactDto>()
                .ForMember(dest => dest.ContactPerson, cfg => cfg.MapFrom(src => src.Contact.Person))
                .ForMember(dest => dest.ContactNotes, cfg => cfg.MapFrom(src => src.Contact.Notes))
                .ForMember(dest => dest.ContactDepartment, cfg => cfg.MapFrom(src => src.Contact.Department))
                .ForMember(dest => dest.ContactJobTitle, cfg => cfg.MapFrom(src => src.Contact.JobTitle))
                .ForMember(dest => dest.ContactPhones, cfg => { cfg.MapFrom(src => src.Contact.Phones); cfg.ExplicitExpansion(); })
                .ForMember(dest => dest.ContactNetAddresses, cfg => { cfg.MapFrom(src => src.Contact.NetAddresses); cfg.ExplicitExpansion(); });

            // Contact is ignored so the entity's Contact object is kept; AfterMap dereferences
            // dest.Contact, so it must already be non-null.
            CreateMap<BankBranchContactDto, BankBranchContact>()
                .ForMember(dest => dest.Contact, cfg => cfg.Ignore())
                .AfterMap((src, dest) =>
                {
                    // The scalar fields overwrite the contact's values, so a null in the DTO
                    // clears them.
                    dest.Contact.Department = src.ContactDepartment;
                    dest.Contact.JobTitle = src.ContactJobTitle;
                    dest.Contact.Notes = src.ContactNotes;
                    dest.Contact.Person = src.ContactPerson;
                    // UnionWith only adds entries: existing {A,B} with DTO {B,C} gives {A,B,C},
                    // and entries missing from the DTO are never removed.
                    dest.Contact.NetAddresses.UnionWith(src.ContactNetAddresses);
                    dest.Contact.Phones.UnionWith(src.ContactPhones);
                })
                .MapBusinessEntity();
        }
    }

    /// <summary>
    /// Transfer shape of BankBranchContact: the contact is split into separate Contact members.
    /// </summary>
    [DtoEntity(typeof(BankBranchContact))]
    class BankBranchContactDto : IDtoEntity<long>, IEntityWithExpandedContact<ContactPhoneBBC, NetAddressBBC>
    {
        /// <summary>
        /// Id and Ver carry the entity key and version across the transfer.
        /// </summary>
        public long Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The branch is carried as the entity itself, not as a DTO.
        /// </summary>
        public BankBranch Branch { get; set; }
        public bool Main { get; set; }
        /// <summary>
        /// ContactPerson starts as an empty PersonName, so a DTO built without one still hands an
        /// object to the contact.
        /// </summary>
        public PersonName ContactPerson { get; set; } = new PersonName();
        public string ContactNotes { get; set; }
        public string ContactDepartment { get; set; }
        public string ContactJobTitle { get; set; }
        /// <summary>
        /// Both sets start empty, so AfterMap's UnionWith gets an empty set rather than null when a
        /// caller leaves them out.
        /// </summary>
        public ISet<ContactPhoneBBC> ContactPhones { get; set; } = new HashSet<ContactPhoneBBC>();
        public ISet<NetAddressBBC> ContactNetAddresses { get; set; } = new HashSet<NetAddressBBC>();
    }
}

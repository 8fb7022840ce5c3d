/*
 * Maps a company entity to a flat DTO and back with AutoMapper. Going out, contact fields are
 * lifted from the nested Contact to top-level properties, and collection and reference members are
 * marked for explicit expansion. Coming in, the target company keeps its existing address and
 * identifier sets, and contact fields are copied back in an after-map step. That step also copies
 * files from the stored company loaded by the DTO's id. The DTO creates its sets lazily, so
 * reading or merging them never yields a null collection.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.OData;
using MiroLin.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    public class CompanyDtoProfile : Profile
    {
        public CompanyDtoProfile()
        {
            // Resolves the repository from the container each time the delegate runs, not when the
            // profile is built, and loads the company with its details cascaded.
            Func<int, Company> getCompany = (id) => IocContainer.Get<IRepository<Company, int>>().Get(id, EagerLoadingMode.CascadeDetails);

            // Members marked ExplicitExpansion are left out of queryable projections unless the
            // projection names them for expansion, so contact phones, addresses, country and
            // identifiers are only loaded on request.
            CreateMap<Company, CompanyDto>()
                .ForMember(dest => dest.ContactPerson, cfg => cfg.MapFrom(src => src.Contact.Person))
                .ForMember(dest => dest.ContactNotes, cfg => cfg.MapFrom(src => src.Contact.Notes))
                .ForMember(dest => dest.ContactDepartment, cfg => cfg.MapFrom(src => src.Contact.Department))
                .ForMember(dest => dest.ContactJobTitle, cfg => cfg.MapFrom(src => src.Contact.JobTitle))
                .ForMember(dest => dest.ContactPhones, cfg => { cfg.MapFrom(src => src.Contact.Phones); cfg.ExplicitExpansion(); })
                .ForMember(dest => dest.ContactNetAddresses, cfg => { cfg.MapFrom(src => src.Contact.NetAddresses); cfg.ExplicitExpansion(); })
                .ForMember(dest => dest.Country, cfg => cfg.ExplicitExpansion())
                .ForMember(dest => dest.CountryRegion, cfg => cfg.ExplicitExpansion())
                .ForMember(dest => dest.Identifiers, cfg => cfg.ExplicitExpansion())
                .ForMember(dest => dest.Addresses, cfg => cfg.ExplicitExpansion())
                .ForMember(dest => dest.NetAddresses, cfg => cfg.ExplicitExpansion())
                ;

            // Contact is ignored here and filled in AfterMap instead. UseDestinationValue keeps
            // the set instances already on the target company, so mapped items land in those sets
            // rather than in new ones.
            CreateMap<CompanyDto, Company>()
                .ForMember(dest => dest.PartyType, cfg => cfg.Ignore())
                .ForMember(dest => dest.Contact, cfg => cfg.Ignore())
                .ForMember(dest => dest.Identifiers, cfg => cfg.UseDestinationValue())
                .ForMember(dest => dest.Addresses, cfg => cfg.UseDestinationValue())
                .ForMember(dest => dest.NetAddresses, cfg => cfg.UseDestinationValue())
                .AfterMap((src, dest) =>
                    {
                        // This step needs the target company to already have a non-null Contact.
                        dest.Contact.Department = src.ContactDepartment;
                        dest.Contact.JobTitle = src.ContactJobTitle;
                        dest.Contact.Notes = src.ContactNotes;
                        dest.Contact.Person = src.ContactPerson;
                        // UnionWith only adds entries not already in the set. Entries on the
                        // entity that are missing from the DTO stay in place.
                        dest.Contact.NetAddresses.UnionWith(src.ContactNetAddresses);
                        dest.Contact.Phones.UnionWith(src.ContactPhones);
                        // Files are ignored by the member mapping and copied here from the stored
                        // company instead. When no company with this id exists, such as for a new
                        // one, nothing is copied.
                        var company = getCompany(src.Id);
                        if (company == null)
                            return;

                        foreach (var f in company.Files)
                            dest.Files.Add(f);
                    }
                )
                .ForMember(dest => dest.Files, cfg => cfg.Ignore())
                .ForMember(dest => dest.Groups, cfg => cfg.Ignore())
                .MapBusinessEntity()
            ;
        }
    }

    /// <summary>
    /// A flattened company for OData, with the contact's fields placed beside the company's own.
    /// </summary>
    [DtoEntity(typeof(Company))]
    class CompanyDto : IEntityVersioned, IEntity, IEntityWithExpandedContact<ContactPhoneCC, NetAddressCC>, IDtoEntity<int>
    {
        private ISet<OrganizationIdentifierCDto> _identifiers;
        private ISet<OrganizationAddressCDto> _addresses;
        private ISet<NetAddressC> _netAddresses;
        private PersonName _person;
        private ISet<ContactPhoneCC> _contactPhones;
        private ISet<NetAddressCC> _contactNetAddresses;

        public int Id { get; set; }

        /// <summary>
        /// The explicit IEntity.Id boxes the int. Setting it to a value that is not an int fails on
        /// the unboxing cast.
        /// </summary>
        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }

        /// <summary>
        /// Always reports the DTO as transient, whatever session is passed.
        /// </summary>
        public bool IsTransient(ISessionHelper ses = null)
        {
            return true;
        }

        /// <summary>
        /// Returns the DTO's own type, since a DTO is never a proxy.
        /// </summary>
        public Type GetTypeUnproxied()
        {
            return typeof(CompanyDto);
        }

        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string LegalStatus { get; set; }
        public string Notes { get; set; }
        public Country Country { get; set; }
        public bool NonResident { get; set; }
        public CountryRegion CountryRegion { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime ModificationDateTime { get; set; }

        public ISet<OrganizationIdentifierCDto> Identifiers
        {
            // Creates the set on first read. Assigning null makes the next read return a fresh
            // empty set.
            get { return _identifiers ?? (_identifiers = new HashSet<OrganizationIdentifierCDto>()); }
            set { _identifiers = value; }
        }

        public ISet<OrganizationAddressCDto> Addresses
        {
            get { return _addresses ?? (_addresses = new HashSet<OrganizationAddressCDto>()); }
            set { _addresses = value; }
        }

        public ISet<NetAddressC> NetAddresses
        {
            get { return _netAddresses ?? (_netAddresses = new HashSet<NetAddressC>()); }
            set { _netAddresses = value; }
        }

        public PersonName ContactPerson
        {
            // Like the sets, this never returns null, so nested name fields can be set directly.
            get { return _person ?? (_person = new PersonName());}
            set { _person = value; }
        }

        public string ContactNotes { get; set; }
        public string ContactDepartment { get; set; }
        public string ContactJobTitle { get; set; }

        public ISet<ContactPhoneCC> ContactPhones
        {
            get { return _contactPhones ?? (_contactPhones = new HashSet<ContactPhoneCC>()); }
            set { _contactPhones = value; }
        }

        public ISet<NetAddressCC> ContactNetAddresses
        {
            get { return _contactNetAddresses ?? (_contactNetAddresses = new HashSet<NetAddressCC>()); }
            set { _contactNetAddresses = value; }
        }

        public string Capital { get; set; }
    }
}

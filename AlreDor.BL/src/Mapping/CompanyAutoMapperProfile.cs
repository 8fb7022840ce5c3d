/*
 * Builds the AutoMapper map that turns a company-service Company into a CompanyDto. The
 * constructor registers the map once. Most members copy Company fields directly, while
 * identifiers, net addresses, contact phones and contact net addresses come from private static
 * helpers that AutoMapper calls on each mapping. Those helpers return null rather than an empty
 * collection when there is nothing to map. They resolve type ids through
 * EntityMappingHelper.GetBraderexEntityId using fixed codes such as "WWW", "EMAIL", "WORK" and
 * "FAX".
 */
using AutoMapper;
using AlreDor.BL.CompanyServiceReference;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using AlreDor.BL.IxnedorEntitiesProxies;
using NetAddressType = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.NetAddressType;
using PhoneType = AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.PhoneType;
using Company = AlreDor.BL.CompanyServiceReference.Company;

namespace AlreDor.BL.Mapping
{
    public class CompanyAutoMapperProfile : Profile
    {
        /// <summary>
        /// Every mapped DTO gets a CountryRegion carrying this code, whatever the source address
        /// says.
        /// </summary>
        public const string DEFAULT_COUNTRYREGION_CODE = "DEFAULT";

        public CompanyAutoMapperProfile()
        {
            // Description falls back to Code when it is blank, so Description "  " with Code "C01"
            // maps to "C01". The whole contact name goes into PersonName.Last. Country is set only
            // when an Address exists with a non-blank CountryCode, and is null otherwise.
            this.CreateMap<Company, CompanyDto>()
                .AddStandardMappingOptions<Company, CompanyDto, int>()
                .ForMember(dest => dest.Id, opt => { opt.Ignore(); })
                .ForMember(dest => dest.Code, opt => { opt.MapFrom(s => s.Code); })
                .ForMember(dest => dest.Description, opt => { opt.MapFrom(s => !string.IsNullOrWhiteSpace(s.Description) ? s.Description : s.Code); })
                .ForMember(dest => dest.Notes, opt => { opt.MapFrom(s => s.Description2); })
                .ForMember(dest => dest.Identifiers, opt => { opt.MapFrom(s => GetIdentifiers(s)); })
                .ForMember(dest => dest.Addresses, opt => { opt.MapFrom(s => EntityMappingHelper.GetAddressesC(s.Address)); })
                .ForMember(dest => dest.NetAddresses, opt => { opt.MapFrom(s => GetNetAddresses(s)); })
                .ForMember(dest => dest.ContactDepartment, opt => { opt.MapFrom(s => s.Contact.Department); })
                .ForMember(dest => dest.ContactPerson, opt => { opt.MapFrom(s => new PersonName() { Last = s.Contact.Name }); })
                .ForMember(dest => dest.ContactPhones, opt => { opt.MapFrom(s => GetContactPhones(s.Contact)); })
                .ForMember(dest => dest.ContactNetAddresses, opt => { opt.MapFrom(s => GetContactNetAddresses(s.Contact)); })
                .ForMember(dest => dest.ContactNotes, opt => { opt.Ignore(); })
                .ForMember(dest => dest.ContactJobTitle, opt => { opt.Ignore(); })
                .ForMember(dest => dest.Capital, opt => { opt.Ignore(); })
                .ForMember(dest => dest.Country, opt => { opt.MapFrom(s => s.Address != null && !string.IsNullOrWhiteSpace(s.Address.CountryCode) ? new Country() { Id = s.Address.CountryCode } : (Country)null); })
                .ForMember(dest => dest.CountryRegion, opt => { opt.MapFrom(_ => new CountryRegion { Code = DEFAULT_COUNTRYREGION_CODE }); })
                .ForMember(dest => dest.LegalStatus, opt => { opt.Ignore(); });
        }

        /// <summary>
        /// Returns null only when all three identifier strings are empty after trimming. Trim is
        /// called on each of them, so none of them may be null.
        /// </summary>
        private static OrganizationIdentifierCDto[] GetIdentifiers(Company source)
        {
            if (string.IsNullOrEmpty(source.DIN_Code.Trim()) && string.IsNullOrEmpty(source.CorpIDCode.Trim()) && string.IsNullOrEmpty(source.OtherIdentifier.Trim()))
            {
                return null;
            }

            var identifiers = new List<OrganizationIdentifierCDto>();

            // Identifiers are offered in the order corporate ID, DIN, then the other identifier.
            // The other identifier's type label comes from translating OtherIdentifierType through
            // IdentifierTypesProvider rather than from a fixed string.
            EntityMappingHelper.AddIdentifierToListC(identifiers, source.CorpIDCode, "Corp.ID code");
            EntityMappingHelper.AddIdentifierToListC(identifiers, source.DIN_Code, "DIN");
            EntityMappingHelper.AddIdentifierToListC(identifiers, source.OtherIdentifier, IdentifierTypesProvider.GetIxnedorIdentifierTypeCode(source.OtherIdentifierType));

            return identifiers.ToArray();
        }

        /// <summary>
        /// Returns null when WebAddress is blank after trimming. Otherwise it always returns two
        /// entries: the web address as a non-main WWW entry and the trimmed contact email as the
        /// main EMAIL entry. The email therefore appears here only when a web address exists.
        /// </summary>
        private static NetAddressC[] GetNetAddresses(Company source)
        {
            if (string.IsNullOrEmpty(source.WebAddress.Trim()))
            {
                return null;
            }

            return new NetAddressC[]
            {
                new NetAddressC()
                {
                    Address = source.WebAddress,
                    Main = false,
                    Type = new NetAddressType() { Id = EntityMappingHelper.GetBraderexEntityId<NetAddressTypeSync, short>("WWW") }
                },
                new NetAddressC()
                {
                    Address = source.Contact.Email.Trim(),
                    Main = true,
                    Type = new NetAddressType() { Id = EntityMappingHelper.GetBraderexEntityId<NetAddressTypeSync, short>("EMAIL") }
                }
            };
        }

        /// <summary>
        /// Yields null unless the contact has at least one non-blank field and a non-empty Email.
        /// In that case the result is a single main EMAIL entry. Every contact field is trimmed in
        /// the first check, so none of them may be null.
        /// </summary>
        private static IEnumerable<NetAddressCC> GetContactNetAddresses(IContact sourceContact)
        {
            List<NetAddressCC> contactNetAddresses = null;

            if (!string.IsNullOrEmpty(sourceContact.Department.Trim() + sourceContact.Email.Trim() + sourceContact.Fax.Trim() + sourceContact.Name.Trim() + sourceContact.Phone.Trim()))
            {
                if (!string.IsNullOrEmpty(sourceContact.Email))
                {
                    // maping IXNEDOR email to main NetAddress, since contact mail not mapped
                    contactNetAddresses = new List<NetAddressCC>()
                    {
                        new NetAddressCC
                        {
                            Address = sourceContact.Email,
                            Main = true,
                            Type = new NetAddressType()
                            {
                                Id = EntityMappingHelper.GetBraderexEntityId<NetAddressTypeSync, short>("EMAIL")
                            }
                        }
                    };
                }
            }

            return contactNetAddresses;
        }

        /// <summary>
        /// Returns null when Phone and Fax are both blank after trimming. Otherwise the list
        /// capacity is 2 when both are present and 1 when only one is. The phone is added first as
        /// the main WORK entry, then the fax as a FAX entry.
        /// </summary>
        private static IEnumerable<ContactPhoneCC> GetContactPhones(IContact sourceContact)
        {
            List<ContactPhoneCC> contactPhones = null;

            if (!string.IsNullOrEmpty(sourceContact.Department.Trim() + sourceContact.Email.Trim() + sourceContact.Fax.Trim() + sourceContact.Name.Trim() + sourceContact.Phone.Trim()))
            {
                if (!string.IsNullOrEmpty(sourceContact.Fax.Trim() + sourceContact.Phone.Trim()))
                {
                    contactPhones = new List<ContactPhoneCC>(!string.IsNullOrEmpty(sourceContact.Fax.Trim()) && !string.IsNullOrEmpty(sourceContact.Phone.Trim()) ? 2 : 1);
                    // Counts the phones added so far. It is used only to decide whether the fax
                    // becomes the main entry.
                    byte order = 0;

                    if (!string.IsNullOrEmpty(sourceContact.Phone.Trim()))
                    {
                        contactPhones.Add(new ContactPhoneCC()
                        {
                            Main = true,
                            Phone = sourceContact.Phone,
                            Type = new PhoneType() { Id = EntityMappingHelper.GetBraderexEntityId<PhoneTypeSync, short>("WORK") }
                        });

                        order++;
                    }

                    if (!string.IsNullOrEmpty(sourceContact.Fax.Trim()))
                    {
                        // The fax is main only when no phone was added. With Phone "" and Fax
                        // "555", the result is one main FAX entry. With both present, the fax is
                        // non-main.
                        contactPhones.Add(new ContactPhoneCC()
                        {
                            Main = order == 0,
                            Phone = sourceContact.Fax,
                            Type = new PhoneType() { Id = EntityMappingHelper.GetBraderexEntityId<PhoneTypeSync, short>("FAX") }
                        });
                    }
                }
            }

            return contactPhones;
        }
    }
}

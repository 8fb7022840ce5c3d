// Members of BRADEREX setup entities that the synchronizer and the mapping profiles use, where the generated
// classes are not among the sources.
using System.Collections.Generic;
using AlreDor.BL.BraderexEntitiesProxies;
using Microsoft.OData.Client;

namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    public partial class PartyBase
    {
        /// <summary>
        /// PartyBase declares no IBRMEntity interface, unlike the other setup types here; its Id is
        /// an int.
        /// </summary>
        public int Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
    }

    public partial class Currency : IBRMEntity<string>
    {
        /// <summary>
        /// The key is a string, matching the IBRMEntity&lt;string&gt; type argument, so Currency
        /// and Country ids compare as text rather than as numbers.
        /// </summary>
        public string Id { get; set; }
        public int Ver { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// DecimalsNumber is a plain int with no range check in this class; any value, including
        /// zero or a negative one, is stored as given.
        /// </summary>
        public int DecimalsNumber { get; set; }
    }

    public partial class Country : IBRMEntity<string>
    {
        public string Id { get; set; }
        public int Ver { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Country holds a whole Currency object rather than its string key. Nothing in this class
        /// sets it, so it is null until assigned, and reading Country.Currency.Id needs a null
        /// check.
        /// </summary>
        public Currency Currency { get; set; }
    }

    public partial class IdentifierType : IBRMEntity<short>
    {
        /// <summary>
        /// IdentifierType, NetAddressType and AccountFormat use short keys, so their ids range only
        /// from -32768 to 32767. Changing the property type also means changing the
        /// IBRMEntity&lt;short&gt; type argument.
        /// </summary>
        public short Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Mask and MaxLength are only stored. No code here checks an identifier code against them,
        /// so these classes still accept a code longer than MaxLength.
        /// </summary>
        public string Mask { get; set; }
        public int MaxLength { get; set; }
    }

    public partial class NetAddressType : IBRMEntity<short>
    {
        public short Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Mask { get; set; }
    }

    public partial class AccountFormat : IBRMEntity<short>
    {
        public short Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public Country Country { get; set; }
        /// <summary>
        /// DefaultForCountry and Priority are independent values. Nothing here keeps a single
        /// default per country or unique priorities, so two formats for one Country can both be
        /// flagged as default.
        /// </summary>
        public bool DefaultForCountry { get; set; }
        public string IBANFormat { get; set; }
        public string BBANFormat { get; set; }
        public string FreeFormat { get; set; }
        public bool IbanIndependent { get; set; }
        public bool FreeFormSupported { get; set; }
        public int Priority { get; set; }
    }

    public partial class Company { public int Id { get; set; } }
    public partial class BankBranch { public int Id { get; set; } public string Code { get; set; } }
    public partial class BankBranchContact { public long Id { get; set; } }
    public partial class NetAddressC { public string Address { get; set; } public bool Main { get; set; } public NetAddressType Type { get; set; } }
    public partial class NetAddressBBC { public string Address { get; set; } public bool Main { get; set; } public NetAddressType Type { get; set; } }
}

namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO
{
    public partial class AddressDto
    {
        /// <summary>
        /// Every address part is a free string that may be null; this class neither joins nor
        /// validates them.
        /// </summary>
        public string Street { get; set; }
        public string Line1 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Province { get; set; }
    }

    public partial class OrganizationIdentifierCDto { public bool Main { get; set; } public string IdentifierCode { get; set; } public IdentifierType Type { get; set; } }
    public partial class OrganizationIdentifierBBDto { public bool Main { get; set; } public string IdentifierCode { get; set; } public IdentifierType Type { get; set; } }
    public partial class OrganizationAddressCDto { public bool Main { get; set; } public AddressDto Addr { get; set; } public Country Country { get; set; } }
    public partial class OrganizationAddressBBDto { public bool Main { get; set; } public AddressDto Addr { get; set; } public Country Country { get; set; } }

    public partial class BankBranchDto : IBRMEntity<int>
    {
        /// <summary>
        /// The int Id lines up with BankBranch.Id above, so a DTO key compares directly with the
        /// entity key.
        /// </summary>
        public int Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public Bank Bank { get; set; }
        public Country Country { get; set; }
        public string Domicliation { get; set; }
        /// <summary>
        /// Identifiers, Addresses and NetAddresses start as null, so code that adds to them must
        /// create the list first.
        /// </summary>
        public List<OrganizationIdentifierBBDto> Identifiers { get; set; }
        public List<OrganizationAddressBBDto> Addresses { get; set; }
        public List<NetAddressBB> NetAddresses { get; set; }
    }

    public partial class BankBranchContactDto : IBRMEntity<long>
    {
        /// <summary>
        /// Contact ids are long, matching BankBranchContact.Id, while branch ids are int.
        /// </summary>
        public long Id { get; set; }
        public int Ver { get; set; }
        public BankBranch Branch { get; set; }
        public bool Main { get; set; }
        public string ContactDepartment { get; set; }
        public string ContactJobTitle { get; set; }
        public PersonName ContactPerson { get; set; }
        /// <summary>
        /// These two lists are created empty with each new object, so callers can call Add at once;
        /// a setter can still replace them with null.
        /// </summary>
        public List<ContactPhoneBBC> ContactPhones { get; set; } = new List<ContactPhoneBBC>();
        public List<NetAddressBBC> ContactNetAddresses { get; set; } = new List<NetAddressBBC>();
    }

    public partial class CompanyDto : IBRMEntity<int>
    {
        public int Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public List<OrganizationIdentifierCDto> Identifiers { get; set; }
        public List<OrganizationAddressCDto> Addresses { get; set; }
        public List<NetAddressC> NetAddresses { get; set; }
        public string ContactDepartment { get; set; }
        public string ContactJobTitle { get; set; }
        public string ContactNotes { get; set; }
        public PersonName ContactPerson { get; set; }
        /// <summary>
        /// ContactPhones and ContactNetAddresses have no initializer here and start null, unlike
        /// the contact lists on BankBranchContactDto.
        /// </summary>
        public List<ContactPhoneCC> ContactPhones { get; set; }
        public List<NetAddressCC> ContactNetAddresses { get; set; }
        /// <summary>
        /// Capital is nullable, so an unknown capital stays null and is kept distinct from a
        /// capital of zero.
        /// </summary>
        public decimal? Capital { get; set; }
        public string LegalStatus { get; set; }
        public Country Country { get; set; }
        public CountryRegion CountryRegion { get; set; }
    }
}

namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
    public partial class FlowCode : IBRMEntity<int>
    {
        public int Id { get; set; }
        public int Ver { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// FlowCode refers to its FlowSubcategory by object rather than by key, and the reference
        /// is null until it is set.
        /// </summary>
        public FlowSubcategory FlowSubcategory { get; set; }
    }
}

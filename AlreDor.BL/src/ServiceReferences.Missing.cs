// Data contracts and clients of the IXNEDOR WCF services that the generated service references name but whose
// generated classes are not among the sources: members as the mapping profiles and the synchronizer read them.
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using AlreDor.BL.IxnedorEntitiesProxies;

namespace AlreDor.BL.CurrencyServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class Currency : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// Code, Description and DecimalPlaces are serialized under their own property names,
        /// because no DataMember gives a Name. Renaming one of them therefore changes the wire
        /// element and breaks matching with the service. RowVersion comes from the inherited
        /// BaseEntity contract, and the serializer writes it ahead of these members.
        /// </summary>
        [DataMember] public string Code { get; set; } [DataMember] public string Description { get; set; } [DataMember] public int DecimalPlaces { get; set; }
    }
    public partial class CurrencyServiceClient : ClientBase<ICurrencyService>, IIxnedorEntityService<Currency, string>
    {
        /// <summary>
        /// Each call is passed straight to the same-named operation on the channel that ClientBase
        /// provides, with no local state or caching. Any communication exception or service fault
        /// reaches the caller unchanged, since nothing here catches it.
        /// </summary>
        public void Load() => Channel.Load();
        /// <summary>
        /// ReLoad forwards to its own service operation, distinct from Load. The client adds no
        /// check on whether Load was called first.
        /// </summary>
        public void ReLoad() => Channel.ReLoad();
        /// <summary>
        /// The returned array is whatever the service reply deserializes to. Callers should allow
        /// for an empty or null array, since nothing here puts a default in its place.
        /// </summary>
        public Currency[] GetAllLoaded() => Channel.GetAllLoaded();
    }
}
namespace AlreDor.BL.CountryServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class Country : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// CurrencyCode is a plain string rather than a Currency object. Any link to a Currency has
        /// to be made by comparing codes.
        /// </summary>
        [DataMember] public string Code { get; set; } [DataMember] public string CountryName { get; set; } [DataMember] public string CurrencyCode { get; set; }
    }
    [DataContract] public partial class BaseEntity : IBaseIxnedorEntity { [DataMember] public byte[] RowVersion { get; set; } }
    public partial class CountryServiceClient : ClientBase<ICountryService>, IIxnedorEntityService<Country, string>
    {
        /// <summary>
        /// Same forwarding pattern as the currency client, typed to ICountryService and Country.
        /// </summary>
        public void Load() => Channel.Load();
        public void ReLoad() => Channel.ReLoad();
        /// <summary>
        /// Returns the Country array from the reply as it stands.
        /// </summary>
        public Country[] GetAllLoaded() => Channel.GetAllLoaded();
    }
}
namespace AlreDor.BL.BankServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class OperationStatus { }
    [DataContract] public partial class Bank : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// IsIntercompany is a bool. A reply that omits it leaves it false, because data members
        /// are optional by default.
        /// </summary>
        [DataMember] public string Code { get; set; } [DataMember] public string Description { get; set; } [DataMember] public bool IsIntercompany { get; set; }
    }
    public partial class BankServiceClient : ClientBase<IBankService>, IIxnedorEntityService<Bank, string>
    {
        /// <summary>
        /// Forwards to IBankService over the ClientBase channel.
        /// </summary>
        public void Load() => Channel.Load();
        public void ReLoad() => Channel.ReLoad();
        /// <summary>
        /// Returns the Bank array from the reply, with no filtering.
        /// </summary>
        public Bank[] GetAllLoaded() => Channel.GetAllLoaded();
    }
}
namespace AlreDor.BL.BranchServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class OperationStatus { }
    [DataContract] public partial class Branch : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// BankCode is a string key, not a Bank object. Address and Contact use this namespace's
        /// own Address and Contact types, not the identically shaped ones under
        /// CompanyServiceReference. If the reply omits either member, it stays null.
        /// </summary>
        [DataMember] public string Code { get; set; } [DataMember] public string Description { get; set; } [DataMember] public string Description2 { get; set; } [DataMember] public string BankCode { get; set; } [DataMember] public string BicCode { get; set; } [DataMember] public string CorpIDCode { get; set; } [DataMember] public string OtherId { get; set; } [DataMember] public string OtherIdType { get; set; } [DataMember] public string Domiciliation { get; set; } [DataMember] public bool IsIntercompany { get; set; } [DataMember] public Address Address { get; set; } [DataMember] public Contact Contact { get; set; }
    }
    [DataContract] public partial class Address : IAddress
    {
        /// <summary>
        /// These members match the Company address contract one for one. Because both types
        /// implement IAddress, code written against that interface can take either.
        /// </summary>
        [DataMember] public string StreetAddress1 { get; set; } [DataMember] public string StreetAddress2 { get; set; } [DataMember] public string City { get; set; } [DataMember] public string ZipCode { get; set; } [DataMember] public string Area { get; set; } [DataMember] public string CountryCode { get; set; }
    }
    [DataContract] public partial class Contact : IContact
    {
        /// <summary>
        /// Same five contact fields as the Company contact contract, shared through IContact rather
        /// than through a common class.
        /// </summary>
        [DataMember] public string Name { get; set; } [DataMember] public string Department { get; set; } [DataMember] public string Email { get; set; } [DataMember] public string Phone { get; set; } [DataMember] public string Fax { get; set; }
    }
    public partial class BranchServiceClient : ClientBase<IBranchService>, IIxnedorEntityService<Branch, string>
    {
        /// <summary>
        /// Forwards to IBranchService over the ClientBase channel.
        /// </summary>
        public void Load() => Channel.Load();
        public void ReLoad() => Channel.ReLoad();
        /// <summary>
        /// Returns the Branch array from the reply unchanged.
        /// </summary>
        public Branch[] GetAllLoaded() => Channel.GetAllLoaded();
    }
}
namespace AlreDor.BL.CompanyServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class OperationStatus { }
    [DataContract] public partial class Company : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// The identifier fields here are OtherIdentifier and OtherIdentifierType, whereas Branch
        /// spells them OtherId and OtherIdType. Each property name is its wire name, so the
        /// spellings must stay as they are.
        /// </summary>
        [DataMember] public string Code { get; set; } [DataMember] public string Description { get; set; } [DataMember] public string Description2 { get; set; } [DataMember] public string CorpIDCode { get; set; } [DataMember] public string DIN_Code { get; set; } [DataMember] public string OtherIdentifier { get; set; } [DataMember] public string OtherIdentifierType { get; set; } [DataMember] public string WebAddress { get; set; } [DataMember] public Address Address { get; set; } [DataMember] public Contact Contact { get; set; }
    }
    [DataContract] public partial class Address : IAddress
    {
        /// <summary>
        /// A separate type from BranchServiceReference.Address even though the members match.
        /// Converting between the two means copying fields or going through IAddress.
        /// </summary>
        [DataMember] public string StreetAddress1 { get; set; } [DataMember] public string StreetAddress2 { get; set; } [DataMember] public string City { get; set; } [DataMember] public string ZipCode { get; set; } [DataMember] public string Area { get; set; } [DataMember] public string CountryCode { get; set; }
    }
    [DataContract] public partial class Contact : IContact
    {
        /// <summary>
        /// Mirrors the branch Contact contract.
        /// </summary>
        [DataMember] public string Name { get; set; } [DataMember] public string Department { get; set; } [DataMember] public string Email { get; set; } [DataMember] public string Phone { get; set; } [DataMember] public string Fax { get; set; }
    }
    public partial class CompanyServiceClient : ClientBase<ICompanyService>, IIxnedorEntityService<Company, string>
    {
        /// <summary>
        /// Forwards to ICompanyService over the ClientBase channel.
        /// </summary>
        public void Load() => Channel.Load();
        public void ReLoad() => Channel.ReLoad();
        /// <summary>
        /// Returns the Company array from the reply unchanged.
        /// </summary>
        public Company[] GetAllLoaded() => Channel.GetAllLoaded();
    }
}
namespace AlreDor.BL.BankAccountServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class OperationStatus { }
    [DataContract] public partial class BankAccount : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// BranchCode, CompanyCode and CurrencyCode are string keys to the other services'
        /// entities. BankAccountIDs may be null or empty. When several entries have IsDefault set,
        /// GetDefaultAccountId returns the first in array order.
        /// </summary>
        [DataMember] public string AccountCode { get; set; } [DataMember] public string Description { get; set; } [DataMember] public string BranchCode { get; set; } [DataMember] public string CompanyCode { get; set; } [DataMember] public string CurrencyCode { get; set; } [DataMember] public bool Interco { get; set; } [DataMember] public BankAccountID[] BankAccountIDs { get; set; }
    }
    public partial class BankAccount
    {
        /// <summary>The account identification marked default, or null.</summary>
        public BankAccountID GetDefaultAccountId() => BankAccountIDs?.FirstOrDefault(i => i.IsDefault);
    }
    [DataContract] public partial class BankAccountID { [DataMember] public bool IsDefault { get; set; } [DataMember] public BafItem[] Items { get; set; } [DataMember] public BafFormatN BafFormat { get; set; } }
    [DataContract] public partial class BafItem { [DataMember] public BafItemType ItemType { get; set; } [DataMember] public string ElectronicValue { get; set; } }
    /// <summary>
    /// With DataContract on the enum, values travel by member name. Renaming a member breaks the
    /// wire format, and a reply carrying a name missing from this list fails to deserialize.
    /// </summary>
    [DataContract] public enum BafItemType { [EnumMember] Iban, [EnumMember] Local, [EnumMember] Free }
    [DataContract] public partial class BafFormatN : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// This numeric ID sits alongside the string Code, and the RowVersion inherited from
        /// BaseEntity is serialized as well.
        /// </summary>
        [DataMember] public int ID { get; set; }
        /// <summary>
        /// Code is serialized under its own name; no DataMember gives a Name.
        /// </summary>
        [DataMember] public string Code { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// CountryCode is a string key, matched against Country.Code by comparing values.
        /// </summary>
        [DataMember] public string CountryCode { get; set; }
        /// <summary>
        /// DefaultForCountry is a bool, so an omitted value deserializes as false.
        /// </summary>
        [DataMember] public bool DefaultForCountry { get; set; }
    }
    public partial class BankAccountServiceClient : ClientBase<IBankAccountService>, IIxnedorEntityService<BankAccount, string>
    {
        /// <summary>
        /// Forwards to IBankAccountService over the ClientBase channel.
        /// </summary>
        public void Load() => Channel.Load();
        public void ReLoad() => Channel.ReLoad();
        /// <summary>
        /// Each BankAccount comes back with its BankAccountIDs, items and format, exactly as
        /// deserialized from the reply.
        /// </summary>
        public BankAccount[] GetAllLoaded() => Channel.GetAllLoaded();
    }
}
namespace AlreDor.BL.CashFlowServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class OperationStatus { }
    [DataContract] public partial class CashFlow : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// No service client is declared for CashFlow, so it does not take part through
        /// IIxnedorEntityService the way the other entities do.
        /// </summary>
        [DataMember] public string FlowCode { get; set; } [DataMember] public string Description { get; set; }
    }
}
namespace AlreDor.BL.BudgetCodeServiceReference
{
    [DataContract] public partial class ConcurrentAccessFail { }
    [DataContract] public partial class ConstraintFail { }
    [DataContract] public partial class DeadlockFail { }
    [DataContract] public partial class EntityNotFoundFail { }
    [DataContract] public partial class Expression { }
    [DataContract] public partial class Filter { }
    [DataContract] public partial class InvalidFilterFail { }
    [DataContract] public partial class OperationFail { }
    [DataContract] public partial class PingRequest { }
    [DataContract] public partial class PingResponse { }
    [DataContract] public partial class ValidationFail { }
    [DataContract] public partial class OperationStatus { }
    [DataContract] public partial class BudgetCode : CountryServiceReference.BaseEntity
    {
        /// <summary>
        /// The underscore in Budget_Code is part of the wire name, because the property name is
        /// used as is.
        /// </summary>
        [DataMember] public string Budget_Code { get; set; } [DataMember] public string Description { get; set; }
    }
}
namespace AlreDor.BL.TechInfoServiceReference
{
    [DataContract] public partial class SByDto { }
    [DataContract] public partial class SetupVerDto { }
}
namespace AlreDor.BL.IxnedorEntitiesProxies
{
    /// <summary>The calls the synchronizer makes on every IXNEDOR entity service client.</summary>
    public interface IIxnedorEntityService<TEntity, TId>
    {
        /// <summary>
        /// Every client declared above implements this interface with TEntity set to its own entity
        /// type and TId set to string. That lets the synchronizer drive them all through the same
        /// three calls.
        /// </summary>
        void Load();
        /// <summary>
        /// Each implementation sends this to the service's ReLoad operation, separate from Load.
        /// </summary>
        void ReLoad();
        /// <summary>
        /// Implementations return the reply's array directly, so the result may be empty or null.
        /// </summary>
        TEntity[] GetAllLoaded();
    }
}

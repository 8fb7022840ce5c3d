/*
 * Defines the party entities (company, counterparty, bank branch), their contacts and phones,
 * countries and regions, employees, identifier types and attached-file stores. It also holds the
 * NHibernate maps, validators, deactivation models and UDF types closed over these entities.
 * Country, CounterParty and Employee answer CanActivate and CanDeactivate through ActivableRules,
 * using their Active flag. Contacts are created lazily on first read and point back to their owner
 * through Container. Group and file collections are held as a raw set plus a wrapper, and both are
 * passed by ref to EventedCollectionExtensions on each get and set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json;

using MiroLin.Tools;
namespace BRADEREX.GeneralSetup.BL
{
	// Parties and their details, written from ICompany/ICounterParty/IBankBranch, the NHibernate maps, validators and view models.
	public static class ActivableRules
	{
		/// <summary>
		/// Always returns a one-element list holding reason, even when allowed is true, so callers
		/// must read the bool. For example, an active Country's CanDeactivate returns true, yet its
		/// list still holds AlreadyDeactivated.
		/// </summary>
		public static bool Can(bool allowed, out IList<string> reasonMessages, string reason)
		{
			reasonMessages = new List<string> { reason };
			return allowed;
		}
	}

	[DisplayResource(typeof(SR))]
	public class ContactPhone<TId, TOwner> : CmpPsevdoOwned<TId, TOwner>, IContactPhone where TId : IEquatable<TId>
	{
		public virtual PhoneType Type { get; set; }
		public virtual bool Main { get; set; }
		public virtual string Phone { get; set; }
	}

	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A101")] public class ContactPhoneCC : ContactPhone<long, Company> { }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A102")] public class ContactPhoneBBC : ContactPhone<long, BankBranchContact> { }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A103")] public class ContactPhoneE : ContactPhone<long, Employee> { }
	/// <summary>
	/// Each closed Contact binds an owner to that owner's own net-address and phone types, so a
	/// company contact holds NetAddressCC and ContactPhoneCC rows.
	/// </summary>
	public class ContactCompany : Contact<long, Company, NetAddressCC, ContactPhoneCC> { }
	public class ContactBBC : Contact<long, BankBranchContact, NetAddressBBC, ContactPhoneBBC> { }
	public class ContactE : Contact<long, Employee, NetAddressE, ContactPhoneE> { }

	/// <summary>
	/// A detail row owned by TOwner that points to one AttachedFileStore; AccFileStore closes it
	/// for accounts.
	/// </summary>
	public class BaseFileStore<TOwner> : CmpPsevdoOwned<long, TOwner>, IEntityWithAttachment<AttachedFileStore>
	{
		public virtual AttachedFileStore FileStore { get; set; }
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A104")]
	public class AccFileStore : BaseFileStore<AccountBase> { }

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A105")]
	[EntityCategory(typeof(SetupCategoryStp), EntityUsage.AllPossible, false, 10)]
	[DisplayEntityName(nameof(SR.Country), typeof(SR))]
	public class Country : EntityVersioned<string>, IEntityWithNaturalId, IEntityActivable
	{
		/// <summary>
		/// The country's Id is its code, and the name shown is that same code.
		/// </summary>
		public virtual string Name => Id;
		/// <summary>The flag as an emoji: the two letters of the ISO code as regional indicator symbols; null for another code.</summary>
		public virtual string CountryFlag => Id?.Length == 2 && Id.All(c => c < 128 && char.IsLetter(c)) ? string.Concat(Id.ToUpperInvariant().Select(c => char.ConvertFromUtf32(0x1F1E6 + c - 'A'))) : null;
		public virtual string Description { get; set; }
		public virtual Currency Currency { get; set; }
		/// <summary>
		/// New countries start active, so at first only CanDeactivate succeeds.
		/// </summary>
		public virtual bool Active { get; set; } = true;
		public virtual DateTime? CloseDate { get; set; }
		/// <summary>
		/// Deactivating is allowed only while Active is true, and activating only while it is
		/// false; the attached message explains a refusal.
		/// </summary>
		public virtual bool CanDeactivate(out IList<string> reasonMessages) => ActivableRules.Can(Active, out reasonMessages, MiroLin.BL.SR.AlreadyDeactivated);
		public virtual bool CanActivate(out IList<string> reasonMessages) => ActivableRules.Can(!Active, out reasonMessages, MiroLin.BL.SR.AlreadyActivated);
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A106")]
	[EntityCategory(typeof(SetupCategoryStp), EntityUsage.AllPossible, false, 11)]
	[DisplayEntityName(nameof(SR.CountryRegion), typeof(SR))]
	public class CountryRegion : EntityVersioned<short>, IListEntity
	{
		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		public virtual Country Country { get; set; }
		public virtual Currency RefCurrency { get; set; }
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A107")]
	[MiroLin.BL.EntityConfiguration.Attributes.LookupEntity(false)]
	[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, false, 10)]
	[DisplayEntityName(nameof(SR.Company), typeof(SR))]
	public class Company : PartyBase<Company, OrganizationIdentifierC, OrganizationAddressC, NetAddressC>, ICompany, IEntityWithAttachments<CmpFileStore>, ISelectByEntity
	{
		/// <summary>
		/// Backing fields paired for EventedCollectionExtensions: each raw set goes with the
		/// wrapper that the property's getter and setter pass by ref.
		/// </summary>
		private ISet<CompanyGroup> _groups;
		private EventedSetWrapper<CompanyGroup> _wrapedGroups;
		private ISet<CmpFileStore> _files;
		private EventedSetWrapper<CmpFileStore> _wrappedFiles;

		/// <summary>
		/// The company's name is its Code.
		/// </summary>
		public virtual string Name => Code;
		public virtual string Capital { get; set; }
		public virtual string LegalStatus { get; set; }
		/// <summary>
		/// Backing field of Contact: a null here, including after Contact is set to null, makes the
		/// next read create a new contact whose Container is this company.
		/// </summary>
		private ContactCompany _contact;
		/// <summary>Created on first read (its phones and net addresses belong to this company), as the OData profile of a new company fills it.</summary>
		public virtual ContactCompany Contact { get { return _contact ?? (_contact = new ContactCompany { Container = this }); } set { _contact = value; } }
		public virtual Country Country { get; set; }
		public virtual CountryRegion CountryRegion { get; set; }
		public virtual bool NonResident { get; set; }
		public virtual Company Master { get; set; }

		public virtual ISet<CompanyGroup> Groups
		{
			// The x => x.Entities selector names the group-side collection at the other end of
			// this many-to-many.
			get { return EventedCollectionExtensions.ConfigureRelationForPureMN(ref _groups, ref _wrapedGroups, this, x => x.Entities); }
			set { EventedCollectionExtensions.SetContainer(ref _groups, ref _wrapedGroups, value, this); }
		}

		/// <summary>
		/// Files are left out of JSON output.
		/// </summary>
		[JsonIgnore]
		public virtual ISet<CmpFileStore> Files
		{
			// Configured as master-detail, with this company as the container of each CmpFileStore
			// in the set.
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<CmpFileStore, long, Company>(ref _files, ref _wrappedFiles, this); }
			set { EventedCollectionExtensions.SetContainer<CmpFileStore, Company>(ref _files, ref _wrappedFiles, value, this); }
		}
	}

	/// <summary>As a bank's: its groups are the many-to-many over the group's link table, inverse (the rows are written from the group's side).</summary>
	public class CompanyNhibMap : NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<Company>
	{
		/// <summary>
		/// Because the set is inverse, adding a group only to company.Groups writes no link row.
		/// </summary>
		public CompanyNhibMap() { Set(x => x.Groups, prop => prop.Inverse(true), map => map.ManyToMany()); }
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A108")]
	[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, false, 30)]
	[DisplayEntityName(nameof(SR.CounterParty), typeof(SR))]
	public class CounterParty : PartyBase<CounterParty, OrganizationIdentifierCP, OrganizationAddressCP, NetAddressCP>, ICounterParty
	{
		public virtual Country Country { get; set; }
		public virtual bool NonResident { get; set; }
		/// <summary>
		/// Same activation rules as Country: new counterparties start active.
		/// </summary>
		public virtual bool Active { get; set; } = true;
		public virtual DateTime? CloseDate { get; set; }
		public virtual bool CanDeactivate(out IList<string> reasonMessages) => ActivableRules.Can(Active, out reasonMessages, MiroLin.BL.SR.AlreadyDeactivated);
		public virtual bool CanActivate(out IList<string> reasonMessages) => ActivableRules.Can(!Active, out reasonMessages, MiroLin.BL.SR.AlreadyActivated);
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A109")]
	[EntityCategory(typeof(BnkDataCategoryStp), EntityUsage.AllPossible, false, 20)]
	[DisplayEntityName(nameof(SR.Branch), typeof(SR))]
	public class BankBranch : PartyBase<BankBranch, OrganizationIdentifierBB, OrganizationAddressBB, NetAddressBB>, IBankBranch
	{
		/// <summary>
		/// The owning bank of this branch.
		/// </summary>
		public virtual Bank Bank { get; set; }
		public virtual Country Country { get; set; }
		public virtual string Domicliation { get; set; }
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A10A")]
	[EntityCategory(typeof(BnkDataCategoryStp), EntityUsage.AllPossible, false, 21)]
	public class BankBranchContact : EntityWithWarnAndXEye<long>, IListEntity, IEntityWithCode
	{
		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		public virtual BankBranch Branch { get; set; }
		public virtual bool Main { get; set; }
		/// <summary>
		/// Backing field of Contact: null, including after setting Contact to null, makes the next
		/// read create a new ContactBBC owned by this branch contact.
		/// </summary>
		private ContactBBC _contact;
		/// <summary>Created on first read, as for a company.</summary>
		public virtual ContactBBC Contact { get { return _contact ?? (_contact = new ContactBBC { Container = this }); } set { _contact = value; } }
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A10B")]
	[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, false, 40)]
	[DisplayEntityName(nameof(SR.Employee), typeof(SR))]
	public class Employee : EntityWithWarnAndXEye<int>, IListEntity, IEntityWithCode, IEntityWithAttachments<EmployeeFileStore>, IEntityActivable, IModificationTimeStamps
	{
		/// <summary>
		/// Raw set and wrapper behind Files, passed by ref to EventedCollectionExtensions as for
		/// Company.
		/// </summary>
		private ISet<EmployeeFileStore> _files;
		private EventedSetWrapper<EmployeeFileStore> _wrappedFiles;

		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		public virtual PositionType Position { get; set; }
		private ContactE _contact;
		/// <summary>Created on first read (its phones and net addresses belong to this employee), as the card of a new employee reads it.</summary>
		public virtual ContactE Contact { get { return _contact ?? (_contact = new ContactE { Container = this }); } set { _contact = value; } }
		public virtual User UserLogin { get; set; }
		public virtual Company AccOwner { get; set; }
		public virtual DateTime? StrtWorkRelDate { get; set; }
		public virtual long Thumb { get; set; }
		/// <summary>
		/// A plain set, unlike Files, starting empty so a new employee has no relations.
		/// </summary>
		public virtual ISet<EmployeeRelation> EmployeeRelations { get; set; } = new HashSet<EmployeeRelation>();
		public virtual DateTime CreationDateTime { get; set; }
		public virtual DateTime ModificationDateTime { get; set; }
		/// <summary>
		/// New employees start active; the activation checks at the end of the class read this
		/// flag.
		/// </summary>
		public virtual bool Active { get; set; } = true;
		public virtual DateTime? CloseDate { get; set; }

		[JsonIgnore]
		public virtual ISet<EmployeeFileStore> Files
		{
			// Master-detail as for Company, with this employee as the container of each
			// EmployeeFileStore.
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<EmployeeFileStore, long, Employee>(ref _files, ref _wrappedFiles, this); }
			set { EventedCollectionExtensions.SetContainer<EmployeeFileStore, Employee>(ref _files, ref _wrappedFiles, value, this); }
		}

		public virtual bool CanDeactivate(out IList<string> reasonMessages) => ActivableRules.Can(Active, out reasonMessages, MiroLin.BL.SR.AlreadyDeactivated);
		public virtual bool CanActivate(out IList<string> reasonMessages) => ActivableRules.Can(!Active, out reasonMessages, MiroLin.BL.SR.AlreadyActivated);
	}

	/// <summary>Its relations are the rows naming it as subordinate (GS_EMPLREL.SUBORDINATE_ID; the conventions gave a column of their own), saved with it: its card
	/// also adds those naming it as manager (EmployeeVMProfile), which are saved too. Not deleted with it: an employee in a relation is refused as in use.</summary>
	public class EmployeeNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<Employee>
	{
		/// <summary>
		/// The cascade is Persist only: a new relation added to the set is saved with the employee,
		/// but removing one from the set does not delete its row, and the inverse side writes
		/// SUBORDINATE_ID from the relation row itself.
		/// </summary>
		public EmployeeNhibMap() { Set(x => x.EmployeeRelations, c => { c.Key(k => k.Column("SUBORDINATE_ID")); c.Inverse(true); c.Cascade(NHibernate.Mapping.ByCode.Cascade.Persist); }, r => r.OneToMany()); }
	}
}

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Adds no mapping of its own; it only gives each file-store type a ClassMapping closed over
	/// it, as NDtBsdReportFileStoreNhibMap does.
	/// </summary>
	public class BaseFileStoreNhibMap<TStore, TOwner> : NHibernate.Mapping.ByCode.Conformist.ClassMapping<TStore> where TStore : BaseFileStore<TOwner> where TOwner : class { }
	/// <summary>
	/// Likewise adds no rules, giving each file-store type a validator class closed over it.
	/// </summary>
	public class BaseFileStoreValidator<TStore> : NHibernate.Validator.Cfg.Loquacious.ValidationDef<TStore> where TStore : class { }
	/// <summary>The party validator closed for the other parties, as BankValidator closes it for banks (the container registers no open generic:
	/// without these a company, counterparty or branch had no rule, and its card posted without a code was refused by the database's not-null).</summary>
	public class CompanyValidator : PartyBaseValidator<Company, OrganizationIdentifierC, OrganizationAddressC, NetAddressC> { }
	public class CounterPartyValidator : PartyBaseValidator<CounterParty, OrganizationIdentifierCP, OrganizationAddressCP, NetAddressCP> { }
	public class BankBranchValidator : PartyBaseValidator<BankBranch, OrganizationIdentifierBB, OrganizationAddressBB, NetAddressBB> { }
	/// <summary>
	/// Closes the account tree comparer with Company as the owner type.
	/// </summary>
	public class AccountBaseCompanyTreeComparer<TAcc> : AccountBaseTreeComparer<TAcc, Company> where TAcc : AccountBaseCompany { }
	/// <summary>
	/// Each deactivation model closes the base over an entity and its id type: accounts use long,
	/// counterparties and employees int, and countries their string code.
	/// </summary>
	public class AccountDeactivationModel : BaseDeativationModel<Account, long> { }
	public class CounterPartyAccountDeactivationModel : BaseDeativationModel<CounterPartyAccount, long> { }
	public class BankAccountDeactivationModel : BaseDeativationModel<BankAccount, long> { }
	public class BankBranchAccountDeactivationModel : BaseDeativationModel<BankBranchAccount, long> { }
	public class CounterPartyDeactivationModel : BaseDeativationModel<CounterParty, int> { }
	public class EmployeeDeactivationModel : BaseDeativationModel<Employee, int> { }
	public class CountryDeactivationModel : BaseDeativationModel<Country, string> { }
}

namespace BRADEREX.GeneralSetup.BL
{
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A10C")]
	public class BankBranchContactUDF : MiroLin.Tech.BL.UDF.EntityUDF<BankBranchContact, long> { }

	/// <summary>Its mapping: keyed by the field's definition and the owner, as the other entities' fields.</summary>
	public class BankBranchContactUDFNhibMap : MiroLin.Tech.BL.UDF.EntityUDFNhibMap<BankBranchContactUDF, BankBranchContact, long> { }
}

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A10D")]
	[EntityCategory(typeof(TypeCategoryStp), EntityUsage.AllPossible, false, 14)]
	[DisplayEntityName(nameof(SR.IdentifierType), typeof(SR))]
	public class IdentifierType : EntityVersioned<short>, IListEntity
	{
		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		/// <summary>
		/// MaxLength and Mask are stored per identifier type; IsPredefined marks the type as
		/// predefined.
		/// </summary>
		public virtual int MaxLength { get; set; }
		public virtual string Mask { get; set; }
		public virtual bool IsPredefined { get; set; }
	}

	/// <summary>
	/// An identifier value paired with its type.
	/// </summary>
	public class Identifier : Cmp
	{
		public virtual IdentifierType Type { get; set; }
		public virtual string IdentifierCode { get; set; }
	}
}

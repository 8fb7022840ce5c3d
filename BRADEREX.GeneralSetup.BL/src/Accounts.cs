/*
 * Defines the account entities (company, counterparty, bank and bank-branch accounts) and the
 * bank-account identifiers they own, with one identifier class and table per account kind.
 * BankAccountIdentifierBaseHlp holds the value logic. SetValue splits a value into its body and
 * its IBAN and national check digits using a per-character fields mask. IsValueValid checks a
 * value against an AccountFormat's masks for the identifier's type. GetValidIdentifierValue strips
 * spaces and, when the current format rejects the value, switches to the first format by priority
 * that accepts it. The rest wires the entities to NHibernate mappings, validation, rights and
 * repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using NHibernate.Mapping.ByCode.Conformist;
using Newtonsoft.Json;

using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
namespace BRADEREX.GeneralSetup.BL
{
	// Accounts and their identifiers, written from IRealAccount, RealAccountHelper, the NHibernate maps, validators and view models.
	public class BankAccountIdentifiersGroup
	{
		/// <summary>
		/// Flat row of one identifier group under a shared Guid: a value and a row id for each of
		/// the IBAN, local and free-form kinds.
		/// </summary>
		public virtual Guid IdentifierGroup { get; set; }
		public virtual bool Main { get; set; }
		public virtual string Iban { get; set; }
		public virtual string Local { get; set; }
		public virtual string FreeForm { get; set; }
		public virtual long IbanId { get; set; }
		public virtual long LocalId { get; set; }
		public virtual long FreeFormId { get; set; }
	}

	/// <summary>
	/// The self-referencing TIdentifier lets each account kind have its own identifier class with
	/// its own owner type.
	/// </summary>
	[DisplayResource(typeof(SR))]
	public class BankAccountIdentifierBase<TIdentifier, TAccount> : CmpPsevdoOwned<long, TAccount>, IBankAccountIdentifier, IBankAccountIdentifierBase, ICanBeMain
		where TIdentifier : BankAccountIdentifierBase<TIdentifier, TAccount>
	{
		public virtual bool Main { get; set; }
		public virtual AccountIDType IdentifierType { get; set; }
		private string _value;
		/// <summary>Also kept whole as ValueNoCS, its check digits "Unknown" until the account's format splits them (RealAccountHelper.ProcessAccountIdentifiers).</summary>
		public virtual string Value { get => _value; set { _value = value; ValueNoCS = value; CSIban = CSNational = "Unknown"; } }
		public virtual string ValueNoCS { get; set; }
		public virtual string CSIban { get; set; }
		public virtual string CSNational { get; set; }
		public virtual Guid IdentifierGroup { get; set; }

		/// <summary>Stores the value and splits off the IBAN ('k') and national ('x') check digits the fields mask marks.</summary>
		public virtual void SetValue(string value, string fieldsMask) => BankAccountIdentifierBaseHlp.SetValue(value, fieldsMask, this);
	}

	/// <summary>Value handling shared by every kind of account identifier, stored or not.</summary>
	public static class BankAccountIdentifierBaseHlp
	{
		/// <summary>Stores the value and splits off the IBAN ('k') and national ('x') check digits the fields mask marks.</summary>
		public static void SetValue(string value, string fieldsMask, IBankAccountIdentifierBase identifier)
		{
			// Value is assigned first because its setter resets ValueNoCS, CSIban and CSNational;
			// the lines below then overwrite all three.
			identifier.Value = value;
			// Mask character i describes value character i, so the split happens only when both
			// strings exist and have equal length. Example: value "AB12C3" with mask "aakkfx"
			// gives CSIban "12", CSNational "3" and ValueNoCS "ABC".
			bool mapped = value != null && fieldsMask != null && fieldsMask.Length == value.Length;
			// Without a usable mask, Pick returns null.
			string Pick(Func<char, bool> take) => mapped ? new string(value.Where((c, i) => take(fieldsMask[i])).ToArray()) : null;
			// When unmapped, CSIban and CSNational end up null rather than "Unknown", and
			// ValueNoCS keeps the whole value (null for a null value).
			identifier.CSIban = Pick(m => m == 'k');
			identifier.CSNational = Pick(m => m == 'x');
			identifier.ValueNoCS = mapped ? Pick(m => m != 'k' && m != 'x') : value;
		}

		/// <summary>The value without spaces; a format that does not accept it is replaced by the first (by priority) that does.</summary>
		public static string GetValidIdentifierValue(string value, IBankAccountIdentifier identifier, ref AccountFormat format)
		{
			// Only spaces are removed; a null value stays null.
			value = value?.Replace(" ", "");
			// An empty value, or one the current format already accepts, is returned without
			// touching format. The checksum is not checked at this stage, only the masks.
			if (string.IsNullOrEmpty(value) || (format != null && IsValueValid(value, false, identifier, format, out _, out _)))
				return value;
			var v = value;
			// All formats are loaded and tried in ascending Priority order, and the first to
			// accept wins. If none accepts, format keeps its old value, which may be null. The
			// space-stripped value is returned either way.
			format = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.OrderBy(f => f.Priority).ToList()
				.FirstOrDefault(f => IsValueValid(v, false, identifier, f, out _, out _)) ?? format;
			return value;
		}

		/// <summary>Checks the value against the format's mask for the identifier's type; the errors go to validationContext.</summary>
		public static bool IsValueValid(string value, bool validateChecksum, IBankAccountIdentifier identifier, AccountFormat format,
			out ConstraintValidatorContext validationContext, out bool isRealValid)
		{
			// The context is created before the early return so the out parameter is always set;
			// its errors are reported against the Value property.
			validationContext = new ConstraintValidatorContext(nameof(identifier.Value), null);
			isRealValid = false;
			// A missing format or value fails with isRealValid false and no errors added.
			if (format == null || value == null) return false;
			// The model turns the format's formula text into the character and field masks used
			// below.
			var model = new AccountFormatModel(format);
			bool valid;
			switch (identifier.IdentifierType)
			{
				case AccountIDType.Iban:
					// validateChecksum is passed through; the validator decides isRealValid and
					// adds its errors to validationContext.
					valid = IBANValidator.IsValidIBAN(value, model.IBANCharsMask, model.IBANFieldsMask, format.Country?.Id, validateChecksum, out isRealValid, validationContext, nameof(identifier.Value), typeof(SR));
					break;
				case AccountIDType.Local:
					valid = IBANValidator.IsValidBBAN(value, model.BBANCharsMask, model.BBANFieldsMask, format.Country?.Id, validateChecksum, out isRealValid, validationContext, nameof(identifier.Value), typeof(SR));
					break;
				// Any type other than Iban or Local is handled as free form. The &&
				// short-circuits, so when the format has no free form, IsValidFree is never called
				// and no error text is added.
				default:
					valid = model.FreeFormSupported && IBANValidator.IsValidFree(value, model.FreeCharsMask, model.FreeFieldsMask, format.Country?.Id, validationContext, nameof(identifier.Value), typeof(SR));
					// No checksum is checked for free form, so isRealValid simply mirrors valid.
					isRealValid = valid;
					break;
			}
			return valid;
		}
	}

	/// <summary>
	/// Each concrete map passes its table name; the key column is that name plus "_ID", for example
	/// "ACC_BNK_IDNT" gives "ACC_BNK_IDNT_ID".
	/// </summary>
	public class BankAccountIdentifierBaseNhibMap<TIdentifier, TAccount> : ClassMapping<TIdentifier>
		where TIdentifier : BankAccountIdentifierBase<TIdentifier, TAccount>
	{
		public BankAccountIdentifierBaseNhibMap(string tableName)
		{
			this.TableName(tableName);
			this.TablePKColName(tableName + "_ID");
		}
	}

	public class BankAccountIdentifierValidatorBase<TIdentifier, TAccount> : ValidationDef<TIdentifier>
		where TIdentifier : BankAccountIdentifierBase<TIdentifier, TAccount>
	{
		public BankAccountIdentifierValidatorBase()
		{
			// Every identifier must carry a non-null, non-empty Value, whatever its type.
			Define(x => x.Value).NotNullableAndNotEmpty();
		}

		/// <summary>Whether an identifier of this kind and type belongs to an account of the format.</summary>
		public static bool IsFormatUsed(short formatId, AccountIDType identifierType) =>
			IocContainer.Get<IRepository<TIdentifier, long>>().Queryable
				.Any(i => i.IdentifierType == identifierType && ((IRealAccountBase)i.Owner).Format.Id == formatId);
	}

	/// <summary>
	/// Company-account and counterparty-account identifiers differ only in their owner type.
	/// </summary>
	[DisplayEntityName("BankAccountIdentifierC", typeof(SR))] [ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A201")] [LookupEntity(false)] public class BankAccountIdentifierC : BankAccountIdentifierBase<BankAccountIdentifierC, Account> { }
	[DisplayEntityName("BankAccountIdentifierCP", typeof(SR))] [ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A202")] [LookupEntity(false)] public class BankAccountIdentifierCP : BankAccountIdentifierBase<BankAccountIdentifierCP, CounterPartyAccount> { }

	/// <summary>
	/// Concrete accounts must pass themselves as TAccount, since (TAccount)this is cast throughout.
	/// </summary>
	public abstract class RealAccountBase<TParty, TAccount, TIdentifier> : AccountBase<TParty>, IRealAccount<TIdentifier>, IRealAccountBase<TIdentifier>
		where TParty : PartyBase
		where TAccount : RealAccountBase<TParty, TAccount, TIdentifier>
		where TIdentifier : BankAccountIdentifierBase<TIdentifier, TAccount>, IEntity<long>, new()
	{
		private ISet<TIdentifier> _identifiers;
		private EventedSetWrapper<TIdentifier> _wrappedIdentifiers;

		public virtual BankBranch Branch { get; set; }
		public virtual BankBranchContact Contact { get; set; }
		public virtual AccountFormat Format { get; set; }
		public virtual AccLockState LockState { get; set; }

		public virtual ISet<TIdentifier> Identifiers
		{
			// Both backing fields are passed by ref, so the helper can create or replace the set
			// and its evented wrapper.
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TIdentifier, long, TAccount>(ref _identifiers, ref _wrappedIdentifiers, (TAccount)this); }
			set { EventedCollectionExtensions.SetContainer<TIdentifier, TAccount>(ref _identifiers, ref _wrappedIdentifiers, value, (TAccount)this); }
		}

		ISet<IBankAccountIdentifier> IRealAccountBase.Identifiers => new HashSet<IBankAccountIdentifier>(Identifiers);
		public virtual string AccountIdValue => RealAccountHelper<TAccount, TIdentifier>.AccountIdValueGet((TAccount)this);
		public virtual AccountIDType? AccountIdType => RealAccountHelper<TAccount, TIdentifier>.AccountIdTypeGet((TAccount)this);

		[JsonIgnore]
		[SkipPropertyInMapping] // made from Identifiers
		public virtual ISet<BankAccountIdentifiersGroup> IdentifiersGroups
		{
			get { return RealAccountHelper<TAccount, TIdentifier>.IdentifiersGroupsGet((TAccount)this); }
			set { RealAccountHelper<TAccount, TIdentifier>.IdentifiersGroupsSet((TAccount)this, value); }
		}

		public override bool CanDeactivate(out IList<string> reasonMessages) => ActivableRules.Can(Active, out reasonMessages, MiroLin.BL.SR.AlreadyDeactivated);
		public override bool CanActivate(out IList<string> reasonMessages) => ActivableRules.Can(!Active, out reasonMessages, MiroLin.BL.SR.AlreadyActivated);
	}

	/// <summary>
	/// Adds no rules of its own; it applies the base account validation to accounts that own
	/// identifiers.
	/// </summary>
	public class RealAccountBaseValidator<TAccount, TParty, TIdentifier> : AccountBaseValidator<TAccount, TParty>
		where TAccount : AccountBase<TParty>, IRealAccount<TIdentifier>, IRealAccountBase<TIdentifier>
		where TParty : PartyBase
		where TIdentifier : IBankAccountIdentifier
	{
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A203")]
	public class AccountBaseCompany : AccountBase<Company>
	{
		public virtual bool IsInterco { get; set; }
		/// <summary>
		/// Active, or its negation, is passed as the condition together with the matching
		/// already-deactivated or already-activated message.
		/// </summary>
		public override bool CanDeactivate(out IList<string> reasonMessages) => ActivableRules.Can(Active, out reasonMessages, MiroLin.BL.SR.AlreadyDeactivated);
		public override bool CanActivate(out IList<string> reasonMessages) => ActivableRules.Can(!Active, out reasonMessages, MiroLin.BL.SR.AlreadyActivated);
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A204")]
	[DisplayEntityName(nameof(SR.AccountCP), typeof(SR))]
	public class CounterPartyAccount : RealAccountBase<CounterParty, CounterPartyAccount, BankAccountIdentifierCP>
	{
		public virtual string BranchCode { get; set; }
		public virtual Country BranchCountry { get; set; }
	}

	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A205")]
	[DisplayEntityName(nameof(SR.AccountBB), typeof(SR))]
	public class BankBranchAccount : RealAccountBase<BankBranch, BankBranchAccount, BankAccountIdentifierBB>
	{
	}

	/// <summary>
	/// Account already inherits from AccountBaseCompany, so it cannot use RealAccountBase. It
	/// therefore repeats Branch, Contact, Format, LockState, Identifiers and the helper-backed
	/// members here.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A206")]
	[EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible, false, 21)]
	[DisplayEntityName(nameof(SR.Account), typeof(SR))]
	[LookupEntity(false)]
	public class Account : AccountBaseCompany, IRealAccount<BankAccountIdentifierC>, IRealAccountBase<BankAccountIdentifierC>
	{
		private ISet<BankAccountIdentifierC> _identifiers;
		private EventedSetWrapper<BankAccountIdentifierC> _wrappedIdentifiers;
		private ISet<AccountGroup> _groups;
		private EventedSetWrapper<AccountGroup> _wrapedGroups;

		public virtual BankBranch Branch { get; set; }
		public virtual BankBranchContact Contact { get; set; }
		public virtual AccountFormat Format { get; set; }
		public virtual AccLockState LockState { get; set; }

		public virtual ISet<BankAccountIdentifierC> Identifiers
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<BankAccountIdentifierC, long, Account>(ref _identifiers, ref _wrappedIdentifiers, this); }
			set { EventedCollectionExtensions.SetContainer<BankAccountIdentifierC, Account>(ref _identifiers, ref _wrappedIdentifiers, value, this); }
		}

		public virtual ISet<AccountGroup> Groups
		{
			// x => x.Entities names the AccountGroup side of the many-to-many relation.
			get { return EventedCollectionExtensions.ConfigureRelationForPureMN(ref _groups, ref _wrapedGroups, this, x => x.Entities); }
			set { EventedCollectionExtensions.SetContainer(ref _groups, ref _wrapedGroups, value, this); }
		}

		/// <summary>
		/// A new HashSet is built on every read, so adding to or removing from it leaves the
		/// account's identifiers unchanged.
		/// </summary>
		ISet<IBankAccountIdentifier> IRealAccountBase.Identifiers => new HashSet<IBankAccountIdentifier>(Identifiers);
		public virtual string AccountIdValue => RealAccountHelper<Account, BankAccountIdentifierC>.AccountIdValueGet(this);
		public virtual AccountIDType? AccountIdType => RealAccountHelper<Account, BankAccountIdentifierC>.AccountIdTypeGet(this);

		[JsonIgnore]
		[SkipPropertyInMapping] // made from Identifiers
		public virtual ISet<BankAccountIdentifiersGroup> IdentifiersGroups
		{
			get { return RealAccountHelper<Account, BankAccountIdentifierC>.IdentifiersGroupsGet(this); }
			set { RealAccountHelper<Account, BankAccountIdentifierC>.IdentifiersGroupsSet(this, value); }
		}
	}
}

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>Repository of real accounts with activation and deactivation (each account kind decides what they do).</summary>
	public abstract class AccountBaseRepository<TAccount, TDeactivationModel> : MiroLin.Tech.BL.RepositorySecured<TAccount, long>,
		IDeactivationRepository<TDeactivationModel, TAccount, long>
		where TAccount : AccountBase, IEntityActivable, new()
		where TDeactivationModel : BaseDeativationModel<TAccount, long>
	{
		/// <summary>
		/// Each concrete repository decides what activation and deactivation do, and reports the
		/// outcome as a bool.
		/// </summary>
		public abstract bool Activate(TDeactivationModel model, TAccount entity);
		public abstract bool Deactivate(TDeactivationModel model, TAccount entity);
	}
}

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A207")]
	[DisplayEntityName(nameof(SR.AccountB), typeof(SR))]
	public class BankAccount : RealAccountBase<Bank, BankAccount, BankAccountIdentifierB> { }

	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A208")] public class BankAccountIdentifierB : BankAccountIdentifierBase<BankAccountIdentifierB, BankAccount> { }
	/// <summary>
	/// Bank-account identifiers live in table ACC_BNK_IDNT.
	/// </summary>
	public class BankAccountIdentifierBNhibMap : BankAccountIdentifierBaseNhibMap<BankAccountIdentifierB, BankAccount> { public BankAccountIdentifierBNhibMap() : base("ACC_BNK_IDNT") { } }

	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A209")]
	public class BankAccountRights : MiroLin.Tech.BL.Security.Rights.CrudRights<BankAccount> { public override string NodeName => SR.AccountB; }
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A20A")]
	public class BankBranchAccountRights : MiroLin.Tech.BL.Security.Rights.CrudRights<BankBranchAccount> { public override string NodeName => SR.AccountBB; }
	public class BankAccountRepository : MiroLin.Tech.BL.RepositoryExtended<BankAccount, long> { }
	public class BankBranchAccountRepository : MiroLin.Tech.BL.RepositoryExtended<BankBranchAccount, long> { }
	/// <summary>
	/// Each right definition binds an account type, its long key, its repository and its CRUD
	/// rights class.
	/// </summary>
	public class BankAccountRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<BankAccount, long, BankAccountRepository, BankAccountRights> { }
	public class BankBranchAccountRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<BankBranchAccount, long, BankBranchAccountRepository, BankBranchAccountRights> { }
}

/*
 * Resolves stored bank account identifiers, and the accounts that own them, from raw account
 * number text during import. A parameter dictionary is parsed into flags that choose IBAN, local
 * and free-form recognition, plus two check-digit policies. Every configured account format is
 * tried in priority order to build candidate identifiers. Stored identifiers with a matching value
 * are then loaded, narrowed by currency and compared to the candidates under the chosen policies.
 * The import path and the public lookup methods all funnel into the same GetAllIdentifiers
 * overload, and the closing classes bind the generic bases to branch accounts.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL.Validation.CustomValidation.IBAN;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// The static fields below exist once per closed generic type, so each TIdentifier gets its own
	/// cached field arrays.
	/// </summary>
	public class BankAccountIdentifierBaseLookup<TIdentifier, TAccount>
			: ImportLookup<TIdentifier>, IAccountImportLookup<TAccount>,
			IAccountIdentifierImportLookup<TIdentifier>
		where TIdentifier : BankAccountIdentifierBase<TIdentifier, TAccount>, new()
		where TAccount : AccountBase, IRealAccount
	{
		#region Parameters Lookup

		public override bool IsRequired => true;

		public override IDictionary<string, LookupParam> GetParameters()
		{
			return AccountIdLookupConsts.Parameters;
		}

		/// <summary>
		/// A null entry falls back to false for the three flags and to Ignore for both policies; a
		/// non-null flag value that is not a bool makes the cast throw.
		/// </summary>
		public void ParseParams(IDictionary<string, object> paramValues, out bool lookForIban, out bool lookForLocal,
			out bool lookForFreeForm, out AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy,
			out AccountIdLookupConsts.AccountIdFieldLookupPolicy nationalCDPolicy)
		{
			if (paramValues == null)
				throw new ArgumentNullException("paramValues");

			lookForIban = (bool)(paramValues["LookForIban"] ?? _boolFalse);
			lookForLocal = (bool)(paramValues["LookForLocal"] ?? _boolFalse);
			lookForFreeForm = (bool)(paramValues["LookForFreeForm"] ?? _boolFalse);
			cDPolicy = (AccountIdLookupConsts.AccountIdFieldLookupPolicy)(paramValues["CDPolicy"]
				?? (object)AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore);
			nationalCDPolicy = (AccountIdLookupConsts.AccountIdFieldLookupPolicy)(paramValues["NationalCDPolicy"]
				?? (object)AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore);
		}
		#endregion


		#region Identifiers Lookup

		#region Properties

		/// <summary>
		/// Built on the first read of UsedEntityFields and then shared by all instances of the same
		/// closed generic type.
		/// </summary>
		private static LookupDependentField[] _fieldsUsed;
		protected static LookupGeneratedField[] _fieldsGenerated;

		public override IReadOnlyList<LookupDependentField> UsedEntityFields
		{
			get
			{
				return _fieldsUsed ?? (_fieldsUsed = new LookupDependentField[] {
					new LookupDependentField(PropertyPathInfo.New<TIdentifier>(e => e.Value))
				});
			}
		}
		protected override TIdentifier GetResultingValue(IDictionary<string, object> fieldValues,
			IDictionary<string, object> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster,
			out IList<IImportError> errors)
		{
			if (fieldValues == null)
				throw new ArgumentNullException("fieldValues");
			errors = new List<IImportError>();

			// If the field count differs from used plus generated fields, no value and no error
			// are returned. Otherwise the first entry is read as the account text and the last as
			// the currency id.
			if (this.UsedEntityFields.Count + this.GeneratedFields.Count != fieldValues.Count)
				return default(TIdentifier);
			var ids = this.GetAllIdentifiers(
				fieldValues.First().Value as string, fieldValues.Last().Value as string, paramValues);

			// Only the first match is kept, in the order the repository returned it; when nothing
			// matches, a not-resolved error is recorded against the lookup path.
			TIdentifier value = ids.Count > 0 ? ids[0] : default(TIdentifier);
			if (value == null)
				errors.Add(this.CreateNotResolvedError(lookupEntityPathInfo));

			return value;
		}

		#endregion

		/// <summary>
		/// Returns the first identifier from GetAllIdentifiers, or default when the list is empty.
		/// </summary>
		public TIdentifier GetIdentifier(string accountIdValue, string currencyId, IDictionary<string, object> paramValues)
		{
			var ids = this.GetAllIdentifiers(accountIdValue, currencyId, paramValues);
			return ids.Count > 0 ? ids[0] : default(TIdentifier);
		}

		public IReadOnlyList<TIdentifier> GetAllIdentifiers(string accountIdValue, string currencyId, IDictionary<string, object> paramValues)
		{
			bool lookForIban, lookForLocal, lookForFreeForm;
			AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy, nationalCDPolicy;
			this.ParseParams(paramValues, out lookForIban, out lookForLocal, out lookForFreeForm,
				out cDPolicy, out nationalCDPolicy);

			return this.GetAllIdentifiers(accountIdValue, currencyId,
				lookForIban, lookForLocal, lookForFreeForm, cDPolicy, nationalCDPolicy);
		}

		public IReadOnlyList<TIdentifier> GetAllIdentifiers(string accountIdValue, string currencyId,
			bool lookForIban = false, bool lookForLocal = false, bool lookForFreeForm = false,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy nationalCDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore)
		{
			// Null or empty input returns an empty list without touching any repository.
			if (string.IsNullOrEmpty(accountIdValue))
				return Array.Empty<TIdentifier>();

			// The default comparers demand equal check digits. Ignore replaces that with type plus
			// ValueNoCS equality, and Absent also requires the stored identifier to have no check
			// digit. Any other policy keeps the strict comparer. Here id1 is a candidate built
			// below and id2 is a stored identifier.
			Func<TIdentifier, TIdentifier, bool> equalsCD = this.EqualsCD_Match;
			Func<TIdentifier, TIdentifier, bool> equalsNCD = this.EqualsNCD_Match;

			if (cDPolicy == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore)
				equalsCD = (id1, id2) =>
					id1.IdentifierType == id2.IdentifierType && id1.ValueNoCS == id2.ValueNoCS && !string.IsNullOrEmpty(id2.ValueNoCS);
			else if (cDPolicy == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Absent)
				equalsCD = (id1, id2) =>
					id1.IdentifierType == id2.IdentifierType && id1.ValueNoCS == id2.ValueNoCS && !string.IsNullOrEmpty(id2.ValueNoCS)
					&& string.IsNullOrEmpty(id2.CSIban);

			if (nationalCDPolicy == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore)
				equalsNCD = (id1, id2) =>
					id1.IdentifierType == id2.IdentifierType && id1.ValueNoCS == id2.ValueNoCS && !string.IsNullOrEmpty(id2.ValueNoCS);
			else if (nationalCDPolicy == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Absent)
				equalsNCD = (id1, id2) =>
					id1.IdentifierType == id2.IdentifierType && id1.ValueNoCS == id2.ValueNoCS && !string.IsNullOrEmpty(id2.ValueNoCS)
					&& string.IsNullOrEmpty(id2.CSNational);

			// All formats are loaded and tried by ascending Priority, so candidates from
			// higher-priority formats come first in the list.
			var formats = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.OrderBy(f => f.Priority)
				.Select(f => new AccountFormatModel(f)).ToList();

			var identifiers = new List<TIdentifier>();
			// allowCD is passed as false to both IBAN and BBAN validation, and the error flag each
			// call reports is not used.
			bool allowCD = false;
			foreach (var format in formats)
			{
				bool fErrorFound;
				// One input can yield several candidates. For example, text valid as an IBAN under
				// one format and as a local number under another gives two, each split by that
				// format's own field mask through SetValue.
				if (lookForIban)
					if (IBANValidator.IsValidIBAN(accountIdValue, format.IBANCharsMask, format.IBANFieldsMask,
						format.Country?.Id, allowCD, out fErrorFound, null, null, null))
					{
						var identifier = new TIdentifier() { IdentifierType = AccountIDType.Iban };
						identifier.SetValue(accountIdValue, format.IBANFieldsMask);
						identifiers.Add(identifier);
					}
				if (lookForLocal)
					if (IBANValidator.IsValidBBAN(accountIdValue, format.BBANCharsMask, format.BBANFieldsMask,
						format.Country?.Id, allowCD, out fErrorFound, null, null, null))
					{
						var identifier = new TIdentifier() { IdentifierType = AccountIDType.Local };
						identifier.SetValue(accountIdValue, format.BBANFieldsMask);
						identifiers.Add(identifier);
					}
				if (lookForFreeForm && format.FreeFormSupported)
					if (IBANValidator.IsValidFree(accountIdValue, format.FreeCharsMask, format.FreeFieldsMask,
						format.Country?.Id, null, null, null))
					{
						var identifier = new TIdentifier() { IdentifierType = AccountIDType.FreeForm };
						identifier.SetValue(accountIdValue, format.FreeFieldsMask);
						identifiers.Add(identifier);
					}
			}

			// Distinct keeps each check-digit-free value once in the query list. Stored rows match
			// on either their full Value or their ValueNoCS, and Owner.Id > 0 keeps only
			// identifiers attached to a saved account.
			var identifiersValues = identifiers.Select(i => i.ValueNoCS).Distinct().ToList();

			var found = IocContainer.Get<IRepository<TIdentifier, long>>().Queryable
				.Where(x => x.Owner.Id > 0
					&& (identifiersValues.Contains(x.Value) || identifiersValues.Contains(x.ValueNoCS)))
				.ToList();

			// Currency filtering runs in memory after the query, and an empty currencyId turns it
			// off.
			if (!string.IsNullOrEmpty(currencyId))
				found = found.Where(x => x.Owner.Currency.Id == currencyId).ToList();

			// A stored identifier is kept if at least one candidate satisfies both the check-digit
			// comparer and the national check-digit comparer.
			return found.Where(i => identifiers.Any(ii => equalsCD(ii, i) && equalsNCD(ii, i))).ToList();
		}

		/// <summary>
		/// Boxed false used as the ?? fallback in ParseParams, because the dictionary holds objects
		/// and the cast unboxes it.
		/// </summary>
		private static readonly object _boolFalse = false;


		public IReadOnlyList<TAccount> GetAllAccounts(string accountIdValue, string currencyId, IDictionary<string, object> paramValues)
		{
			bool lookForIban, lookForLocal, lookForFreeForm;
			AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy, nationalCDPolicy;
			this.ParseParams(paramValues, out lookForIban, out lookForLocal, out lookForFreeForm,
				out cDPolicy, out nationalCDPolicy);

			return this.GetAllAccounts(accountIdValue, currencyId, lookForIban, lookForLocal, lookForFreeForm,
				cDPolicy, nationalCDPolicy);
		}

		public IReadOnlyList<TAccount> GetAllAccounts(string accountIdValue, string currencyId,
			bool lookForIban = false, bool lookForLocal = false, bool lookForFreeForm = false,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy nationalCDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore)
		{
			// Owners are deduplicated with Distinct, which relies on the account type's equality.
			var accounts = this.GetAllIdentifiers(accountIdValue, currencyId, lookForIban, lookForLocal, lookForFreeForm,
					cDPolicy, nationalCDPolicy)
				.Select(i => i.Owner).Distinct().ToList();
			// A fallback runs only when no identifier matched. It returns accounts owning a Local
			// or Iban identifier, as the flags permit, whose raw Value equals the input exactly.
			// Free-form identifiers are never checked here, and a currency mismatch in the first
			// pass also leads here.
			if (accounts.Count > 0)
				return accounts;

			accounts = IocContainer.Get<IRepository<TAccount, long>>().Queryable
				.Where(x => x.Identifiers.Any(i =>
					(lookForLocal && i.IdentifierType == AccountIDType.Local || lookForIban && i.IdentifierType == AccountIDType.Iban)
					&& i.Value == accountIdValue))
				.ToList();

			if (!string.IsNullOrEmpty(currencyId))
				accounts = accounts.Where(x => x.Currency.Id == currencyId).ToList();

			return accounts;
		}
		#endregion

		/// <summary>
		/// Strict comparer: besides type and non-empty ValueNoCS, the IBAN check digits must be
		/// equal, and two nulls count as equal.
		/// </summary>
		public Func<TIdentifier, TIdentifier, bool> EqualsCD_Match { get; } = (id1, id2) =>
			id1.IdentifierType == id2.IdentifierType && id1.ValueNoCS == id2.ValueNoCS && !string.IsNullOrEmpty(id2.ValueNoCS)
			&& id1.CSIban == id2.CSIban;
		/// <summary>
		/// Works like EqualsCD_Match but compares the national check digits instead.
		/// </summary>
		public Func<TIdentifier, TIdentifier, bool> EqualsNCD_Match { get; } = (id1, id2) =>
			id1.IdentifierType == id2.IdentifierType && id1.ValueNoCS == id2.ValueNoCS && !string.IsNullOrEmpty(id2.ValueNoCS)
			&& id1.CSNational == id2.CSNational;
	}

	[DisplayResource(typeof(SR))]
	[DisplayEntityName("BankAccountIdentifierBB", typeof(SR))]
	[ClassId("CA1B7FA7-98DD-4B73-8A0D-2E6506630405")]
	[LookupEntity(false)]
	public class BankAccountIdentifierBB : BankAccountIdentifierBase<BankAccountIdentifierBB, BankBranchAccount>
	{
	}

	/// <summary>
	/// Maps branch account identifiers onto this table through the shared base mapping.
	/// </summary>
	public class BankAccountIdentifierBBNhibMap : BankAccountIdentifierBaseNhibMap<BankAccountIdentifierBB, BankBranchAccount>
	{
		public const string TABLE_NAME = "ACC_BNKBR_IDNT";

		public BankAccountIdentifierBBNhibMap() : base(TABLE_NAME)
		{
		}
	}

	/// <summary>
	/// Applies the shared identifier validation rules to branch account identifiers.
	/// </summary>
	public class BankAccountIdentifierBBValidator : BankAccountIdentifierValidatorBase<BankAccountIdentifierBB, BankBranchAccount>
	{
		public BankAccountIdentifierBBValidator() : base()
		{
		}
	}
	
	/// <summary>
	/// Applies the shared tree comparison to branch account identifiers.
	/// </summary>
	public class BankAccountIdentifierBBTreeComparer :
		BankAccountIdentifierTreeComparer<BankAccountIdentifierBB, BankBranchAccount>
	{
		public BankAccountIdentifierBBTreeComparer() : base()
		{
		}
	}
}

/*
 * Declares two lookup contracts used when matching imported data to accounts. One returns account
 * identifiers and the other returns accounts that are both AccountBase and IRealAccount. Both
 * search by an account id value and a currency id. Each offers one overload driven by a parameter
 * dictionary and one with explicit format flags and check-digit policies.
 */
using System.Collections.Generic;

using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public interface IAccountIdentifierImportLookup<TIdentifier>
	{
		IReadOnlyList<TIdentifier> GetAllIdentifiers(string accountIdValue, string currencyId, IDictionary<string, object> paramValues);

		/// <summary>
		/// Every flag defaults to false and both check-digit policies default to Ignore, so a call
		/// that passes only the value and currency id selects none of the three formats.
		/// </summary>
		IReadOnlyList<TIdentifier> GetAllIdentifiers(
			string accountIdValue,
			string currencyId,
			bool lookForIban = false,
			bool lookForLocal = false,
			bool lookForFreeForm = false,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy nationalCDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore);
	}

	public interface IAccountImportLookup<TAccount>
		where TAccount : AccountBase, IRealAccount
	{
		IReadOnlyList<TAccount> GetAllAccounts(string accountIdValue, string currencyId, IDictionary<string, object> paramValues);

		IReadOnlyList<TAccount> GetAllAccounts(
			string accountIdValue,
			string currencyId,
			bool lookForIban = false,
			bool lookForLocal = false,
			bool lookForFreeForm = false,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy cDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore,
			AccountIdLookupConsts.AccountIdFieldLookupPolicy nationalCDPolicy = AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore);
	}
}

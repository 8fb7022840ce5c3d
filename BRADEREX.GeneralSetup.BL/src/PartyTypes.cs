using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Maps each concrete party class and each account class to its PartyType. Each table has
	/// exactly one entry per PartyType, so reverse lookups are unambiguous.
	/// </summary>
	public static class PartyTypes
	{
		private static readonly IReadOnlyDictionary<Type, PartyType> _partyTypes = new Dictionary<Type, PartyType>
		{
			[typeof(Company)] = PartyType.Company,
			[typeof(Bank)] = PartyType.Bank,
			[typeof(BankBranch)] = PartyType.BankBranch,
			[typeof(CounterParty)] = PartyType.CounterParty,
		};

		/// <summary>
		/// Throws ArgumentException for any type not listed, including subclasses of the listed
		/// types, because the match is on the exact Type key. A null type makes TryGetValue throw
		/// ArgumentNullException.
		/// </summary>
		public static PartyType Get(Type typeOfParty)
		{
			if (!_partyTypes.TryGetValue(typeOfParty, out var partyType))
				throw new ArgumentException($"{typeOfParty} was not found in the dictionary of {nameof(PartyTypes)}.");
			return partyType;
		}

		/// <summary>
		///  Gets a 'Party' that matches to a partyType
		/// </summary>
		/// <param name="partyType"></param>
		/// <returns> a Type of Party</returns>
		public static Type Get(PartyType? partyType)
		{
			// This is a linear reverse search. It returns null when partyType is null or has no
			// entry, and does not throw.
			var list = _partyTypes.Where(kvp => kvp.Value == partyType).ToList();
			return list.Count <= 0 ? null : list[0].Key;
		}

		/// <summary>
		/// A new party kind must be added to both tables, or one of the two lookups will fail for
		/// it.
		/// </summary>
		private static readonly IReadOnlyDictionary<Type, PartyType> _partyTypesByAccountTypes = new Dictionary<Type, PartyType>
		{
			[typeof(AccountBaseCompany)] = PartyType.Company,
			[typeof(BankAccount)] = PartyType.Bank,
			[typeof(BankBranchAccount)] = PartyType.BankBranch,
			[typeof(CounterPartyAccount)] = PartyType.CounterParty,
		};

		/// <summary>
		///  <para>Checks the dictionary with _partyTypesByAccountTypes fields and returns the relevant party type</para>
		/// </summary>
		/// <param name="accountType"></param>
		/// <returns> a PartyType</returns>
		public static PartyType GetPartyTypeOfAccount(Type accountType)
		{
			if (!_partyTypesByAccountTypes.TryGetValue(accountType, out var partyType))
				throw new ArgumentException($"{accountType} was not found in the dictionary of {nameof(PartyTypes)}.");
			return partyType;
		}

		/// <summary>
		/// Find an Account Type the relevant PartyType
		/// </summary>
		/// <param name="partyType"></param>
		/// <returns>Type of an "Account relevant to the partyType"</returns>
		public static Type GetAccountTypeFromParty(PartyType? partyType)
		{
			// Returns null for a null or unknown partyType, whereas GetPartyTypeOfAccount throws.
			var list = _partyTypesByAccountTypes.Where(kvp => kvp.Value == partyType).ToList();
			return list.Count <= 0 ? null : list[0].Key;
		}
	}
}

/*
 * Filters an in-memory sequence of Account2Cash by a selector entity. It uses a map from the
 * selector's unproxied type to a match function for accounts, banks, companies, currencies and
 * account pools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
	public static class Accounts2CashExtensions
	{
		/// <summary>
		/// Keys are exact types, so a subclass of a listed type is not found. The bank check
		/// unproxies Master before casting it to GeneralSetup.BL.Account.
		/// </summary>
		private static readonly IReadOnlyDictionary<Type, Func<Account2Cash, ISelectByEntity, bool>> _queries =
			new Dictionary<Type, Func<Account2Cash, ISelectByEntity, bool>>
			{
				[typeof(Account2Cash)] =
					(acc, selectByAcc) => acc.Id == ((Account2Cash)selectByAcc).Id,
				[typeof(GeneralSetup.BL.Bank)] =
					(acc, bank) => ((GeneralSetup.BL.Account)acc.Master.GetUnproxied()).Branch.Bank.Id == ((GeneralSetup.BL.Bank)bank).Id,
				[typeof(GeneralSetup.BL.Company)] =
					(acc, cmp) => acc.Master.AccOwner.Id == ((GeneralSetup.BL.Company)cmp).Id,
				[typeof(GeneralSetup.BL.Currency)] =
					(acc, ccy) => acc.Master.Currency.Id == ((GeneralSetup.BL.Currency)ccy).Id,
				[typeof(BankAccountsPool)] =
					(acc, pool) => ((BankAccountsPool)pool).Accounts.Contains(acc)
			};
		
		public static IEnumerable<Account2Cash> FilterByEntity(this IEnumerable<Account2Cash> accounts, ISelectByEntity entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			var type = entity.GetTypeUnproxied();
			// The null and type checks run when the method is called, not when the result is
			// enumerated. The returned Where stays lazy and looks up the match function for each
			// element.
			if (!_queries.ContainsKey(type))
			{
				throw new ArgumentException($"Current entity {type.FullName} is not supported");
			}

			return accounts.Where(x => _queries[type](x, entity)); 
		}
	}
}

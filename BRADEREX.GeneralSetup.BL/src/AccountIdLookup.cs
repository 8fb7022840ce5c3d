/*
 * Resolves an account during import from two field values: the account's identifier value and its
 * currency id. UsedEntityFields lists these two paths in that order. GetResultingValue builds a
 * bank-account identifier lookup, closed over the identifier type of the TAccount being imported,
 * and asks it for every matching account. The number of matches decides whether an import error is
 * recorded and what is returned. The non-generic subclass fixes TAccount to Account and supplies
 * the lookup's name.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayEntityName("AccountIdLookup", typeof(SR))]
	public class AccountIdLookup : AccountIdLookup<Account>
	{
		public override string Name { get { return "AccountIdLookup"; } }
	}

	public class AccountIdLookup<TAccount> : ImportLookup<TAccount>
		where TAccount : AccountBase, IRealAccount
	{
		/// <summary>
		/// Static in a generic class, so each closed TAccount type has its own array. It is built
		/// on first access and reused afterwards.
		/// </summary>
		private static LookupDependentField[] _fields;

		public override IReadOnlyList<LookupDependentField> UsedEntityFields
		{
			get
			{
				// The currency id is flagged useValueAsParameter, while the identifier value is
				// not.
				if (_fields == null)
					_fields = new[] {new LookupDependentField(new PropertyPathInfo((Expression<Func<TAccount, object>>)(x => x.AccountIdValue)))
					, new LookupDependentField(new PropertyPathInfo((Expression<Func<TAccount, object>>)(x => x.Currency.Id)),
						useValueAsParameter: true)};
				return _fields;
			}
		}

		#region Overrides of ImportLookup
		public override IDictionary<string, LookupParam> GetParameters()
		{
			return AccountIdLookupConsts.Parameters;
		}

		protected override TAccount GetResultingValue(IDictionary<string, object> fieldValues,
			IDictionary<string, object> paramValues, PropertyPathInfo lookupEntityPathInfo, object importedMaster, out IList<IImportError> errors)
		{
			if (fieldValues == null)
				throw new ArgumentNullException("fieldValues");

			errors = new List<IImportError>();
			// Unless there is one value for each used and generated field, nothing is resolved and
			// the error list stays empty. For example, with two used fields and no generated ones,
			// three values return null without an error.
			if (UsedEntityFields.Count + GeneratedFields.Count != fieldValues.Count)
				return null;
			// TAccount must have a property named Identifiers whose type is generic; its first
			// type argument selects which identifier lookup is constructed.
			var type = TypeReflection.GetPropertyOrRaise(typeof(TAccount), "Identifiers").PropertyType.GetGenericArguments()[0];
			var lookup = (IAccountImportLookup<TAccount>)Activator.CreateInstance(typeof(BankAccountIdentifierBaseLookup<,>)
				.MakeGenericType(type, typeof(TAccount)));
			// The first and last dictionary entries are passed as strings, in the order of
			// UsedEntityFields: identifier value, then currency id. A value that is not a string
			// arrives as null.
			var bnkAccounts = lookup.GetAllAccounts(
				fieldValues.First().Value as string, fieldValues.Last().Value as string, paramValues);

			// With several matches, a multiple-resolved error is recorded but the first match is
			// still returned. With none, a not-resolved error is recorded and null is returned.
			if (bnkAccounts.Count > 1)
				errors.Add(CreateMultipleResolvedError(lookupEntityPathInfo));
			else if (bnkAccounts.Count == 0)
			{
				errors.Add(CreateNotResolvedError(lookupEntityPathInfo));
				return null;
			}
			return bnkAccounts[0];
		}

		#endregion
	}
}

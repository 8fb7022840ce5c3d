/*
 * Finds the Account2Cash records that belong to a selector entity, which can be a bank, company,
 * currency, account pool or account. It does this either by querying Account2Cash or by reading
 * the selector's own accounts. Public lookups pass the base Queryable, optionally narrowed by a
 * currency predicate, to private helpers. These helpers use dynamic dispatch to choose a typed
 * overload from the argument's run-time type. Types with no overload bind to a dynamic fallback
 * that throws ArgumentException. The class also checks whether an account is used in an interco
 * chart, and removes balance watermark rows before an account is deleted.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using NHibernate.Linq;

namespace BRADEREX.Cash.BL.Setup
{
	public class Account2CashRepository : RepositorySecured<Account2Cash, long>, IAccount2CashRepository
	{
		/// <summary>
		/// True when any IntercoChartLinkPair has the account with this id at either its From or
		/// its To end. Only pair ids are projected before Any is evaluated.
		/// </summary>
		public bool IsAccountUsedInChart(long id)
		{
			return IocContainer.Get<IRepository<IntercoChartLinkPair, long>>().Queryable
				.Where(x => x.From.Id == id || x.To.Id == id)
				.Select(x => x.Id)
				.NCacheable()
				.Any();
		}

		public IReadOnlyCollection<Account2Cash> GetByEntity(ISelectByEntity entity)
		{
			return GetByEntity(entity, Queryable);
		}

		public IReadOnlyCollection<Account2Cash> GetByEntitiesAndFilteredByCurrency(
			IEnumerable<ISelectByEntity> entities,
			string currencyId,
			bool withIntercoAccounts = false)
		{
			// When withIntercoAccounts is false, an account is kept only if its Master, cast to
			// GeneralSetup.BL.Account, has a Branch. When it is true, the currency match alone
			// decides. The predicate narrows only the queryable that the query-based overloads
			// filter further.
			return withIntercoAccounts
				? GetByEntities(entities, x => x.Master.Currency.Id == currencyId )
				: GetByEntities(entities, x => x.Master.Currency.Id == currencyId && ((GeneralSetup.BL.Account)x.Master).Branch != null);
		}

		public IReadOnlyCollection<Account2Cash> GetByEntities(IEnumerable<ISelectByEntity> entities)
		{
			return GetByEntities(entities, Queryable);
		}

		private IReadOnlyCollection<Account2Cash> GetByEntities<TEntity>(
			IEnumerable<TEntity> entities, System.Linq.Expressions.Expression<Func<Account2Cash, bool>> predicate)
		{
			return GetByEntities(entities, Queryable.Where(predicate));
		}

		private IReadOnlyCollection<Account2Cash> GetByEntities<TEntity>(
			IEnumerable<TEntity> entities, IQueryable<Account2Cash> queryable)
		{
			// Null or empty input returns an empty array before the type check, so an empty
			// collection of an unsupported element type does not throw.
			if (entities.IsNullOrEmpty())
			{
				return Array.Empty<Account2Cash>();
			}

			// The dynamic cast picks the overload from the run-time element type of the
			// collection; any collection type without an overload throws ArgumentException
			// before dispatch.
			if (!HasEntitiesOverload(entities))
			{
				throw new ArgumentException("Current entity is not supported");
			}

			return (IReadOnlyCollection<Account2Cash>)GetByEntities((dynamic)entities, queryable);
		}

		private static bool HasEntitiesOverload(object entities)
		{
			// Matching is on exact element types found through the collection's IEnumerable<T>
			// interfaces. For example, a List<Bank> passes, while an IEnumerable<object> holding
			// banks fails.
			var supported = new[] { typeof(Account2Cash), typeof(Bank), typeof(Company), typeof(Currency), typeof(BankAccountsPool) };
			return entities.GetType().GetInterfaces()
				.Any(x => x.IsGenericType
					&& x.GetGenericTypeDefinition() == typeof(IEnumerable<>)
					&& supported.Contains(x.GetGenericArguments()[0]));
		}

		private IReadOnlyCollection<Account2Cash> GetByEntity<TEntity>(
			TEntity entity, IQueryable<Account2Cash> queryable)
		{
			// Dispatch uses the entity's run-time type. A type without a typed overload binds to
			// the dynamic fallback below, which throws ArgumentException.
			dynamic getterEntityPart = GetBySingleEntity((dynamic)entity, queryable);

			return getterEntityPart;
		}

		#region GetByEntities overloads

		/// <summary>
		/// This overload and the BankAccountsPool one return items taken from the input itself.
		/// They ignore the queryable, so any currency or branch predicate applied to it has no
		/// effect on their results.
		/// </summary>
		private static IEnumerable<Account2Cash> GetByEntities(
			IEnumerable<Account2Cash> accounts, IQueryable<Account2Cash> _)
		{
			return accounts;
		}

		private static IEnumerable<Account2Cash> GetByEntities(
			IEnumerable<Bank> banks, IQueryable<Account2Cash> queryable)
		{
			// The ids are captured by the query expression and evaluated by the LINQ provider as a
			// Contains filter, so banks are matched in the query rather than in memory.
			var bankIds = banks.Select(x => x.Id);
			return queryable
				.Where(x => bankIds.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Bank.Id))
				.ToList();
		}

		private static IEnumerable<Account2Cash> GetByEntities(
			IEnumerable<Company> companies, IQueryable<Account2Cash> queryable)
		{
			var companyIds = companies.Select(x => x.Id);
			return queryable
				.Where(x => companyIds.Contains(x.Master.AccOwner.Id))
				.ToList();
		}

		private static IEnumerable<Account2Cash> GetByEntities(
			IEnumerable<Currency> currencies, IQueryable<Account2Cash> queryable)
		{
			var currenciesIds = currencies.Select(x => x.Id);
			return queryable
				.Where(x => currenciesIds.Contains(x.Master.Currency.Id))
				.ToList();
		}

		private static IEnumerable<Account2Cash> GetByEntities(
			IEnumerable<BankAccountsPool> accPools, IQueryable<Account2Cash> _)
		{
			return accPools.SelectMany(x => x.Accounts).ToList();
		}

		/// <summary>
		/// Chosen only when no typed overload matches the run-time argument type.
		/// </summary>
		private static IEnumerable<Account2Cash> GetByEntities(
			dynamic _, IQueryable<Account2Cash> __)
		{
			throw new ArgumentException("Current entity is not supported");
		}

		#endregion // GetByEntities overloads

		#region GetBySingleEntity overloads

		private static IEnumerable<Account2Cash> GetBySingleEntity(
			Account2Cash account, IQueryable<Account2Cash> _)
		{
			return new List<Account2Cash>{account};
		}

		private static IEnumerable<Account2Cash> GetBySingleEntity(
			Bank bank, IQueryable<Account2Cash> queryable)
		{
			return queryable
				.Where(x => ((GeneralSetup.BL.Account)x.Master).Branch.Bank.Id == bank.Id)
				.ToList();
		}

		private static IEnumerable<Account2Cash> GetBySingleEntity(
			Company company, IQueryable<Account2Cash> queryable)
		{
			return queryable
				.Where(x => x.Master.AccOwner.Id == company.Id)
				.ToList();
		}

		private static IEnumerable<Account2Cash> GetBySingleEntity(
			Currency currency, IQueryable<Account2Cash> queryable)
		{
			return queryable
				.Where(x => x.Master.Currency.Id == currency.Id)
				.ToList();
		}

		private static IEnumerable<Account2Cash> GetBySingleEntity(
			BankAccountsPool accPool, IQueryable<Account2Cash> _)
		{
			return accPool.Accounts;
		}

		private static IEnumerable<Account2Cash> GetBySingleEntity(
			dynamic _, IQueryable<Account2Cash> __)
		{
			throw new ArgumentException("Current entity is not supported");
		}

		#endregion // GetBySingleEntity overloads

		public bool Deactivate(Account2CashDeactivationModel model, Account2Cash entity)
		{
			return true;
		}

		public bool Activate(Account2CashDeactivationModel model, Account2Cash entity)
		{
			return true;
		}

		/// <summary>
		/// NHibernate's LINQ Delete runs bulk deletes for the BalanceWatermarkBnkC and
		/// BalanceWatermarkCF rows that reference this account. These run before base.DoDelete,
		/// inside the same DoInTransaction callback.
		/// </summary>
		protected override void DoDelete(Account2Cash entity)
		{
			Ses.DoInTransaction(_ =>
			{
				Ses.Query<BalanceWatermarkBnkC>()
					.Where(x => x.Acc.Id == entity.Id)
					.Delete();
				Ses.Query<BalanceWatermarkCF>()
					.Where(x => x.Acc.Id == entity.Id)
					.Delete();
				base.DoDelete(entity);
			});
		}
	}
}

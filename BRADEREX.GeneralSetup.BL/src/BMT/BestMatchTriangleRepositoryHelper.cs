// ReSharper disable once CheckNamespace - отключено до рефакторинга логической модели
namespace BRADEREX.GeneralSetup.BL.BMT
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using global::BRADEREX.GeneralSetup.BL.Intercompany;
    using MiroLin.BL;
    using MiroLin.Tools;

    /// <summary>
    /// TAccount is the account type that the shared match expressions work with. Every lookup here
    /// is static and builds its filters on the queryable the caller passes in.
    /// </summary>
    public static class BestMatchTriangleRepositoryHelper<TAccount>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
        /// <summary>
        /// Returns every record that matches the account at any tier, not only the most specific
        /// one.
        /// </summary>
        public static IReadOnlyCollection<TEntity> GetAllByAccountBMTWithCompany<TEntity>(
            IQueryable<TEntity> queryable,
            AccountBaseCompany account,
            params Expression<Func<TEntity, bool>>[] predicates)
            where TEntity : IBMTWithCompany<TAccount>
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            if (predicates == null)
            {
                throw new ArgumentNullException(nameof(predicates));
            }

            var queryableAll = queryable;

            // Each extra predicate is chained with Where, so predicates are ANDed; an empty array
            // adds no filter.
            for (var i = 0; i < predicates.Length; i++)
            {
                queryableAll = queryableAll.Where(predicates[i]);
            }

            // The unproxied runtime type must equal Account exactly, so a type derived from
            // Account or IntercoAccount reaches the ArgumentException at the end.
            if (account.GetTypeUnproxied() == typeof(Account))
            {
                var account1 = (Account)account.GetUnproxied();
                // The seven tier expressions are ORed into one query, so a single round trip
                // returns all matches in no tier order. Example: an account with one record at
                // Branch level and one at Company level gets both back.
                return
                    queryableAll.Where(
                        PredicateBuilder.Or(
                            PredicateBuilder.Or(
                                PredicateBuilder.Or(
                                    PredicateBuilder.Or(
                                        PredicateBuilder.Or(
                                            PredicateBuilder.Or(BMTWithCompanyExpressions<TEntity, TAccount>.Account(account1), BMTWithCompanyExpressions<TEntity, TAccount>.CompanyAndBranch(account1)), 
                                            BMTWithCompanyExpressions<TEntity, TAccount>.Branch(account1)), 
                                        BMTWithCompanyExpressions<TEntity, TAccount>.CompanyAndBank(account1)), 
                                    BMTWithCompanyExpressions<TEntity, TAccount>.Bank(account1)), 
                                BMTWithCompanyExpressions<TEntity, TAccount>.Company(account1)), 
                        BMTWithCompanyExpressions<TEntity, TAccount>.EmptyAll)).NCacheable().ToList();
            }

            // An IntercoAccount is matched only by account, by company, or by the empty-all
            // record.
            if (account.GetTypeUnproxied() == typeof(IntercoAccount))
            {
                var account1 = (IntercoAccount)account.GetUnproxied();
                return
                    queryableAll.Where(
                        PredicateBuilder.Or(
                            PredicateBuilder.Or(
                                BMTWithCompanyExpressions<TEntity, TAccount>.Account(account1), 
                                BMTWithCompanyExpressions<TEntity, TAccount>.Company(account1)), 
                        BMTWithCompanyExpressions<TEntity, TAccount>.EmptyAll)).NCacheable().ToList();
            }

            throw new ArgumentException("Wrong account type", nameof(account));
        }

        /// <summary>
        /// Tries the tiers from most to least specific and returns the first record found, so a
        /// more general tier is queried only when every earlier tier came back empty.
        /// </summary>
        public static TEntity GetByAccountBMTWithCompany<TEntity>(IQueryable<TEntity> queryable, AccountBaseCompany account)
            where TEntity : class, IBMTWithCompany<TAccount>
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            if (account.GetTypeUnproxied() == typeof(Account))
            {
                var account1 = (Account)account.GetUnproxied();

                // Example: if no record names this account but one matches its branch, that branch
                // record is returned, even when a company-level record also exists.
                var bmtRec = queryable
                    .Where(BMTWithCompanyExpressions<TEntity, TAccount>.Account(account1)).NCacheable()
                    .FirstOrDefault();

                if (bmtRec == null)
                {
                    bmtRec = queryable
                        .Where(BMTWithCompanyExpressions<TEntity, TAccount>.CompanyAndBranch(account1))
                        .NCacheable().FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.Branch(account1)).NCacheable()
                        .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable
                        .Where(BMTWithCompanyExpressions<TEntity, TAccount>.CompanyAndBank(account1)).NCacheable()
                        .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.Bank(account1)).NCacheable()
                        .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.Company(account1)).NCacheable()
                        .FirstOrDefault();
                }

                // The empty-all record is the last fallback; when none exists the result is null.
                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.EmptyAll).NCacheable()
                        .FirstOrDefault();
                }

                return bmtRec;
            }

            // IntercoAccount uses a shorter chain of account, then company, then empty-all.
            if (account.GetTypeUnproxied() == typeof(IntercoAccount))
            {
                var account1 = (IntercoAccount)account.GetUnproxied();

                var bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.Account(account1)).NCacheable()
                    .FirstOrDefault();

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.Company(account1)).NCacheable()
                        .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCompanyExpressions<TEntity, TAccount>.EmptyAll).NCacheable()
                        .FirstOrDefault();
                }

                return bmtRec;
            }

            throw new ArgumentException("Wrong account type", nameof(account));
        }

        /// <summary>
        /// Works like the company variant, but the records carry a country in place of a company.
        /// </summary>
        public static TEntity GetByAccountBMTWithCountry<TEntity>(IQueryable<TEntity> queryable, AccountBaseCompany account)
            where TEntity : class, IBMTWithCountry<TAccount>
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            if (account.GetTypeUnproxied() == typeof(Account))
            {
                var account1 = (Account)account.GetUnproxied();

                var bmtRec = queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.Account(account1)).NCacheable()
                    .FirstOrDefault();

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.Branch(account1)).NCacheable()
                        .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    // When the account has no branch or the branch has no country, this tier is
                    // skipped without a query. bmtRec stays null, so the Bank tier still runs.
                    bmtRec = account1.Branch?.Country == null
                        ? default
                        : queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.CountryAndBank(account1))
                            .NCacheable().FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.Bank(account1)).NCacheable()
                        .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = account1.Branch?.Country == null
                        ? default
                        : queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.Country(account1)).NCacheable()
                            .FirstOrDefault();
                }

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.EmptyAll).NCacheable()
                        .FirstOrDefault();
                }

                return bmtRec;
            }

            // For an IntercoAccount only the account record and then the empty-all record are
            // tried.
            if (account.GetTypeUnproxied() == typeof(IntercoAccount))
            {
                var account1 = (IntercoAccount)account.GetUnproxied();

                var bmtRec = queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.Account(account1)).NCacheable()
                    .FirstOrDefault();

                if (bmtRec == null)
                {
                    bmtRec = queryable.Where(BMTWithCountryExpressions<TEntity, TAccount>.EmptyAll).NCacheable()
                        .FirstOrDefault();
                }

                return bmtRec;
            }

            // The message carries the type, code and Id so the account can be identified.
            throw new ArgumentException(
                $"Wrong account type: {account.GetTypeUnproxied()} ; Code: {account.Code} ; Id: {account.Id.ToStringInvariant()}",
                nameof(account));
        }

        public static TReturnedEntity GetByBMTWithCompanyEntity<TEntity, TReturnedEntity>(TEntity entity, IQueryable<TReturnedEntity> queryable)
            where TEntity : class, IBMTWithCompany<TAccount>, IEntity
            where TReturnedEntity : class, IBMTWithCompany<TAccount>, IEntity
        {
            // SingleOrDefault throws InvalidOperationException when more than one record matches
            // exactly, and returns null when none does.
            return GetAllByBMTWithCompanyEntity(entity, queryable).SingleOrDefault();
        }

        public static bool CheckExistingBMTWithCompany<TEntity, TId>(TEntity entity, IQueryable<TEntity> queryable)
            where TEntity : class, IBMTWithCompany<TAccount>, IEntity<TId>
        {
            // Ids are compared so the entity is not counted as its own duplicate. Example: the
            // only record with company C and no bank, branch or account is the entity itself, so
            // the result is false.
            return GetAllByBMTWithCompanyEntity(entity, queryable).Any(t => !t.Id.Equals(entity.Id));
        }

        /// <summary>
        /// Finds records whose account, or whose company, branch and bank combination, is identical
        /// to the entity's. A field that is null on the entity must also be null on the match.
        /// </summary>
        public static IReadOnlyCollection<TReturnedEntity> GetAllByBMTWithCompanyEntity<TEntity, TReturnedEntity>(
            TEntity entity,
            IQueryable<TReturnedEntity> queryable)
            where TEntity : class, IBMTWithCompany<TAccount>, IEntity
            where TReturnedEntity : class, IBMTWithCompany<TAccount>, IEntity
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // A record with an account is matched on the account Id alone; its company, branch and
            // bank are not compared.
            if (entity.Account != null)
            {
                return queryable.Where(e => e.Account != null && e.Account.Id == entity.Account.Id).NCacheable().ToArray();
            }

            // The company, branch and bank filters are ANDed in turn. Example: an entity with
            // company C, branch B and no bank matches only records with company C, branch B and a
            // null bank.
            if (entity.Company != null)
            {
                queryable = queryable.Where(e => e.Company != null && e.Company.Id == entity.Company.Id);
            }
            else
            {
                queryable = queryable.Where(e => e.Company == null);
            }

            if (entity.BankBranch != null)
            {
                queryable = queryable.Where(e => e.BankBranch != null && e.BankBranch.Id == entity.BankBranch.Id);
            }
            else
            {
                queryable = queryable.Where(e => e.BankBranch == null);
            }

            if (entity.Bank != null)
            {
                queryable = queryable.Where(e => e.Bank != null && e.Bank.Id == entity.Bank.Id);
            }
            else
            {
                queryable = queryable.Where(e => e.Bank == null);
            }

            // Records that carry an account are left out, so an account-level record never matches
            // a company, branch or bank combination.
            return queryable.Where(e => e.Account == null).NCacheable().ToArray();
        }
    }
}

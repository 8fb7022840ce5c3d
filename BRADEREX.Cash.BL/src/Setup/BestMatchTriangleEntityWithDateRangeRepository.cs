/*
 * Adds date-range filtering to a best-match-triangle repository keyed by Account2Cash. Public
 * lookups first restrict Queryable to rows intersecting a date or range. GetByEntity then
 * dispatches on the entity's runtime type to an Account2Cash, Bank or Company overload; any other
 * type throws ArgumentException. CheckExisting limits the duplicate check to rows whose range
 * intersects the checked entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Setup
{
    public class BestMatchTriangleEntityWithDateRangeRepository<T, TId> : BestMatchTriangleRepository<T, TId, Account2Cash>, IBestMatchTriangleEntityWithDateRangeRepository<T, TId>
        where T : class, IEntity<TId>, IBMTWithCompany<Account2Cash>, IDateRangeEntity, new()
        where TId : IEquatable<TId>
    {
        public T GetByEntityOnDate(ISelectByEntity entity, DateTime date)
        {
            var queryable = Queryable.Where(DateRange.GetIntersectPredicate<T>(date));
            // GetByRule reduces the matches valid on date to one entity.
            return GetByEntity(entity, queryable).GetByRule<T, Account2Cash>();
        }

        public IReadOnlyCollection<T> GetByEntityAndIntersectedWithDateRange(ISelectByEntity entity, DateRange dateRange)
        {
            var queryable = Queryable.Where(DateRange.GetIntersectPredicate<T>(dateRange));
            return GetByEntity(entity, queryable);
        }

        protected override bool CheckExisting(T entity, IQueryable<T> query)
        {
            query = query.Where(DateRange.GetIntersectPredicate<T>(entity));
            return base.CheckExisting(entity, query);
        }

        private IReadOnlyCollection<T> GetByEntity<TEntity>(TEntity entity, IQueryable<T> queryable)
        {
            // Dynamic binding picks the overload by runtime type; with the unconstrained TEntity
            // every call would bind to the object overload.
            dynamic dynamicEntity = entity;
            return GetBySingleEntity(dynamicEntity, queryable);
        }

        private IReadOnlyCollection<T> GetBySingleEntity(Account2Cash account, IQueryable<T> queryable)
            => BestMatchTriangleRepositoryHelper<Account2Cash>.GetAllByAccountBMTWithCompany<T>(queryable, account.Master);

        /// <summary>
        /// Only bank-level rows, with no account or branch set.
        /// </summary>
        private IReadOnlyCollection<T> GetBySingleEntity(Bank bank, IQueryable<T> queryable)
            => queryable.Where(e => e.Bank.Id == bank.Id && e.Account == null && e.BankBranch == null).ToList();

        /// <summary>
        /// Only company-level rows, with no bank, branch or account set.
        /// </summary>
        private IReadOnlyCollection<T> GetBySingleEntity(Company company, IQueryable<T> queryable)
            => queryable.Where(e => e.Company.Id == company.Id && e.Account == null && e.BankBranch == null && e.Bank == null).ToList();

        private IReadOnlyCollection<T> GetBySingleEntity(object entity, IQueryable<T> queryable)
        {
            throw new ArgumentException("Current entity is not supported");
        }
    }
}

/*
 * Base repository that holds a cache of discrepancy limits shared by its subclasses, keyed by
 * account, applicability value and percentage filter. The limit lookups and checks are abstract
 * and left to derived classes, which reach the cache as a protected field. After a limit is saved,
 * and before one is deleted, the whole cache is cleared.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Base of the discrepancy-limit repositories: the found limits (also none) are kept per account, usage and
    /// percentage filter until a limit is saved or deleted.
    /// </summary>
    public abstract class BaseDiscrepancyLimitRepository<TDiscrepancyLimit, TAccount, TDicrepancyApplicabilityEnum> : RepositorySecured<TDiscrepancyLimit, short>,
        IBaseDiscrepancyLimitRepository<TDiscrepancyLimit, TAccount, TDicrepancyApplicabilityEnum>
        where TDiscrepancyLimit : class, IEntity<short>, IDiscrepancyLimitBase, new()
        where TAccount : IEntityExtender, IEntity<long>
        where TDicrepancyApplicabilityEnum : struct
    {
        /// <summary>
        /// The nullable bool in the key lets a lookup with no percentage filter be cached apart
        /// from the true and false ones.
        /// </summary>
        protected readonly Dictionary<(TAccount, TDicrepancyApplicabilityEnum, bool?), TDiscrepancyLimit> _cache =
            new Dictionary<(TAccount, TDicrepancyApplicabilityEnum, bool?), TDiscrepancyLimit>();

        public abstract decimal GetDiscrepancyLimitByAccount(TAccount acc, TDicrepancyApplicabilityEnum toUseIn, out bool isPercentage, DateTime recDate);
        public abstract TDiscrepancyLimit GetDiscrepancyLimitByAccount(TAccount acc, TDicrepancyApplicabilityEnum toUseIn, bool? isPercentage = null);
        public abstract IReadOnlyCollection<decimal> GetByAccountForManual(TAccount acc, bool isPercentage);
        public abstract bool IsSumDiscrepancyInLimit(TAccount acc, decimal sum1, decimal sum2);
        public abstract bool CheckExisting(TDiscrepancyLimit limit);

        protected override void AfterSaveEntityToDb(TDiscrepancyLimit entity, bool isNew, bool isPrevStateDeclineCreation)
        {
            base.AfterSaveEntityToDb(entity, isNew, isPrevStateDeclineCreation);
            // Clearing runs after the base save, so the next lookup for any account reads the
            // limits again.
            _cache.Clear();
        }

        protected override void BeforeDeleteEntityFromDb(TDiscrepancyLimit entity)
        {
            base.BeforeDeleteEntityFromDb(entity);
            // Cleared before the base delete runs, so no lookup keeps the removed limit.
            _cache.Clear();
        }
    }
}

using System;
using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Discrepancy limits of a module: the module says which limit applies to an account and use.</summary>
    public abstract class BaseDiscrepancyLimitRepository<TDiscrepancyLimit, TAccount, TDicrepancyApplicabilityEnum> : RepositoryExtended<TDiscrepancyLimit, short>,
        IBaseDiscrepancyLimitRepository<TDiscrepancyLimit, TAccount, TDicrepancyApplicabilityEnum>
        where TDiscrepancyLimit : class, IEntity<short>, IDiscrepancyLimitBase, new()
        where TAccount : IEntityExtender, IEntity<long>
        where TDicrepancyApplicabilityEnum : struct
    {
        public abstract decimal GetDiscrepancyLimitByAccount(TAccount acc, TDicrepancyApplicabilityEnum toUseIn, out bool isPercentage, DateTime recDate);
        public abstract TDiscrepancyLimit GetDiscrepancyLimitByAccount(TAccount acc, TDicrepancyApplicabilityEnum toUseIn, bool? isPercentage = null);
        public abstract IReadOnlyCollection<decimal> GetByAccountForManual(TAccount acc, bool isPercentage);
        public abstract bool IsSumDiscrepancyInLimit(TAccount acc, decimal sum1, decimal sum2);
        public abstract bool CheckExisting(TDiscrepancyLimit limit);
    }
}

using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Limits are keyed by short ids. The applicability enum is constrained only to struct, so any
    /// value type passes.
    /// </summary>
    public interface IBaseDiscrepancyLimitRepository<TDiscrepancyLimit, TAccount, TDicrepancyApplicabilityEnum> : IRepositoryExtended<TDiscrepancyLimit, short>
        where TDiscrepancyLimit : class, IEntity<short>, IDiscrepancyLimitBase
        where TAccount : IEntityExtender, IEntity<long>
        where TDicrepancyApplicabilityEnum : struct 
    {
        /// <summary>
        ///  Получения значения лимита расхождения
        /// </summary>
        /// <param name="acc">Счет</param>
        /// <param name="isPercentage">Проценты или нет</param> 
        /// <returns></returns>
        decimal GetDiscrepancyLimitByAccount(TAccount acc, TDicrepancyApplicabilityEnum toUseIn, out bool isPercentage, DateTime recDate);
        /// <summary>
        /// When isPercentage is null, the percentage flag is left open when selecting the limit.
        /// </summary>
        TDiscrepancyLimit GetDiscrepancyLimitByAccount(TAccount acc, TDicrepancyApplicabilityEnum toUseIn, bool? isPercentage = null);
        /// <summary>
        /// Получение моментального ИД списка лимитов расхождения, используемых при ручной сверке (необходим для ленивой загрузки)
        /// </summary>
        /// <param name="acc">Счет</param>
        /// <param name="isPercentage">Проценты или нет</param>
        /// <returns>Список лимитов расхождения в сумме или процентах</returns>
        IReadOnlyCollection<decimal> GetByAccountForManual(TAccount acc, bool isPercentage);

        /// <summary>
        /// Takes both sums rather than their difference, so the limit rule, absolute or percentage,
        /// is applied inside.
        /// </summary>
        bool IsSumDiscrepancyInLimit(TAccount acc, decimal sum1, decimal sum2);

        /// <summary>
        /// Checks whether an equivalent limit is already stored, typically before saving a new one.
        /// </summary>
        bool CheckExisting(TDiscrepancyLimit limit);
    }
}

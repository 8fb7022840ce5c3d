using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.BankAccountAnalysis;

namespace BRADEREX.Cash.BL.Setup;
/// <summary>
/// Репозиторий для сущностей, унаследованных от сущностей с датами, и попадающих под BestMatch
/// </summary>
public interface IBestMatchTriangleEntityWithDateRangeRepository<T, TId> : IBestMatchTriangleRepository<T, TId, Account2Cash>
    where T : class, IBMTWithCompany<Account2Cash>, IDateRangeEntity, IEntity<TId>
    where TId : IEquatable<TId>
{
    /// <summary>
    /// Возвращает лучшие совпадения с учетом временных критериев
    /// </summary>
    /// <param name="dateRange">границы поиска</param>
    IReadOnlyCollection<T> GetByEntityAndIntersectedWithDateRange(ISelectByEntity entity, DateRange dateRange);

    /// <summary>
    /// Возвращает лучшие совпадения с учетом временных критериев
    /// </summary>
    /// <param name="date">дата событя</param>
    T GetByEntityOnDate(ISelectByEntity entity, DateTime date);
}

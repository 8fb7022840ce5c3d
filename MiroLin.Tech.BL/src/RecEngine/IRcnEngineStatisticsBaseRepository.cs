using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    ///     Базовый (для движков одной цифры) интерфейс репозитория статистики результатов сверки
    /// </summary>
    /// <typeparam name="TRes"></typeparam>
    public interface IRcnEngineStatisticsBaseRepository<TRes>
    {
        /// <summary>
        /// Takes run ids and returns statistic ids, which fit DeleteStats when removing the
        /// statistics of those runs.
        /// </summary>
        IEnumerable<long> GetStatsByRunsIds(IEnumerable<long> runsIds);

        /// <summary>
        /// Expects statistic ids, not run ids.
        /// </summary>
        void DeleteStats(IEnumerable<long> ids);
    }

    /// <summary>
    ///     Базовый (для движков одной цифры) репозиторий статистики результатов сверки
    /// </summary>
    /// <typeparam name="TRes"></typeparam>
    /// <typeparam name="TEnt1"></typeparam>
    /// <typeparam name="TId1"></typeparam>
    /// <typeparam name="TEnt1Link"></typeparam>
    /// <typeparam name="TEnt2"></typeparam>
    /// <typeparam name="TId2"></typeparam>
    /// <typeparam name="TEnt2Link"></typeparam>
    /// <typeparam name="TRcnEngineStat"></typeparam>
    /// <typeparam name="TProcess"></typeparam>
    /// <typeparam name="TRule"></typeparam>
    public interface IRcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRcnEngineStat, TProcess, TRule> 
        : IRcnEngineStatisticsBaseRepository<TRes>
        , IRepository<TRcnEngineStat, long>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1>
        where TId1 : IEquatable<TId1>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2 : EntityVersioned<TId2>
        where TId2 : IEquatable<TId2>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRcnEngineStat : RcnEngineStatisticsBase<TProcess, TRule>
        where TProcess : EntityVersioned<long>
        where TRule : EntityVersioned<long> 
    {
        /// <summary>
        /// Records a manual result. acceptPreReconciled tells whether pre-reconciled entries are
        /// counted as accepted.
        /// </summary>
        void SaveManualResultsToStatistic(TRes result, bool acceptPreReconciled);
        /// <summary>
        /// Records an unreconcile, so the statistics reflect the reversal.
        /// </summary>
        void SaveUnrecResultsToStatistic(TRes result);
    }
}

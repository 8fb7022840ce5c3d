/*
 * Reconciliation engine contract that is contravariant in its process-parameter type, so an engine
 * accepting a base parameter type also serves derived ones, and that exposes the type of result it
 * produces.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Интерфейс движка сверки
    /// </summary>
    /// <typeparam name="TProcessPrms">Тип параметров процесса</typeparam>
    public interface IRcnEngine<in TProcessPrms>
    {
        string Execute(TProcessPrms processParams, HeavyJob job, IDictionary<String, String> overridePrms, IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> descriptionDict);

        Type ResultType { get; }
    }
}

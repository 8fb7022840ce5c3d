using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Accounts restricts which records are selected. ReconciliationDateFormula is evaluated to
    /// give the reconciliation date. Processes lists the processes to run, each with its rules.
    /// </summary>
    public interface IRcnProcessParamsBase<TAccount, TProcess2Params>
        where TAccount : Entity<long>
        where TProcess2Params : class
    {
        /// <summary>
        /// Наименование параметрв процесса
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// Список счетов для ограничения выборки
        /// </summary>
        ISet<TAccount> Accounts { get; set; }

        /// <summary>
        /// Returns a list of the accounts, so the order is fixed and indexed access is possible.
        /// </summary>
        IList<TAccount> GetAccts();

        /// <summary>
        /// Формула получения даты сверки
        /// </summary>
        String ReconciliationDateFormula { get; set; }

        /// <summary>
        /// Список процессов правил
        /// </summary>
        ISet<TProcess2Params> Processes { get; set; }
    }
}

using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Statements must implement IRcnStatement so that totals and sums can be read.
    /// </summary>
    public interface IStatementRepository<TStatement, TId> : IRepositoryExtended<TStatement, TId>
        where TStatement : class, IEntity<TId>, IRcnStatement
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Recomputes stored totals from the entity's current results; call it after results
        /// change.
        /// </summary>
        void UpdateResultsTotals(TStatement entity);

        /// <summary>
        /// Получение суммы по дебетам и кредитам, для каждого счет, для всех не сверенных записей на определнную дату
        /// </summary>
        /// <param name="accIds"></param>
        /// <param name="dateTo"></param>
        /// <returns>словарь, где ключи - ID счетов, а значения - пары из сумм дебетов и кредитов</returns>
        IDictionary<Int64, DebitCreditAmountPair> GetNonRecStatementsSumByAcc(IReadOnlyCollection<Int64> accIds, DateTime dateTo);
    }
}

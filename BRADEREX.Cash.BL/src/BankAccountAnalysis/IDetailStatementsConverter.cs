/*
 * Converts statements into lists of detailed statements, either for one entity or for a sequence
 * of entities.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IDetailStatementsConverter
    {
        IList<DetailedStatement> ConvertToDetailedStatements(Statements statements, ISelectByEntity entity);

        IList<DetailedStatement> ConvertToDetailedStatements(Statements statements, IEnumerable<ISelectByEntity> entities);
    }
}

using BRADEREX.Cash.BL.Reporting;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Репозиторий структуры отчета анализа банковских счетов
/// </summary>
public interface IBankAccountAnalysisStructureRepository
{
    /// <summary>
    /// viewId is nullable, so a call can omit a view.
    /// </summary>
    BankAccountAnalysisStructure GetStructure(long? viewId);
}

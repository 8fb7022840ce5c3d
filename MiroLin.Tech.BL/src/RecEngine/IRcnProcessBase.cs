using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// HandleEntryByOneRule and IsFirstMatchReconciled both stop further rules for an entry.
    /// ProposalInsteadReconciliation turns results into propositions instead of reconciliations.
    /// ActualParamValues keeps the parameters used by the last run, so that run can be reproduced
    /// after the process is edited.
    /// </summary>
    public interface IRcnProcessBase<TProc2Rule> where TProc2Rule : class
    {
        /// <summary>
        /// Код процесса
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Наименование процесса
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// Если True, операции сверки по правилам будут применяться по очереди (правило 1, затем правило 2 и т.д.)\nСверка только одной записи по одному правилу
        /// </summary>
        bool HandleEntryByOneRule { get; set; }
        /// <summary>
        /// Признак того, что пустые строки считаются равными
        /// </summary>
        bool IsEmptyStringsEqual { get; set; }
        /// <summary>
        /// Если True, результаты будут предложенными вместо сверенных
        /// </summary>
        bool ProposalInsteadReconciliation { get; set; }
        /// <summary>
        /// Если True, результаты сверки прервутся для записи после срабатывания первого правила 
        /// </summary>
        bool IsFirstMatchReconciled { get; set; }
        /// <summary>
        /// Если True, предсверенные выплаты будут рассматриваться контекстом предсверки и в основной сверке тоже
        /// </summary>
        bool AnalyzePrereconciled { get; set; }
        /// <summary>
        /// Список правил для реализации процесса сверки
        /// </summary>
        ISet<TProc2Rule> Rules { get; set; }

        /// <summary>
        /// Фактические значения параметров процесса, выставленные последней сверкой, для исключения дальнейшего изменения процесса
        /// </summary>
        IDictionary<string, string> ActualParamValues { get; set; }
    }
}

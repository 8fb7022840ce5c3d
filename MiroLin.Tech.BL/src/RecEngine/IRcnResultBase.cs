using MiroLin.BL;
using System.Collections;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Untyped view of a result, so code can read entities and account without the link type
    /// arguments.
    /// </summary>
    public interface IRcnResultBase
    {
        /// <summary>
        /// Признак того, что результат сверки был получен вручную
        /// </summary>
        bool IsManual { get; set; }

        /// <summary>
        /// Тип результата сверки
        /// </summary>
        RcnType ResTp { get; set; }

        /// <summary>
        /// Ссылка на запуск операции сверки
        /// </summary>
        OperationRegistry Run { get; set; }

        /// <summary>
        /// True for the proposition types of RcnType.
        /// </summary>
        bool IsProposition();

        IEnumerable Entities1 { get; }
        IEnumerable Entities2 { get; }

        /// <summary>
        /// Returns the extender of the account the result belongs to.
        /// </summary>
        IEntityExtender GetAcc();
    }

    /// <summary>
    /// Typed sets of the two sides; these hide the untyped Entities1 and Entities2.
    /// </summary>
    public interface IRcnResultBase<TEnt1Link, TEnt2Link> : IRcnResultBase
    {
        ISet<TEnt1Link> Entities1 { get; set; }

        ISet<TEnt2Link> Entities2 { get; set; }
    }
}

namespace RALRENEX.BL.Setup
{
    using RALRENEX.BL.Setup.FinLine.Fees;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Бизнес-логика базовой финансовой линии
    /// </summary>
    public interface IFinLineBaseBL<TFinLine>
        where TFinLine : BaseFinancialLine
    {
        /// <summary>
        /// Возвращает признак, является ли финансовая линия финансированием
        /// </summary>
        /// <returns></returns>
        bool IsFinancing();

        /// <summary>
        /// Возвращает список комиссионных платежей для данной финансовой линии
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        IReadOnlyList<(DateTime PayDate, decimal Amount, FinLineFee Fee)> GetFeesPayments(TFinLine entity);
    }
}

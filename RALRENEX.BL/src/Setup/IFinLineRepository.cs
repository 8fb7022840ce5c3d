namespace RALRENEX.BL.Setup
{
    using MiroLin.Tech.BL;

    /// <summary>
    /// Репозиторий финансовых линий
    /// </summary>
    /// <typeparam name="TFinLine"></typeparam>
    public interface IFinLineRepository<TFinLine> : IRepositoryExtended<TFinLine, long>
        where TFinLine : BaseFinancialLine
    {
        /// <summary>
        /// Пересчитать график в зависимости от способа расчета
        /// </summary>
        /// <param name="entity"></param>
        void RecalculateSchedule(TFinLine entity, bool recalcAll);
    }
}

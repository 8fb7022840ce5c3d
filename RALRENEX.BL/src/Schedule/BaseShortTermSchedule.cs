/*
 * Abstract base for short-term schedule rows, marked NotEntity; it adds no members to the payment
 * schedule base and only tags rows with the short-term and transaction schedule-data interfaces.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup;

namespace RALRENEX.BL.Schedule
{
    [NotEntity]
    public abstract class BaseShortTermSchedule<TSchedule, TEntity> : PaymentScheduleBase<TSchedule, TEntity>,
        IShortTermScheduleData, ITransactionScheduleData
        where TSchedule : PaymentScheduleBase<TSchedule, TEntity>
        where TEntity : CashFlowsGenerator, ITrnWithGlobalSchedule<TSchedule>
    {
        #region Constructors

        protected BaseShortTermSchedule()
        {
        }

        #endregion Constructors
    }
}

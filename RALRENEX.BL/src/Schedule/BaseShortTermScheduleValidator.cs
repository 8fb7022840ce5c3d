/*
 * Abstract validator base for short-term schedules; it adds no rules, so concrete validators
 * inherit only the payment schedule base validation.
 */
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule
{
    public abstract class BaseShortTermScheduleValidator<TSchedule, TEntity> : PaymentScheduleBaseValidator<TSchedule, TEntity>
        where TSchedule : BaseShortTermSchedule<TSchedule, TEntity>
        where TEntity : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, ITrnWithGlobalSchedule<TSchedule>
    {
        protected BaseShortTermScheduleValidator()
        {
        }
    }
}

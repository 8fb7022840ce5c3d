/*
 * Abstract mapping base for short-term schedules; it passes the concrete map's name string on to
 * the payment schedule base mapping and adds no mappings of its own.
 */
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule
{
    public abstract class BaseShortTermScheduleNhibMap<TSchedule, TTrn> : PaymentScheduleBaseNhibMap<TSchedule, TTrn>
        where TSchedule : BaseShortTermSchedule<TSchedule, TTrn>
        where TTrn : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator, ITrnWithGlobalSchedule<TSchedule>
    {
        protected BaseShortTermScheduleNhibMap(string tablePrefix) : base(tablePrefix)
        {
        }
    }
}

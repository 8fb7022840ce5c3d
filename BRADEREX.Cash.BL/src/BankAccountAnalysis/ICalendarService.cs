/*
 * Returns the sliding-date calendar that applies to an entity.
 */
using MiroLin.BL;
using MiroLin.BL.SlidingDate;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface ICalendarService
    {
        BaseCalendar GetCalendar(ISelectByEntity entity);
    }
}

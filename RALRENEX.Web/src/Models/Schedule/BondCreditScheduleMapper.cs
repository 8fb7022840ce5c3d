/*
 * Binds the generic short-term schedule mapping base to bond credit schedules and bond credits,
 * adding no mapping rules of its own.
 */
using AutoMapper;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;

namespace RALRENEX.Web.Models.Schedule
{
    public class BondCreditScheduleMapper : ShortTermScheduleMapper<BondCreditSchedule, BondCredit>
    {
        public BondCreditScheduleMapper()
            : base()
        {
        }
    }
}

/*
 * Picks the calendar used for rolling dates from an entity. A bank is looked up by its own id with
 * no branch, and an account link is looked up by the branch of its unwrapped master account.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class CalendarService : ICalendarService
    {
        private readonly IBranchCalendarRepository _branchCalendarRepo;

        public CalendarService(
            IBranchCalendarRepository branchCalendarRepo)
        {
            _branchCalendarRepo = branchCalendarRepo;
        }

        public BaseCalendar GetCalendar(ISelectByEntity entity)
        {
            if (entity is Bank bank)
                return _branchCalendarRepo.GetMappedCalendarForRollingDate(null, bank.Id);

            if (entity is Account2Cash acc2Cash && acc2Cash.Master.GetUnproxied() is Account account)
                return _branchCalendarRepo.GetMappedCalendarForRollingDate(account.Branch.Id, null);

            // Every other entity type gets null, and so does an account link whose master is not
            // an Account.
            return null;
        }
    }
}

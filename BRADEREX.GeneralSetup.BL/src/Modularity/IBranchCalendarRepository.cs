using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL.Modularity
{
	/// <summary>
	/// Defines a repository for <see cref="BranchCalendar"/> entities
	/// </summary>
	public interface IBranchCalendarRepository : IRepositoryExtended<BranchCalendar, long>
	{
		/// <summary>
		/// Either id may be null; this resolves the calendar used to roll dates for the branch or
		/// bank.
		/// </summary>
		BaseCalendar GetMappedCalendarForRollingDate(int? bnkBranckId, int? bnkId);
		BaseCalendar GetMappedCalendarForRollingDate(BankBranch bankBranch, Bank bank);
	}
}

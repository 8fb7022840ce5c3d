/*
 * Gives a transaction its schedule items and a flag marking whether the schedule should be
 * recalculated.
 */
using RALRENEX.BL.Schedule;
using System.Collections.Generic;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithSchedule<TSchedule>
		where TSchedule : PaymentScheduleBase
	{
		ISet<TSchedule> Schedule { get; set; }

		bool RecalculateSchedule { get; set; }
	}
}

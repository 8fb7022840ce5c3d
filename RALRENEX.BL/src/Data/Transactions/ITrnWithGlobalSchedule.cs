/*
 * Gives a transaction a global schedule: a set of PaymentScheduleBase items.
 */
using RALRENEX.BL.Schedule;
using System.Collections.Generic;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithGlobalSchedule<TSchedule>
		where TSchedule : PaymentScheduleBase
	{
		ISet<TSchedule> GlobalSchedule { get; set; }
	}
}

using MiroLin.BL.SlidingDate;
using MiroLin.BL;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// Returns two values: the first redemption and the annuity.
	/// </summary>
	public interface ITrnWithAnnuityBL<TTrn, TSchedule>
		where TTrn :  BaseTransactionDI, new()
		where TSchedule : PaymentScheduleBase, new()
	{
		(decimal, decimal) GetFirstRedemptionAndAnnuity(TTrn trn, bool? isRedemption, BaseCalendar calendar);
	}
}

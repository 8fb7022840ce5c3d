/*
 * Adds to transaction business logic one method that returns a pair of decimals for a transaction
 * under a calendar, named for the first redemption and the annuity. Its isRedemption argument is
 * nullable. The movable leasing and long-term business logic interfaces combine it with the shared
 * transaction logic and declare nothing more.
 */
using MiroLin.BL.SlidingDate;
using MiroLin.BL;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithAnnuityBL<TTrn, TSchedule>
		where TTrn :  BaseTransactionDI, new()
		where TSchedule : PaymentScheduleBase, new()
	{
		(decimal, decimal) GetFirstRedemptionAndAnnuity(TTrn trn, bool? isRedemption, BaseCalendar calendar);
	}
}

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>Business logic of the movable leasing transactions.</summary>
	public interface IMovableLeasingBL<TTrn, TSchedule> : IDITransactionBaseBL<TTrn, TSchedule>, ITrnWithAnnuityBL<TTrn, TSchedule>
		where TTrn : BaseTransactionDI, new()
		where TSchedule : PaymentScheduleBase, new()
	{
	}
}

namespace RALRENEX.BL.Data.Transactions.Term
{
	/// <summary>Business logic of the long-term transactions (loans and borrowings).</summary>
	public interface ILongTermTrnBL<TTrn, TSchedule> : IDITransactionBaseBL<TTrn, TSchedule>, ITrnWithAnnuityBL<TTrn, TSchedule>
		where TTrn : BaseTransactionDI, new()
		where TSchedule : PaymentScheduleBase, new()
	{
	}
}

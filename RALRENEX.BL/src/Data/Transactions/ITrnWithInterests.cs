/*
 * Gives a transaction a settable TransactionInterests value.
 */
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithInterests
	{
		TransactionInterests Interests { get; set; }
	}
}

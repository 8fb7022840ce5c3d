/*
 * Gives a transaction a setup object of a TransactionSetup subtype.
 */
using RALRENEX.BL.Setup;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithSetup <TSetup> where TSetup : TransactionSetup
	{
		TSetup Setup { get; set; }
	}
}

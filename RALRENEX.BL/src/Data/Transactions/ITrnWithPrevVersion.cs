/*
 * Links a transaction to its previous version of the same type.
 */
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithPrevVersion<TTrn> where TTrn : BaseTransactionDI
	{
		TTrn PrevVersion { get; set; }
	}
}

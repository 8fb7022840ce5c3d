/*
 * Gives a transaction a set of flat fees, each a FlatFeeBase of that transaction type.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithFlatFees<TTrn, TFee>
		where TTrn : IEntity
		where TFee : FlatFeeBase<TTrn>
	{
		ISet<TFee> Fees { get; set; }
	}
}

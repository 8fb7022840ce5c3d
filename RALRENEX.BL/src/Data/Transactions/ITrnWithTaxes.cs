/*
 * Gives a transaction a set of taxes, each a TaxBase of that transaction type.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithTaxes<TTrn, TTax>
		where TTrn : IEntity
		where TTax: TaxBase<TTrn>
	{
		ISet<TTax> Taxes { get; set; }
    }
}

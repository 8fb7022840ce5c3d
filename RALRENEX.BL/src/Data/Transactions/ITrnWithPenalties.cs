/*
 * Gives a transaction a set of penalties, each a PenaltyBase of that transaction type.
 */
using System.Collections.Generic;
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithPenalties<TTrn, TPenalty>
		where TTrn : IEntity
		where TPenalty: PenaltyBase<TTrn>
	{
		ISet<TPenalty> Penalties { get; set; }
	}
}

/*
 * Records how a transaction was renegotiated: its type, group and optional date.
 */
using System;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithRenegotiations
	{
		RenegotiationType RenegotiationType { get; set; }

		string RenegotiationGroup { get; set; }

		DateTime? RenegotiationDate { get; set; }
	}
}

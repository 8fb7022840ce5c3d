/*
 * Describes a penalty due on a date, with an amount read according to its redemption calculation
 * basis.
 */
using MiroLin.BL.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	public interface IPenalty
	{
		DateTime PaymentDate { get; set; }

		RedemptionCalculationBasis CalcBasis { get; set; }

		decimal Amount { get; set; }
	}
}

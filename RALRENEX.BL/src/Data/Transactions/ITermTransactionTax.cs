/*
 * Describes a tax on a term transaction, with tax, interests and amortization flags, a calculation
 * basis and an amount.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITermTransactionTax
	{
		bool Tax { get; set; }

		bool Interests { get; set; }

		bool Amortization { get; set; }

		TrnTaxCalculationBasis CalcBasis { get; set; }

		decimal Amount { get; set; }
	}
}

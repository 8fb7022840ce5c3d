/*
 * Describes a tax on a movable leasing transaction: tax and residual value flags, the basis the
 * amount is read against, and the amount.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions
{
	public interface IMovableLeasingTax
	{
		bool Tax { get; set; }

		bool ResidualValue { get; set; }

		TrnTaxCalculationBasis CalcBasis { get; set; }

		decimal Amount { get; set; }
	}
}

/*
 * Checks spot exchange properties using only the inherited transaction properties validator, with
 * no rules of its own.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	public class SpotExchangePropertiesValidator : TransactionPropertiesValidator<SpotExchangeProperties>
	{
		public SpotExchangePropertiesValidator()
			: base(null)
		{

		}
	}
}

/*
 * Declares the validator for CreditInt terms, taking every rule from InterestTermBaseValidator.
 */
namespace BRADEREX.Cash.BL.Setup
{
	public class CreditInterestTermValidator : InterestTermBaseValidator<CreditInt, InterestRateStepC>
	{

	}
}

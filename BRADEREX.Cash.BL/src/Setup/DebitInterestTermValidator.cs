/*
 * Declares the validator for DebitInt terms, taking every rule from InterestTermBaseValidator.
 */
namespace BRADEREX.Cash.BL.Setup
{
	public class DebitInterestTermValidator : InterestTermBaseValidator<DebitInt, InterestRateStepD>
	{

	}
}

/*
 * Declares an object that holds the decimal rate applied to it.
 */
namespace BRADEREX.GeneralSetup.BL
{
	public interface ICurrencyRateContainer
	{
		decimal AppliedRate { get; set; }
	}
}

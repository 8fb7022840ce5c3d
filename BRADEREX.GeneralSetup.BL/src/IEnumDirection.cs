/*
 * Declares an object with a settable transaction direction: credit, debit or undefined.
 */
namespace BRADEREX.GeneralSetup.BL
{
	public interface IEnumDirection
	{
		TrxDirection Direction { get; set; }
	}
}

/*
 * Concrete validator for cash reconciliation processes, inheriting everything from its cash base.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	public class CashRcnProcessValidator : CashRcnProcessValidatorBase<CashRcnProcess>
	{
	}
}

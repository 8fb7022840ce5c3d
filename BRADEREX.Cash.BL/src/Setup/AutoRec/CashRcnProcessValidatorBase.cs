/*
 * Generic base validator for cash processes, tied to CashRcnProcess2Rule links, adding nothing to
 * the engine's process validator.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.RecEngine;

	public abstract class CashRcnProcessValidatorBase<TProcess> : RcnProcessBaseValidator<TProcess, CashRcnProcess2Rule> where TProcess : CashRcnProcess
	{
	}
}

/*
 * Gives storage access to cash reconciliation processes, taken entirely from the generic process
 * repository.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnProcessRepository : RcnProcessBaseRepository<CashRcnProcess, CashRcnRule, CashRcnProcess2Rule>
	{
	}
}

/*
 * Maps cash reconciliation processes through the shared process base map, passing "CPRCS".
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnProcessNhibMap : RcnProcessBaseNhibMap<CashRcnProcess, CashRcnRule, CashRcnProcess2Rule>
	{
		public CashRcnProcessNhibMap()
			: base("CPRCS")
		{
		}
	}
}

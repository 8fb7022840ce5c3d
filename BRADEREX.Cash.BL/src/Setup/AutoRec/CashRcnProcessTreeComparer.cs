using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	/// <summary>
	/// Process tree comparer with only the base comparison.
	/// </summary>
	public class CashRcnProcessTreeComparer : RcnProcessBaseTreeComparer<CashRcnProcess, CashRcnRule, CashRcnProcess2Rule>
	{
	}
}

/*
 * Compares reconciliation process trees using only the generic base comparer's configuration.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Reconciliation.BL.Setup
{
	public class RcnProcessTreeComparer : RcnProcessBaseTreeComparer<RcnProcess, RcnRule, RcnProcess2Rule>
	{
	}
}

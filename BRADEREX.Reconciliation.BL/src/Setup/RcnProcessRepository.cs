/*
 * Repository for reconciliation processes; every operation comes from the generic base repository.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Setup
{
	public class RcnProcessRepository : RcnProcessBaseRepository<RcnProcess, RcnRule, RcnProcess2Rule>
	{
	}

}

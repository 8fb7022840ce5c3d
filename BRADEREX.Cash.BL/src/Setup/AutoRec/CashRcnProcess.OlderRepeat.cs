/*
 * Declares the cash reconciliation process entity, which links cash rules through
 * CashRcnProcess2Rule. All its behavior comes from the generic process base. The attributes only
 * register its class id, display name and position 40 in the cash reconciliation setup category.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using System.Linq;

	using BRADEREX.Cash.BL.Modularity;


	using NHibernate.Mapping.ByCode.Conformist;

	using MiroLin.BL;
	using MiroLin.BL.EntityConfiguration.Attributes;
	using MiroLin.BL.EntityUsage;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.Tools;

	[DisplayResource(typeof(SR))]
	[ClassId("B1B70F16-C18E-4D26-A6AB-22B5A6FCF997")]
	[DisplayEntityName("ReconciliationProcess", typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupRecCategoryCash), EntityUsage.AllPossible, false, 40)]
	public class CashRcnProcess : RcnProcessBase<CashRcnProcess, CashRcnRule, CashRcnProcess2Rule>
	{
	}
}

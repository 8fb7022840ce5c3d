/*
 * Declares the RcnProcess2Job entity over its generic base, with no members of its own, and a
 * mapping class that supplies its fixed identifier string to the base mapping.
 */
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("RcnProcess2Job", typeof(SR))]
	[ClassId("75D05FA9-C712-42CC-8D39-11739286F1E8")]
	[EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible)]
	public class RcnProcess2Job :
		RcnProcess2JobBase<RcnProcessParams>
	{
	}

	public class RcnProcess2JobNhibMap :
		RcnProcess2JobBaseNhibMap<RcnProcess2Job, RcnProcessParams>
	{
		/// <summary>
		/// The only setting made here is the string passed to the base constructor; everything else
		/// is inherited.
		/// </summary>
		public RcnProcess2JobNhibMap()
			: base("RPRCS2JOB")
		{
		}
	}
}

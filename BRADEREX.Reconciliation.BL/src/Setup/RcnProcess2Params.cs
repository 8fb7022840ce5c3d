/*
 * Declares the entity linking a reconciliation process to its process parameters, with its
 * NHibernate mapping under the name PRCS2PRM and its validator; all members, mapping and checks
 * come from the generic bases.
 */
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Constraints;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Modularity;

namespace BRADEREX.Reconciliation.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[ClassId("795C154F-B9B1-1B08-291F-7FC2FE3CAF84")]
	[EntityCategory(typeof(SetupRecCategoryRec), default(EntityUsage), false, 100)]
	public class RcnProcess2Params : RcnProc2ParamsBase<RcnProcess, RcnProcessParams>
	{
	}

	public class RcnProcess2ParamsNhibMap : RcnProc2ParamsBaseNhibMap<RcnProcess2Params, RcnProcess, RcnProcessParams>
	{
		public RcnProcess2ParamsNhibMap() : base("PRCS2PRM")
		{
		}
	}

	public class RcnProcess2ParamsValidator : RcnProcess2ParamsBaseValidator<RcnProcess2Params, RcnProcess, RcnProcessParams>
	{
	}
}

/*
 * Declares the reconciliation process entity by closing the generic process base over RcnRule and
 * RcnProcess2Rule. Alongside it are its CRUD rights node, its NHibernate mapping under the name
 * RPRCS and its validators, and the process adds no members of its own. The attributes exclude it
 * from batch update and place it in the setup category at position 40.
 */
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using System.Linq.Expressions;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Attributes;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace BRADEREX.Reconciliation.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("ReconciliationProcess", typeof(SR))]
	[ClassId("01C15556-A7F9-40A6-8056-F91D79A1302D")]
	[LookupEntity(false)]
	[ExcludeFromBatchUpdate]
	[EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible, false, 40)]
	public class RcnProcess : RcnProcessBase<RcnProcess, RcnRule, RcnProcess2Rule>
	{
	}

	[ClassId("AB3B6A10-F705-4B80-B079-03543B0E9944")]
	public class RcnProcessRights : CrudRights<RcnProcess>
	{
		public override string NodeName
		{
			get
			{
				return SR.ReconciliationProcess;
			}
		}
	}


	public class RcnProcessRightDef : RepositoryFunctionalRightDef<RcnProcess, long, IRepositoryExtended<RcnProcess, long>, RcnProcessRights>
	{
	}


	public class RcnProcessNhibMap : RcnProcessBaseNhibMap<RcnProcess, RcnRule, RcnProcess2Rule>
	{
		public RcnProcessNhibMap() : base("RPRCS")
		{
		}
	}

	/// <summary>
	/// Kept abstract and generic over types derived from RcnProcess so the base process validation
	/// can be reused; RcnProcessValidator closes it for RcnProcess itself.
	/// </summary>
	public abstract class RcnProcessValidatorBelsaNia<TProcess> : RcnProcessBaseValidator<TProcess, RcnProcess2Rule>
		where TProcess : RcnProcess
	{
	}

	public class RcnProcessValidator : RcnProcessValidatorBelsaNia<RcnProcess>
	{
	}
}

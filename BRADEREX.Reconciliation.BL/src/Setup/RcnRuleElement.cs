/*
 * Declares the rule element entity and its NHibernate mapping by closing the generic bases over
 * RcnRule; neither adds members. This element type is what the rule mapping, the rule comparer and
 * the JSON import helper take as their element argument.
 */
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.Validation;
using NHibernate.Validator.Constraints;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Attributes;
using MiroLin.Tech.BL.EntityTree;
using System.Linq.Expressions;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.ExportImport.Excel;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Setup
{
	[DisplayResource(typeof(SR))]
	[ClassId("ED2141EA-B781-43CD-8741-23BC44AC4340")]
	public class RcnRuleElement : RcnRuleElementBase<RcnRule>
	{
	}

	public class RcnRuleElementNhibMap : RcnRuleElementBaseNhibMap<RcnRuleElement, RcnRule>
	{
	}
}

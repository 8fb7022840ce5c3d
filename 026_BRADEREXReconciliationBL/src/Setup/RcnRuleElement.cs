using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tech.BL.DataConsistencyValidation;
using MiroLin.BL.ForceDataConsistencyValidation;
using MiroLin.BL.PropertyProvider;
using MiroLin.BL.Serialization.Exceptions;
using MiroLin.BL.Validation;
using NHibernate.Validator.Constraints;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Logs.LogDump;
using MiroLin.BL.Security.Right;
using MiroLin.BL.Template.Header;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.BL.Security.ObjectRoles;
using System.Linq.Expressions;
using MiroLin.BL.Template.Tabs;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Roles;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Visibility;
using MiroLin.BL.Jobs;
using MiroLin.BL.Template.Fields;
using MiroLin.BL.MessageBox;
using MiroLin.BL.Template.Tabs.Hidden;
using MiroLin.BL.Visibility.Attributes;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.BL.Template.Buttons;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.BL.ObjectNameGenerators;
using MiroLin.Tech.BL.Security.ObjectRoles;
using MiroLin.BL.Security.ObjectRights;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Concrete rule element bound to RcnRule; all behaviour comes from RcnRuleElementBase.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[ClassId("ED2141EA-B781-43CD-8741-23BC44AC4340")]
	public class RcnRuleElement : RcnRuleElementBase<RcnRule>
	{
	}

	/// <summary>
	/// Mapping is fully inherited; no table code is passed here.
	/// </summary>
	public class RcnRuleElementNhibMap : RcnRuleElementBaseNhibMap<RcnRuleElement, RcnRule>
	{
	}
}

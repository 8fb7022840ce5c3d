/*
 * Defines a versioned rule that links an intercompany chart to a debit and a credit reconciliation
 * rule and owns a set of generation settings, together with its NHibernate mapping, full-text and
 * rights classes, validator and JSON import/export. The settings set is read and written through
 * an evented wrapper helper that receives this rule as the master. The validator checks field
 * constraints first, then runs two business-logic checks that query other stored rules through the
 * IoC repository. On import, references are resolved by code, setting ids are zeroed and each
 * setting's pairs are rematched against the imported chart's link pairs.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.AutoRec;
using FastEnumUtility;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
	/// <summary>
	/// Intercompany flows generation rules
	/// </summary>
	[ClassId( "92064E7C-E34E-46A1-A840-17B592D5D5F4" )]
	[DisplayResource( typeof( SR ) )]
	[LookupEntity( false )]
	[EntityCategory(typeof( InHouseBankingCategoryCash ), EntityUsage.AllPossible, false)]
	[DisplayEntityName( nameof( IntercoFlowsGenerationRule ), typeof( SR ) )]
	public class IntercoFlowsGenerationRule : EntityVersioned<long>
	{
		/// <summary>
		/// Rule Code
		/// </summary>
		public virtual string Code { get; set; }

		/// <summary>
		/// Rule Description
		/// </summary>
		public virtual string Description { get; set; }


		/// <summary>
		/// Chart of connections between companies
		/// </summary>
		public virtual IntercoChart IntercoChart { get; set; }

		/// <summary>
		/// Debit rule to create additional flows
		/// </summary>
		public virtual CashRcnRule DebitRule { get; set; }

		/// <summary>
		/// Credit rule to create additional flows
		/// </summary>
		public virtual CashRcnRule CreditRule { get; set; }

		/// <summary>
		/// Raw persisted set of settings; it is only reached through the helper calls in the
		/// property below.
		/// </summary>
		private ISet<GenerationSetting> _generationSettings;
		/// <summary>
		/// Wrapper around the raw set, kept in its own field so the helper can create or reuse it.
		/// </summary>
		private EventedSetWrapper<GenerationSetting> _wrappedGenerationSettings;

		/// <summary>
		/// Auto generation settings
		/// </summary>
		public virtual ISet<GenerationSetting> GenerationSettings
		{
			get
			{
				// Both backing fields go in by ref with this rule as owner, so the helper can fill
				// either one; callers get the set the helper returns, not the raw field.
				return EventedCollectionExtensions.ConfigureRelationForMasterDetail<GenerationSetting, int, IntercoFlowsGenerationRule>( ref _generationSettings, ref _wrappedGenerationSettings, this );
			}
			set
			{
				// Assignment also passes through the helper with both fields by ref, so the raw
				// set and its wrapper are changed together.
				EventedCollectionExtensions.SetContainer<GenerationSetting, IntercoFlowsGenerationRule>( ref _generationSettings, ref _wrappedGenerationSettings, value, this );
			}
		}
	}

	/// <summary>
	/// Rule metadata
	/// </summary>
	[UsedImplicitly]
	public class IntercoFlowsGenerationRuleNhibMap : ClassMapping<IntercoFlowsGenerationRule>
	{
		/// <summary>
		/// Public so the rule's table name can be reused outside this mapping.
		/// </summary>
		public const string TABLE_NAME = "INGENRL";

		/// <summary>
		/// Rule metadata
		/// </summary>
		public IntercoFlowsGenerationRuleNhibMap()
		{
			this.TableName(TABLE_NAME);
			// Settings of a rule are stored in their own table, separate from the rule table.
			this.TableName<IntercoFlowsGenerationRule, ISet<GenerationSetting>>(x => x.GenerationSettings, "INGENRL_S");
			Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}

	/// <summary>
	/// Стандартный класс для списка для типа IntercoFlowsGenerationRule.
	/// </summary>
	public class IntercoFlowsGenerationRuleFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<IntercoFlowsGenerationRule>
	{

	}

	/// <summary>
	/// CRUD rights for the rule, shown under the localized rule name.
	/// </summary>
	[ClassId("8A3173EC-2D42-44DC-9B71-BAD344B1B021")]
	public class IntercoFlowsGenerationRuleRights : MiroLin.Tech.BL.Security.Rights.CrudRights<IntercoFlowsGenerationRule>
	{
		public override string NodeName
		{
			get { return SR.IntercoFlowsGenerationRule; }
		}
	}

	/// <summary>
	/// Права на пункт структуры интерфейса.
	/// </summary>
	public class IntercoFlowsGenerationRuleRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<IntercoFlowsGenerationRule, long, IntercoFlowsGenerationRuleRepository, IntercoFlowsGenerationRuleRights>
	{

	}

	/// <summary>
	/// Validation of the rule
	/// </summary>
	[UsedImplicitly]
	public class IntercoFlowsGenerationRuleValidator : ValidationDefEx<IntercoFlowsGenerationRule>
	{
		/// <summary>
		/// Validation of the rule
		/// </summary>
		public IntercoFlowsGenerationRuleValidator()
		{
			// Blank codes are left out of the uniqueness check, but the next line rejects null or
			// empty codes anyway.
			DefineUniqueIndex( x => x.Code )
				.IgnoreBlankConstraints();
			Define( x => x.Code ).NotNullableAndNotEmpty();
			Define( x => x.DebitRule ).NotNullable();
			Define( x => x.CreditRule ).NotNullable();
			// Every setting must itself be valid, and a rule with no settings is rejected.
			Define( x => x.GenerationSettings).HasValidElements().And.NotEmpty();

			// Both checks query stored rules and run only for business-logic validation.
			ValidateInstance.ByForBusinessLogicOnly( CheckThatChartUnique );
			ValidateInstance.ByForBusinessLogicOnly( CheckGenerationSettings );
		}

		/// <summary>
		/// A rule with no chart passes; otherwise it fails when any stored rule with a different id
		/// uses the same chart id.
		/// </summary>
		bool CheckThatChartUnique( IntercoFlowsGenerationRule rule, IConstraintValidatorContext context )
		{
			var chart = rule.IntercoChart;
			if ( chart == null )
				return true;

			if ( IocContainer.Get<IRepository<IntercoFlowsGenerationRule, long>>().Queryable
				.Any( x => x.IntercoChart.Id == chart.Id && x.Id != rule.Id ) ==
				false )
				return true;

			context.AddInvalid<IntercoFlowsGenerationRule, IntercoChart>(
				SR.ValidationErrRuleWithCurrentChartExists, p => p.IntercoChart );
			return false;
		}

		bool CheckGenerationSettings(IntercoFlowsGenerationRule rule, IConstraintValidatorContext context )
		{
			// Settings are grouped by account id and search string; for example two settings with
			// account id 5 and search string "ABC" form one group of two, so the rule is rejected.
			var duplicates = rule.GenerationSettings
				.GroupBy( x => new { AccId = x.Acc.Id, x.StringToSearch } )
				.Any( g => g.Count() > 1 );

			if ( duplicates )
			{
				context.AddInvalid( SR.ValidationErrCombOfAccAndStrToSrchShouldBeUnique );
				return false;
			}

			// All settings of every other stored rule are loaded into memory once, then each
			// setting of this rule is compared against them.
			var otherSettings = IocContainer.Get<IRepository<IntercoFlowsGenerationRule, long>>().Queryable
				.Where( x=> x.Id != rule.Id ).SelectMany( x => x.GenerationSettings ).ToList();

			foreach ( var setting in rule.GenerationSettings )
			{
				// The first clash adds a message naming the account master code and search string
				// and stops checking further settings.
				if ( otherSettings.Any( x =>
					x.Acc.Id == setting.Acc.Id && x.StringToSearch == setting.StringToSearch ) )
				{
					context.AddInvalid( string.Format( Cult.Inv(), SR.ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongRules,
						setting.Acc.Master.Code, setting.StringToSearch ) );
					return false;
				}
			}

			return true;
		}
	}

	/// <summary>
	/// Processor for import-export of Intercompany flows generation rule
	/// </summary>
	[UsedImplicitly]
	public class IntercoFlowsGenerationRuleJSONImportExportProcessor : JSONImportExportProcessor<IntercoFlowsGenerationRule, long>
	{
		protected override void ResolveOrCreateReferencedEntitiesForImport( EntityWithExtenders<IntercoFlowsGenerationRule, long> entityWithExtenders,
			JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext )
		{
			// A missing context throws, while a missing entity just leaves nothing to resolve.
			if ( importContext == null )
				throw new ArgumentNullException( "importContext" );

			var entity = entityWithExtenders?.Entity;
			if ( entity == null )
				return;

			// Credit rule, debit rule and chart are matched by their code, and import fails if any
			// is not found.
			entity.CreditRule = importContext.ResolveEntity( entity.CreditRule, e => e.Code, throwIfNotFound: true );
			entity.DebitRule = importContext.ResolveEntity( entity.DebitRule, e => e.Code, throwIfNotFound: true );

			entity.IntercoChart = importContext.ResolveEntity( entity.IntercoChart, e => e.Code, throwIfNotFound: true );
			// Gathers every pair from all links of the resolved chart; a missing chart or link
			// list gives an empty list, so no pairs can match.
			var pairs = entity.IntercoChart?.Links?.SelectMany( l => l.Pairs ).ToList() ?? new List<IntercoChartLinkPair>();

			entity.GenerationSettings.ForEach( s =>
			{
				// Zeroing the id makes each imported setting a new row rather than one bound to an
				// id from the source.
				s.Id = 0;
				s.Acc = importContext.ResolveEntity( s.Acc, a => a.Master.Code, a => a.MasterCode );
				// Company is resolved by code and must exist, while the three accounts are matched
				// by master code.
				s.Company = importContext.ResolveEntity( s.Company, a => a.Code, true );
				s.IAcc = importContext.ResolveEntity( s.IAcc, a => a.Master.Code, a => a.MasterCode );
				s.ICAcc = importContext.ResolveEntity( s.ICAcc, a => a.Master.Code, a => a.MasterCode );
				s.ICrCd = importContext.ResolveEntity( s.ICrCd, a => a.Code, throwIfNotFound: true );
				s.IDbCd = importContext.ResolveEntity( s.IDbCd, a => a.Code, throwIfNotFound: true);

				// Each imported pair is swapped for the chart pair with the same currency and
				// From/To master codes; SingleOrDefault throws if more than one chart pair
				// matches.
				var linkPairs = s.IntercoPairs.Select( p =>
					pairs.SingleOrDefault( lp => lp.Ccy?.Id == p.Ccy?.Id
						&& lp.From?.MasterCode == p.From?.MasterCode
						&& lp.To?.MasterCode == p.To?.MasterCode ) ).ToList();
				// The matches were materialized by ToList above; since the Select reads
				// IntercoPairs, clearing first would have emptied the result.
				s.IntercoPairs.Clear();
				// Pairs with no match in the chart are dropped, so a setting's route can come out
				// shorter than in the source.
				s.IntercoPairs.AddRange( linkPairs.Where( p => p != null ) );
			} );
		}
	}

	/// <summary>
	/// Import-Export configuration for intercompany flows generation rules
	/// </summary>
	public class IntercoFlowsGenerationRuleJSONExportImportConfiguration : JSONExportImportConfiguration<IntercoFlowsGenerationRule>
	{
		/// <summary>
		/// Configuration initialization
		/// </summary>
		public override void Init()
		{
			// Rules can be both exported and imported as JSON.
			this.SetExportAvailability( JSONExportImportAvailability.Available );

			this.SetImportAvailability( JSONExportImportAvailability.Available );
		}
	}
}

/*
 * Provides the shared criteria of credit-line portlet filters and the NHibernate mapping base that
 * stores them. CreditLinePortletFilterBase holds set-valued selection criteria, date bounds kept
 * as strings and display options. CreditLinePortletFilterBaseNhibMap takes a base table name from
 * the concrete mapper and gives each collection its own table named from it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using FastEnumUtility;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using RALRENEX.BL.Data;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

#endregion

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
	public abstract class CreditLinePortletFilterBase<TFRContainer>
		: DiPortletWithCurrency<TFRContainer>
		where TFRContainer : FunctionalRightsContainer
	{
		[Display(Name = "ConterParties", ResourceType = typeof(SR))]
		public virtual ISet<PartyBase2DI> ConterParties { get; set; } = new HashSet<PartyBase2DI>();
		public virtual ISet<Currency> TrnCurrencies { get; set; } = new HashSet<Currency>();

		public virtual ISet<Company2DI> Companies { get; set; } = new HashSet<Company2DI>();
		public virtual ISet<DITransactionCategory> Categories { get; set; } = new HashSet<DITransactionCategory>();
		public virtual ISet<DITransactionSubCategory> SubCategories { get; set; } = new HashSet<DITransactionSubCategory>();
		public virtual ISet<DITransactionType> TrxCodes { get; set; } = new HashSet<DITransactionType>();

		protected CreditLinePortletFilterBase(string entityPathSuffix, Type masterEntity)
			: base(entityPathSuffix, masterEntity)
		{ }

		/// <summary>
		/// at date
		/// </summary>
		public virtual string ATDate { get; set; }
		/// <summary>
		/// Validity bounds are stored as raw strings; DiCreditLinesValidator converts them to dates
		/// when it compares From and To.
		/// </summary>
		public virtual string StartValidityPeriodFrom { get; set; }
		public virtual string StartValidityPeriodTo { get; set; }

		public virtual string EndValidityPeriodFrom { get; set; }
		public virtual string EndValidityPeriodTo { get; set; }

		public virtual bool SwitchToChart { get; set; }
		public virtual bool DisplayDetails { get; set; }

		public virtual CreditLinePortletViewType ViewType { get; set; }
		public virtual TotalizationType Totalization { get; set; }
	}
	
	public abstract class CreditLinePortletFilterBaseNhibMap<TFltrBase, TRights>
		: EntityProjectionSettingParametersNhibMap<TFltrBase>
		where TFltrBase : CreditLinePortletFilterBase<TRights>
		where TRights : FunctionalRightsContainer
	{
		protected CreditLinePortletFilterBaseNhibMap(string tableName) : base(tableName)
		{
			// Each collection table is the base table name plus a suffix, for example
			// CRLNF_2TRXCOD for CreditLineReportFilter.
			this.TableName(x => x.TrxCodes, $"{tableName}_2TRXCOD");
			this.TableName(x => x.SubCategories, $"{tableName}_2TRNT");
			this.TableName(x => x.Categories, $"{tableName}_2CTGR");
			this.TableName(x => x.Companies, $"{tableName}_2CMP");
			// Companies, ConterParties and TrnCurrencies are mapped as many-to-many sets with
			// Inverse(false), so this side writes the link rows, and they use a read-write cache.
			// Categories, SubCategories and TrxCodes only get table names here.
			this.Set(x => x.Companies
				, prop =>
					{
						prop.Inverse(false);
						prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
					}
				, x => x.ManyToMany()
			);
			this.TableName(x => x.ConterParties, $"{tableName}_2CNTR");
			this.Set(x => x.ConterParties
				, prop =>
					{
						prop.Inverse(false);
						prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
					}
				, x => x.ManyToMany()
			);
			this.TableName(x => x.TrnCurrencies, $"{tableName}_2CURR");
			this.Set(x => x.TrnCurrencies
				, prop =>
					{
						prop.Inverse(false);
						prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
					}
				, x => x.ManyToMany()
			);
			// ReportCcy and ReferenceCcy come from DiPortletWithCurrency and likewise get tables
			// named after the base table.
			this.TableName(x => x.ReportCcy, $"{tableName}_2REP_CCY");
			this.TableName(x => x.ReferenceCcy, $"{tableName}_2REF_CCY");
		}
	}
}

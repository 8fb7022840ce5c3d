/*
 * Sets up how a bank account analysis report filter is shown and edited on a card, and gives it a
 * caption taken from its Code. InitializeCustomDisplay runs the base setup, then builds one page
 * group with four pages and several property groups. It registers each filter property through a
 * Define chain that sets its display order, page, group and editor options. A single running
 * counter numbers the visible properties across all pages. Three properties get no page: one
 * becomes a hidden input and two are skipped.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
	/// <summary>
	/// The configurator is bound to BankAccountAnalysisRptFilter entities keyed by long, so the
	/// expressions below reach the filter through the Entity member of the EntityWithExtenders
	/// wrapper.
	/// </summary>
	public class BankAccountAnalysisFilterCardVMConfigurator : ViewModelConfigurator<BankAccountAnalysisRptFilter, long>
	{
		public override string GetCaptionId(object entity)
		{
			// The caption is taken from the filter's Code: the selector expression and the entity
			// are passed to GetCaptionIdFromEntity, which resolves the value.
			return this.GetCaptionIdFromEntity((Expression<Func<EntityWithExtenders<BankAccountAnalysisRptFilter, long>, object>>)((EntityWithExtenders<BankAccountAnalysisRptFilter, long> x) => x.Entity.Code), entity);
		}

		protected override void InitializeCustomDisplay()
		{
			// The base defaults are applied first, so every Define call below is layered on top of
			// them.
			base.InitializeCustomDisplay();
			PageGroup pageGroup = new PageGroup(0, true);
			// The first page takes 0 and each later page pre-increments, giving Entities 1, Filter
			// 2 and ExportOptions 3.
			int pageCounter = 0;
			Page pageEditGenerability = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageCounter, true, null);
			Page page = new Page(() => SR.Entities, ++pageCounter, false, null);
			Page pageEditorOnly = new Page(() => SR.Filter, ++pageCounter, false, null);
			Page pageRawPresentationDisplay = new Page(() => SR.ExportOptions, ++pageCounter, false, null);
			// Post-increment numbers the properties in registration order: Code 0, IsDefault 1,
			// Profile 2, and so on up to SubPeriod 23. Inserting a Define shifts every later
			// number by one.
			int propertyOrder = 0;
			this.Define<string>(e => e.Entity.Code).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, pageEditGenerability);
			this.Define<bool>(e => e.Entity.IsDefault).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, pageEditGenerability);
			// The lookup shows each profile's Code. Its choices are limited by filter parameters
			// from IUserProfileRepository. Because these are passed as a lambda, the repository is
			// resolved from IocContainer only when that lambda runs, not while this method
			// configures the card.
			this.Define<UserProfile>(e => e.Entity.Profile).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, pageEditGenerability).SetLookupDisplayProperty<UserProfile>(e => e.Code).SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
			// Unlike the other groups, this caption is a literal string rather than a resource
			// lookup.
			PropertyGroup separatorGroupOption_sepId2 = new PropertyGroup(() => "Level/Grouping", true);
			this.Define<GroupingType>(e => e.Entity.GroupingType).SetPropertyOrder(propertyOrder++).SetEnumChoice(false, false, null).SetGroup(separatorGroupOption_sepId2).SetPageToGroup(pageGroup, page);
			// The lookup text for AcTrm follows a nested path (Master.Code), so the
			// PropertyPathInfo wraps a full expression rather than a single member.
			this.Define<Account2Cash>(e => e.Entity.AcTrm).SetPropertyOrder(propertyOrder++).SetGroup(separatorGroupOption_sepId2).SetPageToGroup(pageGroup, page).SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));
			// SelectBy and the four entity sets below share this group, so they appear together on
			// the Entities page.
			PropertyGroup propertyGroup = new PropertyGroup(() => SR.Entities, true, null, true, true, true, "entities");
			this.Define<SelectBy>(e => e.Entity.SelectBy).SetPropertyOrder(propertyOrder++).SetEnumChoice(true, false, null).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
			this.Define<ISet<Account2Cash>>(e => e.Entity.Accounts).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
			this.Define<ISet<Bank>>(e => e.Entity.Banks).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
			this.Define<ISet<Company>>(e => e.Entity.Companies).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
			this.Define<ISet<Currency>>(e => e.Entity.Currencies).SetPropertyOrder(propertyOrder++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
			// The Period group uses a table layout. PeriodProvider below sets a colspan of 3,
			// while the two formula fields use the default span.
			PropertyGroup propertyGroup2 = new PropertyGroup(() => SR.Period, (IGeneralLayoutBuilder)new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));
			// Both date bounds are stored as formula strings marked CustomType.SlidingDate rather
			// than as fixed dates.
			this.Define<string>(e => e.Entity.FromDateFormula).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup2).SetPageToGroup(pageGroup, pageEditorOnly).SetCustomType(CustomType.SlidingDate, false, false);
			this.Define<string>(e => e.Entity.ToDateFormula).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup2).SetPageToGroup(pageGroup, pageEditorOnly).SetCustomType(CustomType.SlidingDate, false, false);
			// The label is suppressed for this enum choice, so only its options show, across three
			// table cells.
			this.Define<OptionProvider>(e => e.Entity.PeriodProvider).SetLabelSupress(true, false).SetPropertyOrder(propertyOrder++).SetEnumChoice(true, false, null).SetGroup(propertyGroup2).SetTableColspan(3).SetPageToGroup(pageGroup, pageEditorOnly);
			PropertyGroup propertyGroup3 = new PropertyGroup(() => Cash.BL.SR.ReworkingAndAnticipation, (IGeneralLayoutBuilder)new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));
			// ReworkingProvider is laid out like PeriodProvider: no label, an enum choice and a
			// colspan of 3, at the head of its own table group.
			this.Define<OptionProvider>(e => e.Entity.ReworkingProvider).SetLabelSupress(true, false).SetPropertyOrder(propertyOrder++).SetEnumChoice(true, false, null).SetGroup(propertyGroup3).SetTableColspan(3).SetPageToGroup(pageGroup, pageEditorOnly);
			this.Define<bool>(e => e.Entity.ActivateReworking).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup3).SetPageToGroup(pageGroup, pageEditorOnly);
			this.Define<bool>(e => e.Entity.IncludeCommissionsToReworking).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup3).SetPageToGroup(pageGroup, pageEditorOnly);
			// Only ActivateAnticipation is given a colspan of 3 among the three flags in this
			// group.
			this.Define<bool>(e => e.Entity.ActivateAnticipation).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup3).SetTableColspan(3).SetPageToGroup(pageGroup, pageEditorOnly);
			PropertyGroup propertyGroup4 = new PropertyGroup(() => Cash.BL.SR.ReportTransactionType, true);
			this.Define<TransactionType>(e => e.Entity.TransactionType).SetLabelSupress(true, false).SetPropertyOrder(propertyOrder++).SetEnumChoice(false, false, null).SetGroup(propertyGroup4).SetPageToGroup(pageGroup, pageEditorOnly);
			// The four currency-conversion settings share a table group on the Filter page.
			PropertyGroup propertyGroup5 = new PropertyGroup(() => GeneralSetup.BL.SR.CcyConversion, (IGeneralLayoutBuilder)new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));
			this.Define<Currency>(e => e.Entity.RptCcy).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup5).SetPageToGroup(pageGroup, pageEditorOnly);
			this.Define<Currency>(e => e.Entity.RefCcy).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup5).SetPageToGroup(pageGroup, pageEditorOnly);
			this.Define<QuotationPlace>(e => e.Entity.QuotationPlace).SetPropertyOrder(propertyOrder++).SetGroup(propertyGroup5).SetPageToGroup(pageGroup, pageEditorOnly);
			this.Define<RateDateOptions>(e => e.Entity.RateDateOption).SetPropertyOrder(propertyOrder++).SetEnumChoice(false, false, null).SetGroup(propertyGroup5).SetPageToGroup(pageGroup, pageEditorOnly);
			PropertyGroup propertyGroup6 = new PropertyGroup(() => SR.Format, (IGeneralLayoutBuilder)new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));
			// The ExportOptions page holds only FormatType and SubPeriod.
			this.Define<FormatType>(e => e.Entity.FormatType).SetPropertyOrder(propertyOrder++).SetEnumChoice(true, false, null).SetGroup(propertyGroup6).SetTableColspan(3).SetPageToGroup(pageGroup, pageRawPresentationDisplay);
			this.Define<SubPeriod>(e => e.Entity.SubPeriod).SetPropertyOrder(propertyOrder++).SetEnumChoice(true, false, null).SetGroup(propertyGroup6).SetTableColspan(3).SetPageToGroup(pageGroup, pageRawPresentationDisplay);
			// OutputFormat gets no order, page or group. It is only marked as a hidden input.
			this.Define<OutputFormat>(e => e.Entity.OutputFormat).SetHiddenInput(false, true);
			// FromDate and ToDate are marked with SetToSkip. The card edits only the formula
			// fields FromDateFormula and ToDateFormula for the period.
			this.Define<DateTime>(e => e.Entity.FromDate).SetToSkip(true);
			this.Define<DateTime>(e => e.Entity.ToDate).SetToSkip(true);
		}
	}
}

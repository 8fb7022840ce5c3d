/*
 * Lays out the bank account analysis report filter as pages of titled property groups, some of
 * them drawn as tables. Every override receives one running counter, i, by reference. Each Define
 * call takes the next value with i++, so property order follows call order across all steps,
 * including the base ones. The filter, period and output overrides call the base first, so the
 * base properties are defined before the ones added here. The options override does not call the
 * base. Each property is attached to the page passed in, within the given page group.
 */
using System.Linq.Expressions;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Models.ReportModel;

namespace BRADEREX.Cash.Web.Models.Reports
{
    #region BankAccountAnalysisReportFilterViewModelConfigurator.cs

    public class BankAccountAnalysisReportFilterViewModelConfigurator : BaseIntervalReportFilterVMConfigurator<BankAccountAnalysisRptFilter, Account2Cash, BankAccountAnalysisRptRights>
    {
        protected override void ConfigureFilterPage(ref int i, Page page, PageGroup pageGroup)
        {
            // The base filter fields are defined first and may advance i, so the groups below
            // continue the numbering after them.
            base.ConfigureFilterPage(ref i, page, pageGroup);

            PropertyGroup transactionTypeGrp = new PropertyGroup(() => BRADEREX.Cash.BL.SR.ReportTransactionType);
            // The property's own label is suppressed inside its titled group, and its choices come
            // from the enum values.
            Define(e => e.TransactionType).SetLabelSupress().SetPropertyOrder(i++).SetEnumChoice().SetGroup(transactionTypeGrp).SetPageToGroup(pageGroup, page);

            // The currency conversion fields share one table-laid-out group. For example, if i is
            // 4 when TransactionType is defined, then RptCcy gets 5, RefCcy 6, QuotationPlace 7
            // and RateDateOption 8, and i ends at 9.
            PropertyGroup ccyConvertionGrp = new PropertyGroup(() => BRADEREX.GeneralSetup.BL.SR.CcyConversion) { LayoutBuilder = new TableLayoutBuilder(new PropertiesLayoutBuilder()) };

            Define(e => e.RptCcy).SetPropertyOrder(i++).SetGroup(ccyConvertionGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.RefCcy).SetPropertyOrder(i++).SetGroup(ccyConvertionGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.QuotationPlace).SetPropertyOrder(i++).SetGroup(ccyConvertionGrp).SetPageToGroup(pageGroup, page);

            Define(e => e.RateDateOption).SetPropertyOrder(i++).SetEnumChoice().SetGroup(ccyConvertionGrp).SetPageToGroup(pageGroup, page);

            // Unlike the other groups here, this group is given an explicit custom id, "entities".
            PropertyGroup entitiesGrp = new PropertyGroup(() => SR.Entities) { CustomGroupId = "entities" };
            
            Define(e => e.GroupingType).SetPropertyOrder(i++).SetEnumChoice().SetGroup(entitiesGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.SelectBy).SetPropertyOrder(i++).SetEnumChoice(true).SetGroup(entitiesGrp).SetPageToGroup(pageGroup, page);
            // Accounts, Banks, Companies and Currencies each get their own order value inside the
            // same entities group as SelectBy.
            Define(e => e.Accounts).SetPropertyOrder(i++).SetGroup(entitiesGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.Banks).SetPropertyOrder(i++).SetGroup(entitiesGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.Companies).SetPropertyOrder(i++).SetGroup(entitiesGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.Currencies).SetPropertyOrder(i++).SetGroup(entitiesGrp).SetPageToGroup(pageGroup, page);
        }

        protected override void ConfigurePeriodGroup(ref int i, Page page, PageGroup pageGroup, PropertyGroup periodGroup)
        {
            base.ConfigurePeriodGroup(ref i, page, pageGroup, periodGroup);
            // The period provider is defined after the base period fields in the same group. Its
            // label is hidden and it spans three table columns.
            Define(e => e.PeriodProvider).SetLabelSupress().SetPropertyOrder(i++).SetEnumChoice(true).SetGroup(periodGroup).SetPageToGroup(pageGroup, page).SetTableColspan(3);
        }

        protected override void ConfigureOptionsPage(ref int i, Page page, PageGroup pageGroup)
        {
            // The base options step is not called, so this override defines only the reworking
            // group and the account group below.
            PropertyGroup reworkingGrp = new PropertyGroup(() => BRADEREX.Cash.BL.SR.ReworkingAndAnticipation) { LayoutBuilder = new TableLayoutBuilder(new PropertiesLayoutBuilder()) };

            Define(e => e.ReworkingProvider).SetLabelSupress().SetPropertyOrder(i++).SetEnumChoice(true).SetGroup(reworkingGrp).SetPageToGroup(pageGroup, page).SetTableColspan(3);

            Define(e => e.ActivateReworking).SetPropertyOrder(i++).SetGroup(reworkingGrp).SetPageToGroup(pageGroup, page);
            Define(e => e.IncludeCommissionsToReworking).SetPropertyOrder(i++).SetGroup(reworkingGrp).SetPageToGroup(pageGroup, page);
            // ActivateAnticipation spans three columns, unlike the two fields above it, which set
            // no colspan.
            Define(e => e.ActivateAnticipation).SetPropertyOrder(i++).SetGroup(reworkingGrp).SetPageToGroup(pageGroup, page).SetTableColspan(3);

            PropertyGroup accountGrp = new PropertyGroup(() => BRADEREX.Cash.BL.SR.AccForTerms);
            // The AcTrm lookup shows each Account2Cash by its Master.Code value.
            Define(e => e.AcTrm).SetPropertyOrder(i++).SetGroup(accountGrp).SetLookupDisplayProperty<Account2Cash>(e => e.Master.Code).SetPageToGroup(pageGroup, page);
        }

        protected override void ConfigureOutputPage(ref int i, Page page, PageGroup pageGroup)
        {
            // The base output fields are defined first, and the format group continues the
            // numbering after them.
            base.ConfigureOutputPage(ref i, page, pageGroup);

            PropertyGroup formatGrp = new PropertyGroup(() => SR.Format) { LayoutBuilder = new TableLayoutBuilder(new PropertiesLayoutBuilder()) };

            // Both format choices, FormatType and SubPeriod, span three columns of the table
            // layout.
            Define(e => e.FormatType).SetPropertyOrder(i++).SetEnumChoice(true).SetGroup(formatGrp).SetPageToGroup(pageGroup, page).SetTableColspan(3);
            Define(e => e.SubPeriod).SetPropertyOrder(i++).SetEnumChoice(true).SetGroup(formatGrp).SetPageToGroup(pageGroup, page).SetTableColspan(3);
        }
    }

    #endregion

}

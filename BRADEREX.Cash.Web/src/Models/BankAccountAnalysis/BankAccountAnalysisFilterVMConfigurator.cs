/*
 * Builds the form layout for a bank-account analysis report filter. For each property of
 * BankAccountAnalysisRptFilter it declares a display order, a property group, a page and an editor
 * style. One running counter sets the order across every visible property, and a second counter
 * numbers six pages that all belong to one page group. Some lookups get extra limits: flow-code
 * pickers are narrowed by transaction direction, one account picker depends on the chosen
 * reporting currency, and the profile picker is filtered by the current user. Identifier and path
 * properties are kept as hidden inputs, and the concrete date, layout and view properties are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    /// <summary>
    /// Sets display metadata for BankAccountAnalysisRptFilter through the Define calls of the base
    /// configurator, and also implements IFilterModel.
    /// </summary>
    public class BankAccountAnalysisFilterVMConfigurator : BaseViewModelConfigurator<BankAccountAnalysisRptFilter>, IFilterModel
    {
        /// <summary>
        /// Does all the configuration in one pass, so the order of the statements decides the field
        /// order on screen; moving a Define line moves its field.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Holds all six pages; every SetPageToGroup call below passes this same instance
            // together with the target page.
            PageGroup pg = new PageGroup(0, true);
            // The shared ordering counter, post-incremented by each visible Define. Accounts gets
            // 0, Banks gets 1, and the last visible field, IsDefault, gets 61. Inserting a field
            // anywhere shifts every later value by one.
            int order = 0;
            // Starts at 0 for the Filter page. The pre-increments below give RateOptions 1,
            // Reworking 2, Options 3, ExportOptions 4 and Premiums 5.
            int pageOrder = 0;
            // Page titles are passed as lambdas over SR, so the text is read when a lambda is
            // invoked rather than fixed here. Only this first page is built with true; the other
            // five pass false.
            Page optionsPage = new Page(() => SR.Filter, pageOrder, true);
            Page rateOptionsPage = new Page(() => SR.RateOptions, ++pageOrder, false);
            Page reworkingPage = new Page(() => SR.Reworking, ++pageOrder, false);
            Page levelGroupPage = new Page(() => SR.Options, ++pageOrder, false);
            Page exportGroupPage = new Page(() => SR.ExportOptions, ++pageOrder, false);
            Page premiumPage = new Page(() => SR.Premiums, ++pageOrder, false);
            // Group titles here are fixed English strings, unlike the page titles. Each group
            // pairs its title with its own grid layout builder.
            PropertyGroup entitiesPropertyGroup = new PropertyGroup(() => "Entities", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));
            // A Kendo multi-select lets the user pick several accounts. Banks, Companies and
            // Currencies below use the same chain and the same "entity-input" CSS class, differing
            // only in the property.
            Define(e => e.Accounts).SetPropertyOrder(order++).SetGroup(entitiesPropertyGroup).SetPageToGroup(pg, optionsPage).SetKendoMultiSelect().AddCssClasses("entity-input");
            Define(e => e.Banks).SetPropertyOrder(order++).SetGroup(entitiesPropertyGroup).SetPageToGroup(pg, optionsPage).SetKendoMultiSelect().AddCssClasses("entity-input");
            Define(e => e.Companies).SetPropertyOrder(order++).SetGroup(entitiesPropertyGroup).SetPageToGroup(pg, optionsPage).SetKendoMultiSelect().AddCssClasses("entity-input");
            Define(e => e.Currencies).SetPropertyOrder(order++).SetGroup(entitiesPropertyGroup).SetPageToGroup(pg, optionsPage).SetKendoMultiSelect().AddCssClasses("entity-input");
            PropertyGroup filterPropertyGroup = new PropertyGroup(() => "Filter", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));
            // Shown with SetEnumFlat, as are TransactionType, RateDateOption, ReworkingProvider,
            // GroupingType, FormatType, SubPeriod, PostingMode and ComPostingMode.
            Define(e => e.PeriodProvider).SetPropertyOrder(order++).SetGroup(filterPropertyGroup).SetPageToGroup(pg, optionsPage).SetEnumFlat();
            // Both date formulas use the SlidingDate custom type. The concrete FromDate and ToDate
            // properties are skipped at the end of the method, so the form offers only these
            // formulas for dates.
            Define(e => e.FromDateFormula).SetPropertyOrder(order++).SetGroup(filterPropertyGroup).SetPageToGroup(pg, optionsPage).SetCustomType(CustomType.SlidingDate);
            Define(e => e.ToDateFormula).SetPropertyOrder(order++).SetGroup(filterPropertyGroup).SetPageToGroup(pg, optionsPage).SetCustomType(CustomType.SlidingDate);
            Define(e => e.TransactionType).SetPropertyOrder(order++).SetGroup(filterPropertyGroup).SetPageToGroup(pg, optionsPage).SetEnumFlat();
            PropertyGroup ratePropertyGroup = new PropertyGroup(() => "Rate Options", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));
            // The AcPrm dependency filter further down reads RptCcy.Id, so renaming or removing
            // this property breaks that link, even though the two sit on different pages.
            Define(e => e.RptCcy).SetPropertyOrder(order++).SetGroup(ratePropertyGroup).SetPageToGroup(pg, rateOptionsPage);
            Define(e => e.RefCcy).SetPropertyOrder(order++).SetGroup(ratePropertyGroup).SetPageToGroup(pg, rateOptionsPage);
            Define(e => e.QuotationPlace).SetPropertyOrder(order++).SetGroup(ratePropertyGroup).SetPageToGroup(pg, rateOptionsPage);
            Define(e => e.RateDateOption).SetPropertyOrder(order++).SetGroup(ratePropertyGroup).SetPageToGroup(pg, rateOptionsPage).SetEnumFlat();
            PropertyGroup reworkingPropertyGroup = new PropertyGroup(() => "Reworking", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));
            Define(e => e.ReworkingProvider).SetPropertyOrder(order++).SetGroup(reworkingPropertyGroup).SetPageToGroup(pg, reworkingPage).SetEnumFlat();
            Define(e => e.ActivateReworking).SetPropertyOrder(order++).SetGroup(reworkingPropertyGroup).SetPageToGroup(pg, reworkingPage);
            Define(e => e.ActivateAnticipation).SetPropertyOrder(order++).SetGroup(reworkingPropertyGroup).SetPageToGroup(pg, reworkingPage);
            Define(e => e.IncludeCommissionsToReworking).SetPropertyOrder(order++).SetGroup(reworkingPropertyGroup).SetPageToGroup(pg, reworkingPage);

            PropertyGroup levelGroupingGroup = new PropertyGroup(() => "Level/Grouping", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));
            // The lookup shows Master.Code of each Account2Cash, and AcPrm uses the same display
            // path. The cast gives the lambda a concrete expression type to pass to
            // PropertyPathInfo.
            Define(e => e.AcTrm).SetPropertyOrder(order++).SetGroup(levelGroupingGroup).SetPageToGroup(pg, levelGroupPage)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(p => p.Master.Code)));
            Define(e => e.GroupingType).SetPropertyOrder(order++).SetGroup(levelGroupingGroup).SetPageToGroup(pg, levelGroupPage).SetEnumFlat();

            PropertyGroup exportPropertyGroup = new PropertyGroup(() => "Export Options", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), false, null));
            // Both export properties carry the "export-options" CSS class in addition to their
            // group.
            Define(e => e.FormatType).SetPropertyOrder(order++).SetGroup(exportPropertyGroup).SetPageToGroup(pg, exportGroupPage).SetEnumFlat().AddCssClasses("export-options");
            Define(e => e.SubPeriod).SetPropertyOrder(order++).SetGroup(exportPropertyGroup).SetPageToGroup(pg, exportGroupPage).SetEnumFlat().AddCssClasses("export-options");

            // Supplies seven responsive column settings, indexed 0 to 6, which the
            // SetResponsiveColumnSettingOrder calls below pick by position. Settings 3, 4 and 5
            // each add an EmptyColumnBootstrap that is non-zero only at lg (Col6, Col3 and Col4
            // respectively), so the extra spacing after a field appears only at that size.
            PropertyGroup premiumsPropertyGroup = new PropertyGroup(() => "Premiums", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new ResponsiveColumnSettings[] {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12),
                                             new EmptyColumnBootstrap(lg: BootstrapColumnWidth.Col6, md: BootstrapColumnWidth.Col0, sm: BootstrapColumnWidth.Col0, xs: BootstrapColumnWidth.Col0)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12),
                                             new EmptyColumnBootstrap(lg: BootstrapColumnWidth.Col3, md: BootstrapColumnWidth.Col0, sm: BootstrapColumnWidth.Col0, xs: BootstrapColumnWidth.Col0)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col2,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12),
                                             new EmptyColumnBootstrap(lg: BootstrapColumnWidth.Col4, md: BootstrapColumnWidth.Col0, sm: BootstrapColumnWidth.Col0, xs: BootstrapColumnWidth.Col0)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))}), string.Empty, false, false, "premiums-options");
            // The descriptor is kept in a variable because the dependency filter is attached in a
            // separate statement. AcPrm uses column setting 2, like most premium fields.
            PropertyMetadataDescriptor accountManagementMetadataDescriptor = Define(e => e.AcPrm).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(p => p.Master.Code))).SetResponsiveColumnSettingOrder(2);
            // The single tuple holds three property paths: the filter's RptCcy.Id, then
            // Account2Cash's Master.Currency.Id twice. It pairs the currency currently chosen in
            // RptCcy with each candidate account's master currency id.
            accountManagementMetadataDescriptor.SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> {
                new Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(PropertyPathInfo.Create((BankAccountAnalysisRptFilter e) => e.RptCcy.Id), PropertyPathInfo.Create((Account2Cash e) => e.Master.Currency.Id), PropertyPathInfo.Create((Account2Cash e) => e.Master.Currency.Id))});

            Define(e => e.PrmStatus).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.PostingMode).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetEnumFlat().SetResponsiveColumnSettingOrder(2);
            Define(e => e.ShowPostedPremiums).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            // The only field that uses setting 6, the last entry in the premiums array.
            Define(e => e.ShowIntPostedPremiums).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(6);
            // ToString("d") turns the TrxDirection value into its decimal integer text, and the
            // Equal filter on FlowSubcategory.Direction compares against that text. TDbCd offers
            // flow codes whose direction is Credit, while TCrCd below offers Debit; both use
            // setting 0.
            Define(e => e.TDbCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(0)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.TCrCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(0)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") } });
            Define(e => e.TBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(4);

            // From here the premium fields come in blocks: a flag, one or two flow-code lookups,
            // and a trailing Bd-suffixed field. The flag and the lookups use setting 2, and the
            // trailing field uses setting 3, 4 or 5.
            Define(e => e.CreditInterest).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            // CICd is filtered to Debit, while DICd, HOFCd, NUDCd, AMFCd and ComCd below are
            // filtered to Credit.
            Define(e => e.CICd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") } });
            Define(e => e.CIBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(3);

            Define(e => e.DebitInterest).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.DICd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.DIBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(3);

            Define(e => e.HighestOverdraftFee).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.HOFCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.HOFBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(3);

            Define(e => e.NotUsedFee).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.NUDCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.NUDBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(3);

            Define(e => e.AccountManagementFee).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.AMFCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.AMFBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(3);

            Define(e => e.Commissions).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.ComCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            // ComBd stays on setting 2, and the extra field ComPostingMode takes setting 5. This
            // makes the commissions block end on setting 5, like the reworking and anticipation
            // blocks.
            Define(e => e.ComBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.ComPostingMode).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetEnumFlat().SetResponsiveColumnSettingOrder(5);

            // The reworking, reworking-anticipation and anticipation blocks each have two lookups.
            // RwDCd, RwADCd and AntDCd are filtered to Credit, and RwCCd, RwACCd and AntCCd are
            // filtered to Debit.
            Define(e => e.Reworking).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.RwDCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.RwCCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") } });
            // Like RwABd and AntBd, this field takes setting 5, which adds the lg-only empty
            // column of Col3 after it.
            Define(e => e.RwBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(5);

            Define(e => e.ReworkingAnticipation).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.RwADCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.RwACCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") } });
            Define(e => e.RwABd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(5);

            Define(e => e.Anticipation).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2);
            Define(e => e.AntDCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Credit.ToString("d") } });
            Define(e => e.AntCCd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(2)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<FlowCode, int> { { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") } });
            Define(e => e.AntBd).SetPropertyOrder(order++).SetGroup(premiumsPropertyGroup).SetPageToGroup(pg, premiumPage).SetResponsiveColumnSettingOrder(5);
            // A second grid group with three column settings, indexed 0 to 2, used by Code,
            // Profile and IsDefault. Its properties are placed on the first page even though they
            // are defined last.
            PropertyGroup filterParameters = new PropertyGroup(() => "Filter Parameters", new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, new ResponsiveColumnSettings[] {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12))}), string.Empty, false, false, "filter-parameters");

            // Code, Profile and IsDefault take settings 0, 1 and 2 in turn. Their order values, 59
            // to 61, place them after every other field on the Filter page.
            Define(e => e.Code).SetPropertyOrder(order++).SetGroup(filterParameters).SetPageToGroup(pg, optionsPage).SetResponsiveColumnSettingOrder(0);
            // Profiles are shown by Code. The filter is passed as a lambda, so IocContainer
            // resolves IUserProfileRepository and reads the current user's profiles each time the
            // lambda is invoked, not once when this configuration runs.
            Define(e => e.Profile).SetPropertyOrder(order++).SetGroup(filterParameters).SetPageToGroup(pg, optionsPage).SetLookupDisplayProperty<MiroLin.Tech.BL.Users.UserProfile>(e => e.Code).SetResponsiveColumnSettingOrder(1)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
            Define(e => e.IsDefault).SetPropertyOrder(order++).SetGroup(filterParameters).SetPageToGroup(pg, optionsPage).SetResponsiveColumnSettingOrder(2);
            // These five are rendered as hidden inputs with displayValue false, so their values
            // travel with the form without being shown. They get no order value, group or page.
            Define(e => e.Id).SetHiddenInput(displayValue: false);
            Define(e => e.SelectBy).SetHiddenInput(displayValue: false);
            Define(e => e.OutputFormat).SetHiddenInput(displayValue: false);
            Define(e => e.EntityPath).SetHiddenInput(displayValue: false);
            Define(e => e.EntityPathSuffix).SetHiddenInput(displayValue: false);
            // SetToSkip leaves these four out of the generated form, unlike the hidden inputs
            // above, which are still rendered.
            Define(e => e.FromDate).SetToSkip();
            Define(e => e.ToDate).SetToSkip();
            Define(e => e.LayoutId).SetToSkip();
            Define(e => e.DefaultView).SetToSkip();
        }
    }
}

/*
 * Configures how the treasury filter's properties are shown in the portlet's filter form. The
 * filter type is DiTreasuryFilter. InitializeCustomDisplay builds one set of three responsive
 * column layouts and creates a property group from it under MiroLin.Tech.BL.SR.Code. It then
 * defines each filter property in turn, placing it in that group. The order of the Define calls,
 * together with the running localOrder counter, fixes the order in which the properties are
 * displayed.
 */
namespace RALRENEX.Web.Models.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
    using RALRENEX.BL.Data.Portlets.NetTreasury;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Only the base method InitializeCustomDisplay is overridden, and all property setup happens
    /// inside it.
    /// </summary>
    public class DiTreasuryFilterVmConfigurator : EntityProjectionSettingVmConfigurator<DiTreasuryFilter>
    {
        protected override void InitializeCustomDisplay()
        {
            // The three entries use identical widths: Col4, then Col6, then Col12, then Col12.
            // Every SetResponsiveColumnSettingOrder call below passes 0, 1 or 2, which matches the
            // three entries here.
            ResponsiveColumnSettings[] columnSettings = new[]
                                                        {
                                                            new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                                                            new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                                                            new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                                                        };

            // Every Define below passes this one group to SetGroup, so all filter properties share
            // a single group and a single column layout.
            var propertyGroupDate = ConfigureProperties(MiroLin.Tech.BL.SR.Code, columnSettings);

            // Numbering starts at 3, and each Define takes the current value through a
            // post-increment. Accounts therefore gets 3, Banks 4, Companies 5, and so on up to
            // LayoutId at 23. Inserting or moving a Define shifts the order of every property
            // after it.
            var localOrder = 3;

            #region Accounts

            // Accounts is the only property here that passes a lookup filter. The method group
            // GetEntityFilterParameterForAccs is handed over without being called, so it can be
            // invoked later to narrow the selectable accounts.
            Define<ISet<BRADEREX.GeneralSetup.BL.AccountBaseCompany>>(e => e.Accounts).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.BankAccounts).
                SetLookupPropertyFilters(DiTreasuryFilterHelper.GetEntityFilterParameterForAccs);

            #endregion

            #region Bank

            Define<ISet<BRADEREX.GeneralSetup.BL.Bank>>(e => e.Banks).
            SetPropertyOrder(localOrder++).
            SetResponsiveColumnSettingOrder(1).
            SetGroup(propertyGroupDate).
            SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Bank);

            #endregion

            #region Company

            Define<ISet<BRADEREX.GeneralSetup.BL.Company>>(e => e.Companies).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(2).
                SetGroup(propertyGroupDate).
                SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);

            // ConterParties and Intermediaries share the element type PartyBase2DI and differ only
            // in the property bound and the display name.
            Define<ISet<RALRENEX.BL.Setup.Parties.PartyBase2DI>>(e => e.ConterParties).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.ConterParties);

            Define<ISet<RALRENEX.BL.Setup.Parties.PartyBase2DI>>(e => e.Intermediaries).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(1).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.Intermediaries);

            Define<ISet<BRADEREX.GeneralSetup.BL.Currency>>(e => e.TrnCurrencies).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(2).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.Currency);

            #endregion

            #region DateFrom

            // DateFrom and DateTo are defined as strings rather than as date types.
            Define<string>(e => e.DateFrom).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.DateFrom);

            #endregion

            #region DateTo

            // Of the date fields, only DateTo adds the CSS class filter_datepicker_dateto. That
            // class marks the input so it can be selected apart from DateFrom.
            Define<string>(e => e.DateTo).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(1).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.DateTo).
                AddCssClasses("filter_datepicker_dateto");

            #endregion

            #region DateType

            // DateType, ViewType and Totalization each pass their own enum type to
            // SetDropDownListEntity, so each renders as a drop-down over that type. DateType sets
            // no display name.
            Define<BRADEREX.Cash.BL.Data.CPW.CashDateType>(x => x.DateType).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(2).
                SetGroup(propertyGroupDate).
                SetDropDownListEntity(typeof(BRADEREX.Cash.BL.Data.CPW.CashDateType));

            #endregion

            #region ViewType

            // ViewType also adds the CSS class filter_view_type.
            Define<TreasuryReportViewType>(x => x.ViewType).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDropDownListEntity(typeof(TreasuryReportViewType)).
                AddCssClasses("filter_view_type");

            #endregion

            #region Trn types

            // Categories is the only set property that calls SetKendoMultiSelect, which selects
            // the Kendo UI multi-select widget for it.
            Define<ISet<RALRENEX.BL.Setup.Transaction.DITransactionSubCategory>>(e => e.Categories).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(1).
                SetGroup(propertyGroupDate).
                SetKendoMultiSelect().
                SetDisplayName(RALRENEX.BL.SR.TrnTypes);

            #endregion

            #region Totalization
            // Here SetDropDownListEntity comes before SetGroup, whereas the other drop-down
            // properties call it after SetGroup. The chained calls each set a separate option.
            Define<TotalizationBy>(e => e.Totalization).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(2).
                SetDropDownListEntity(typeof(TotalizationBy)).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.Totalization);

            #endregion

            #region ReportCcy

            // ReportCcy and ReferenceCcy each bind a single Currency, unlike TrnCurrencies, which
            // is a set of currencies.
            Define<BRADEREX.GeneralSetup.BL.Currency>(e => e.ReportCcy).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.ReportCcy);

            #endregion

            #region ReferenceCcy

            Define<BRADEREX.GeneralSetup.BL.Currency>(e => e.ReferenceCcy).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(1).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.ReferenceCcy);

            #endregion

            #region QuotationPlace

            Define<BRADEREX.GeneralSetup.BL.QuotationPlace>(e => e.QuotationPlace).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(2).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.QuotationPlace);

            #endregion

            #region UseIntercoAccountBalance

            // The three balance flags are booleans that cycle through column slots 0, 1 and 2 in
            // turn.
            Define<bool>(e => e.UseIntercoAccountBalance).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.UseIntercoAccountBalance);

            #endregion

            #region UseBankAccountBalance

            Define<bool>(e => e.UseBankAccountBalance).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(1).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.UseBankAccountBalance);

            #endregion

            #region UseOutstandingBalance

            Define<bool>(e => e.UseOutstandingBalance).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(2).
                SetGroup(propertyGroupDate).
                SetDisplayName(RALRENEX.BL.SR.UseOutstandingBalance);

            #endregion

            #region SwitchToChart
            // SwitchToChart takes its display name from SR, while the other properties use
            // RALRENEX.BL.SR or BRADEREX.GeneralSetup.BL.SR.
            Define<bool>(e => e.SwitchToChart).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate).
                SetDisplayName(SR.SwitchToChart);

            #endregion

            #region DefaultView
            // DefaultView sets no display name and no drop-down entity. Like SwitchToChart before
            // it, it uses column slot 0, which breaks the 0, 1, 2 rotation.
            Define<DefaultViewType>(e => e.DefaultView).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(0).
                SetGroup(propertyGroupDate);
            #endregion

            #region LayoutId
            // LayoutId is a long, but SetDataType(DataType.Text) and SetFakeType(typeof(string))
            // configure it as text of type string. It takes slot 1 and the last order value, 23.
            Define<long>(e => e.LayoutId).
                SetDataType(DataType.Text).
                SetFakeType(typeof(string)).
                SetPropertyOrder(localOrder++).
                SetResponsiveColumnSettingOrder(1).
                SetGroup(propertyGroupDate);
            #endregion
        }
    }
}

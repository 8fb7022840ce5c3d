/*
 * Sets up how the outstanding-items filter view model is shown on screen. It first builds four
 * responsive column layouts and a property group from ConfigureProperties. It then defines each
 * filter property with a rising display order, that group, one of the layouts by index, a label,
 * and in some cases a widget, lookup filter or CSS classes. Most properties cycle through layouts
 * 0, 1 and 2, so they fill rows of three on wide screens.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System.Linq;
using System.Web;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using System.ComponentModel.DataAnnotations;
using RALRENEX.BL.Setup.Parties;

namespace RALRENEX.Web.Models.Portlets
{
    public class DiOutstandingFilterVmConfigurator : EntityProjectionSettingVmConfigurator<RALRENEX.BL.Data.Portlets.Outstanding.DiOutstandingFilter>
    {
        /// <summary>
        /// All layout work happens in this override, through chained calls on the builder that
        /// Define returns.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Layouts are picked by position through SetResponsiveColumnSettingOrder. Each of the
            // first three is Col4 at the widest breakpoint, so three fit in a row of twelve. Each
            // is Col6 at the next breakpoint and Col12 at the two smallest. The fourth pairs a
            // Col3 column with an empty Col6 spacer at the two widest breakpoints, and the spacer
            // is Col0 at the others.
            var responsiveColumnSettings = new[]
           {
                new ResponsiveColumnSettings (new ColumnBootstrap(BootstrapColumnWidth.Col4,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings (new ColumnBootstrap(BootstrapColumnWidth.Col4,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings (new ColumnBootstrap(BootstrapColumnWidth.Col4,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings (
                    new ColumnBootstrap(BootstrapColumnWidth.Col3,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col12,BootstrapColumnWidth.Col12),
                    new EmptyColumnBootstrap(BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col6,BootstrapColumnWidth.Col0,BootstrapColumnWidth.Col0)
                )
            };

            // The returned group is passed to every SetGroup call below.
            var group = ConfigureProperties(MiroLin.Tech.BL.SR.Code, responsiveColumnSettings);

            // Each later property uses ++index, so Companies gets 3, ConterParties 4, and so on up
            // to LayoutId at 26. Inserting a property with ++index shifts every property after it
            // up by one.
            int index = 3;

            Define(m => m.Companies).SetPropertyOrder(index).SetGroup(group).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.Company2DI);
            Define(m => m.ConterParties).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.CounterParty2DI);
            Define(m => m.Intermediaries).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.Intermediary);

            Define(m => m.Portfolios).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.Portfolio);
            Define(m => m.Folders).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.Folder);
            Define(m => m.TrnCurrencies).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.Currency);

            // The delegate calls the helper with true each time the framework asks for the account
            // lookup's filter parameters, rather than once here.
            Define(m => m.InitialAccs).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.InitialAccount)
            .SetLookupPropertyFilters(() =>
            {
                return DiOutstandingFilterHelper.GetEntityFilterParameterForAccs(true);
            });
            // Rate types, statuses, categories, subcategories and dimension use a Kendo
            // multi-select widget.
            Define(m => m.RateTypes).SetPropertyOrder(++index).SetKendoMultiSelect().SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.RateType);         // rate type
            Define(m => m.Statuses).SetPropertyOrder(++index).SetKendoMultiSelect().SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.Statuses);

            // The qf-ctgr and qf-sub-ctgr classes tag the category and subcategory inputs, so
            // markup or scripts can find them by class.
            Define(m => m.Categories).SetPropertyOrder(++index).SetKendoMultiSelect().SetGroup(group).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.Categories).AddCssClasses("qf-ctgr");
            Define(m => m.SubCategories).SetPropertyOrder(++index).SetKendoMultiSelect().SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.SubCategory).AddCssClasses("qf-sub-ctgr");           // trn subcategory
            // Dimension passes isRequired: false explicitly, while the other multi-selects keep
            // the default argument.
            Define(m => m.Dimension).SetPropertyOrder(++index).SetKendoMultiSelect(isRequired: false).SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.Dimension);     // dimension

            // ATDate is the only property here marked required.
            Define(m => m.ATDate).SetPropertyOrder(++index).SetRequired().SetGroup(group).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.ATDate);
            // All four trade start and end date inputs share the date-picker-for-trn class, and
            // each adds its own from or to class.
            Define(m => m.TrnStartDateFromDate).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.TrnStartDateFromDate).AddCssClasses("trn-start-date-from date-picker-for-trn");
            Define(m => m.TrnStartDateToDate).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.TrnStartDateToDate).AddCssClasses("trn-start-date-to date-picker-for-trn");
            // DefaultView gets no display name here, unlike its neighbours.
            Define(m => m.DefaultView).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(0); // default view
            Define(m => m.TrnEndDateFromDate).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.TrnEndDateFromDate).AddCssClasses("trn-end-date-from date-picker-for-trn");
            Define(m => m.TrnEndDateToDate).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.TrnEndDateToDate).AddCssClasses("trn-end-date-to date-picker-for-trn");

            Define(m => m.ReportCcy).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.ReportCcy);
            Define(m => m.ReferenceCcy).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.ReferenceCcy);
            Define(m => m.QuotationPlace).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.QuotationPlace);
            // SwitchToChart and UseIntercoAccsOnly both take layout 1 and leave the 0, 1, 2 cycle.
            // Their labels come from the unqualified SR, resolved through the usings rather than
            // RALRENEX.BL.SR.
            Define(m => m.SwitchToChart).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.SwitchToChart);
            Define(m => m.UseIntercoAccsOnly).SetPropertyOrder(++index).SetGroup(group).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.UseIntercoAccsOnly);

            // LayoutId is set as text with a fake type of string. It takes order 26 in layout 0.
            Define(m => m.LayoutId).SetDataType(DataType.Text).SetFakeType(typeof(string)).SetPropertyOrder(++index).SetResponsiveColumnSettingOrder(0).SetGroup(group);
        }
    }
}

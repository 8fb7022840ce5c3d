/*
 * Configures how the fields of a CreditLineReportFilter are laid out and labelled on a filter
 * form. Its one override, InitializeCustomDisplay, first builds four responsive column settings.
 * It passes them with a caption resource to ConfigureProperties to get a single property group. It
 * then takes the filter's properties one by one through fluent Define chains. Each chain gives a
 * property an order from a shared running counter, a column-setting index, the group and a
 * localized label, and some also get an editor, CSS classes, a required flag or hidden input. The
 * counter advances in statement order, so moving a Define line changes that field's order value.
 */
using Kendo.Mvc;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace RALRENEX.Web.Models.Portlets
{
#pragma warning disable
    /// <summary>
    /// The base configurator is closed over CreditLineReportFilter, so each Define lambda below is
    /// checked at compile time against that filter's members.
    /// </summary>
    public class CreditLineReportFilterViewModel : EntityProjectionSettingVmConfigurator<CreditLineReportFilter>
    {
        /// <summary>
        /// The method keeps no fields, so all of its layout state lives in the locals gs, group and
        /// index.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {

            // Four column settings, each given four Bootstrap widths. In the 12-unit Bootstrap
            // grid, Col3 is a quarter of a row, Col4 a third, Col6 half and Col12 the full row.
            // The first three entries are identical. The fourth starts narrower at Col3 and adds
            // an empty spacer column whose last two widths are Col0.
            var gs = new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings[]
                         {
                                new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col4,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
                                 new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col4,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
                                new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col4,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
                                new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ResponsiveColumnSettings(new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.ColumnBootstrap(
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col3,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12),
                                    new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.EmptyColumnBootstrap(
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col6,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col0,
                                                                                                     MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col0))
                         };

            // ConfigureProperties gets the caption resource and the layout array and returns the
            // group that every SetGroup call below receives, so all grouped filter fields share
            // that one group.
            var group = ConfigureProperties(MiroLin.Tech.BL.SR.Code, gs);
            // The order starts at 3 and rises by one for each chain that calls SetPropertyOrder.
            // Companies gets 3, TrxCodes 4, ConterParties 5, TrnCurrencies 6, and so on up to
            // LayoutId at 22.
            var index = 3;

            // Every SetResponsiveColumnSettingOrder call in this method passes 0, 1 or 2. No
            // property here passes 3.
            Define(e => e.Companies).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.Company2DI);
            Define(e => e.TrxCodes).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.TrxCodes);
            Define(e => e.ConterParties).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(1).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.CounterParty2DI);
            Define(e => e.TrnCurrencies).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(2).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.Currency);

            // Categories and SubCategories use a Kendo multi-select with the same arguments. Their
            // distinct CSS classes give page styles or scripts a separate selector for each.
            Define(e => e.Categories).SetPropertyOrder(index++).SetKendoMultiSelect(null, false, true).SetResponsiveColumnSettingOrder(0)
                .SetGroup(group).SetDisplayName(RALRENEX.BL.SR.Categories).AddCssClasses("qf-ctgr");
            Define(e => e.SubCategories).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(1).SetGroup(group)
                .SetKendoMultiSelect(null, false, true).SetDisplayName(RALRENEX.BL.SR.SubCategory).AddCssClasses("qf-sub-ctgr");

            // The four validity-period dates share the date-picker-for-trn class, plus one class
            // naming their own range end. They are interleaved: the two From fields take orders 9
            // and 10 with column index 0, ATDate takes 11, and the two To fields take 12 and 13
            // with index 1.
            Define(e => e.EndValidityPeriodFrom).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group)
                .SetDisplayName(RALRENEX.BL.SR.TrnEndDateFromDate).AddCssClasses("trn-end-date-from date-picker-for-trn");
            Define(e => e.StartValidityPeriodFrom).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group)
                .SetDisplayName(RALRENEX.BL.SR.TrnStartDateFromDate).AddCssClasses("trn-start-date-from date-picker-for-trn");

            // ATDate is the only field this method marks as required. The SetRequired call appears
            // both before and after its label in the same chain.
            Define(e => e.ATDate).SetRequired(true, false, null, null, null).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(2).SetGroup(group)
                .SetDisplayName(RALRENEX.BL.SR.ATDate).SetRequired(true, false, null, null, null);

            Define(e => e.EndValidityPeriodTo).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(1).SetGroup(group)
                .SetDisplayName(RALRENEX.BL.SR.TrnEndDateToDate).AddCssClasses("trn-end-date-to date-picker-for-trn");
            Define(e => e.StartValidityPeriodTo).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(1).SetGroup(group)
                .SetDisplayName(RALRENEX.BL.SR.TrnStartDateToDate).AddCssClasses("trn-start-date-to date-picker-for-trn");

            // DefaultView is hidden and gets no order, no column index and no group. The counter
            // is not advanced here, so SwitchToChart takes 14.
            Define(e => e.DefaultView).SetHiddenInput(false, true);

            // This label comes from the unqualified SR, resolved through the enclosing namespaces
            // and usings. Every other label in the method comes from RALRENEX.BL.SR.
            Define(e => e.SwitchToChart).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(1).SetGroup(group).SetDisplayName(SR.SwitchToChart);

            // ReferenceCcy, QuotationPlace and ReportCcy take consecutive orders 15, 16 and 17,
            // and all three use column index 2.
            Define(e => e.ReferenceCcy).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(2).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.ReferenceCcy);
            Define(e => e.QuotationPlace).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(2).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.QuotationPlace);
            Define(e => e.ReportCcy).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(2).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.ReportCcy);

            // DisplayDetails takes order 18 and column index 0.
            Define(e => e.DisplayDetails).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group).SetDisplayName(RALRENEX.BL.SR.DisplayDetails);

            // ViewType, Totalization and FilterType get no display name in this method. ViewType
            // takes order 19 with column index 1.
            Define(e => e.ViewType).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(1).SetGroup(group);
            // Totalization is hidden like DefaultView, but unlike it still takes order 20, column
            // index 2 and the group.
            Define(e => e.Totalization).SetPropertyOrder(index++).SetHiddenInput(false, true).SetResponsiveColumnSettingOrder(2).SetGroup(group);

            // FilterType takes order 21 with column index 0.
            Define(e => e.FilterType).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group);
            
            // LayoutId is given the Text data type and presented as a string through SetFakeType,
            // whatever its declared type. It takes the last order, 22.
            Define(e => e.LayoutId).SetDataType(DataType.Text).SetFakeType(typeof(string)).SetPropertyOrder(index++).SetResponsiveColumnSettingOrder(0).SetGroup(group);
            
        }


    }

}

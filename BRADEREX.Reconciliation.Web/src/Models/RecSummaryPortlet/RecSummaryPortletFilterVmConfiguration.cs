/*
 * Sets up how the filter form of the reconciliation summary portlet is laid out and labelled. It
 * builds four responsive column layouts and passes them with a code resource string to
 * ConfigureProperties, which returns the group used below. Each filter property is then defined in
 * turn and placed in that group with a property order, a running layout position and, for most
 * fields, a localized caption from SR.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    public class RecSummaryPortletFilterVmConfiguration : EntityProjectionSettingVmConfigurator<RecSummaryPortletFilter>
    {
        protected override void InitializeCustomDisplay()
        {

            // Each entry gives four widths on the 12-column Bootstrap grid. The first two entries
            // take a quarter and then a half at the first two sizes. The third takes a half at
            // both. The fourth pairs a quarter-width column with an empty spacer that is half wide
            // at the first two sizes and zero at the last two.
            var groupSettings = new[]
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12), new EmptyColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0))
            };

            // Every property defined below is assigned to this single group, so all filter fields
            // appear together.
            var commonGridTab = ConfigureProperties(MiroLin.Tech.BL.SR.Code, groupSettings);

            // The counter starts at 3, and the expression responsiveColumnOrder += 1 yields the
            // updated value. So Accounts gets 3, Companies 4 and ReportDate 5, on up to LayoutId
            // at 14. Inserting a line shifts the position of every field after it by one.
            var responsiveColumnOrder = 3;
            Define(e => e.Accounts).SetPropertyOrder(0).SetResponsiveColumnSettingOrder(responsiveColumnOrder).SetGroup(commonGridTab).SetDisplayName(SR.Accounts);
            Define(e => e.Companies).SetPropertyOrder(0).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.Companies);
            // ReportDate is the only field marked required in this configuration.
            Define(e => e.ReportDate).SetRequired().SetPropertyOrder(0).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.ReportDate);
            // Property order values are shared rather than unique. Accounts, Companies,
            // ReportDate, HideEntries, DefaultView and LayoutId use 0, Status, ReportBy and
            // SubtotalBy use 1, and the three currency and place fields use 2.
            Define(e => e.Status).SetPropertyOrder(1).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.Status);
            Define(e => e.ReportBy).SetPropertyOrder(1).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.ReportBy);
            Define(e => e.SubtotalBy).SetPropertyOrder(1).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.SubtotalBy);
            Define(e => e.Ccy).SetPropertyOrder(2).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.ReportCurrency);
            Define(e => e.RefCcy).SetPropertyOrder(2).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.ReferenceCurrency);
            Define(e => e.Qp).SetPropertyOrder(2).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.QuatationPlace);
            Define(e => e.HideEntries).SetPropertyOrder(0).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDisplayName(SR.HideEntries);
            // Unlike the other fields, DefaultView gets no display name here.
            Define(e => e.DefaultView).SetPropertyOrder(0).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab);
            // LayoutId is presented as a plain text field: its data type is set to Text and it is
            // treated as a string, whatever its declared type.
            Define(e => e.LayoutId).SetPropertyOrder(0).SetResponsiveColumnSettingOrder(responsiveColumnOrder += 1).SetGroup(commonGridTab).SetDataType(System.ComponentModel.DataAnnotations.DataType.Text).SetFakeType(typeof(string));
        }
    }
}

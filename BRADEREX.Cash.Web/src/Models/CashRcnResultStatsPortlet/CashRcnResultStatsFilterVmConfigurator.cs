/*
 * Configures how the fields of a CashRcnResultStatsFilter are placed and labelled in a filter
 * form. InitializeCustomDisplay builds four responsive column settings and turns them into one
 * property group. It then defines each filter property in turn, giving it a position, the index of
 * the column setting it uses, that shared group and usually a display label. Positions come from
 * one counter that increases by one per property, so the order of the Define calls is the order of
 * the fields.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using Account2Cash = BRADEREX.Cash.BL.Setup.Account2Cash;
using DataSR = MiroLin.Tech.BL.SR;

namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet
{
    /// <summary>
    /// Only display metadata is set here; the filtered entity type comes from the generic argument
    /// of the base configurator.
    /// </summary>
    public class CashRcnResultStatsFilterVmConfigurator : EntityProjectionSettingVmConfigurator<CashRcnResultStatsFilter>
    {
        protected override void InitializeCustomDisplay()
        {
            // Properties pick one of these four by index through SetResponsiveColumnSettingOrder.
            // Entries 0 and 1 take Col3 at the first width and then Col6, Col12 and Col12. Entry 2
            // starts wider at Col6. Entry 3 pairs a Col3 column with an empty spacer that shrinks
            // to Col0 at the last two widths. Only indexes 0 and 2 are used below.
            ResponsiveColumnSettings[] columnSettings =
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12), new EmptyColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0))
            };

            // Every property below joins this single group, so they all share the column settings
            // passed here.
            PropertyGroup filterColumnProps1 = ConfigureProperties(DataSR.Code, columnSettings);
            // The counter starts at 3 and each later property pre-increments it. So Banks gets 3,
            // Companies 4, and the fifteenth property, LayoutId, gets 17. Inserting a Define call
            // shifts every later position by one.
            var columnOrder = 3;
            Define(e => e.Banks)
                .SetPropertyOrder(columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.Banks);

            // Companies is the only property given a lookup display path, so its choices show
            // Company.Description.
            Define(e => e.Companies)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetLookupDisplayProperty(new PropertyPathInfo((Company e) => e.Description))
                .SetDisplayName(BL.SR.Companies);

            Define(e => e.BTCs)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.BTC);

            Define(e => e.Processes)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.Processes);

            // Accounts, Branches and Rules use entry 2, the wider column, while all other
            // properties use entry 0.
            Define(e => e.Accounts)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(2)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.Accounts);

            Define(e => e.Branches)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(2)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.BankBranches);

            Define(e => e.Rules)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(2)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.Rule);

            Define(e => e.DateFilterType)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.DateFilterType);

            Define(e => e.Period)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.RcnResPeriod);

            // DateFrom and DateTo are the only required properties. Both are marked DataType.Date,
            // which is a date with no time part.
            Define(e => e.DateFrom)
                .SetRequired()
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date)
                .SetDisplayName(DataSR.FromDate);

            Define(e => e.DateTo)
                .SetRequired()
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date)
                .SetDisplayName(DataSR.ToDate);

            Define(e => e.DimentionForStats)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(BL.SR.DimentionForStats);

            // This label comes from SR, not from BL.SR like most of the others.
            Define(e => e.HideFieldsWithNoData)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1)
                .SetDisplayName(SR.HideAccsWithNoData);

            // DefaultView is the first of two properties given no display name here.
            Define(e => e.DefaultView)
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1);

            // LayoutId is the second. It is marked as text and given string as its fake type, so
            // the form treats it as a string field.
            Define(e => e.LayoutId)
                .SetDataType(DataType.Text)
                .SetFakeType(typeof(string))
                .SetPropertyOrder(++columnOrder)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(filterColumnProps1);
        }
    }
}

/*
 * Lays out the fields of the stats-by-date filter on its edit card. InitializeCustomDisplay builds
 * four responsive column slots and passes them, with a group code, to ConfigureProperties. It then
 * defines each filter field with the next number from a shared counter, a slot index and the
 * returned group. The order of the Define calls is therefore the display order of the fields. Some
 * fields also get a caption, a lookup display path, a required flag or a data type.
 */
namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet
{
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using System;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL;
    using BRADEREX.Reconciliation.BL.Data.Portlets;
    using BRADEREX.Reconciliation.BL.Setup;
    using MiroLin.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using ALRIMEX.Web.Main.Models.FilterGridModel;

    public class RcnStatsByDateFilterVmConfigurator : EntityProjectionSettingVmConfigurator<RcnStatsByDateFilter>
    {
        /// <summary>
        /// Each Define returns a builder whose setters chain. Every index passed to
        /// SetResponsiveColumnSettingOrder must fall within the four entries of cardColumnSettings.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Four responsive column slots; each Define below picks one by index (0 to 3).
            var cardColumnSettings = new[]
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6 ,BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12),
                                             new EmptyColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0)),
            };

            // Every Define below attaches its field to this returned group, so all filter fields
            // share one card section.
            var group = ConfigureProperties(MiroLin.Tech.BL.SR.Code, cardColumnSettings);
            // Property order starts at 3, leaving orders below it to whatever ConfigureProperties
            // places in the group.
            var idx = 3;

            // Tracing idx gives Branches 3, Banks 4, Companies 5, Accounts 6, BTCs 7, Users 8,
            // DateFilterType 9, DateStep 10, DateFrom 11, DateTo 12, DefaultView 13 and LayoutId
            // 14.
            Define(e => e.Branches).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(0).SetGroup(group);
            // Slot 1 has the same widths as slot 0: Col3, then Col6, then Col12 twice.
            Define(e => e.Banks).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(1).SetGroup(group);
            // Company lookups show the master description instead of the default display property.
            Define(e => e.Companies)
                .SetPropertyOrder(idx++)
                .SetResponsiveColumnSettingOrder(2)
                .SetGroup(group)
                .SetLookupDisplayProperty(new PropertyPathInfo((System.Linq.Expressions.Expression<Func<Company2Rec, object>>)(e => e.Master.Description)))
                .SetDisplayName(BRADEREX.Reconciliation.BL.SR.Company);

            // Slot indices restart at 0 here, so Accounts, BTCs and Users reuse the widths of
            // Branches, Banks and Companies in a new row.
            Define(e => e.Accounts).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(0).SetGroup(group).SetDisplayName(BRADEREX.Reconciliation.BL.SR.Account2Rec);
            Define(e => e.BTCs).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(1).SetGroup(group).SetDisplayName(BRADEREX.Reconciliation.BL.SR.RecBTC);
            Define(e => e.Users).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(2).SetGroup(group);
            // DateFilterType starts the next run of slots at index 0.
            Define(e => e.DateFilterType).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(0).SetGroup(group);
            // DateStep and the two date bounds below all use slot 1.
            Define(e => e.DateStep).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(1).SetGroup(group);
            // Both ends of the date range are required and edited as plain dates, so a preset can
            // never be saved with an open range.
            Define(e => e.DateFrom).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(1).SetGroup(group).SetRequired().SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);
            // DateTo takes order 12 and must stay after DateFrom to keep the range fields
            // adjacent.
            Define(e => e.DateTo).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(1).SetGroup(group).SetRequired().SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);
            // DefaultView takes order 13, and slot 0 starts another row before LayoutId.
            Define(e => e.DefaultView).SetPropertyOrder(idx++).SetResponsiveColumnSettingOrder(0).SetGroup(group);
            // LayoutId is the last field, so idx is read without incrementing; it is edited as
            // text through a fake string type.
            Define(e => e.LayoutId).SetPropertyOrder(idx).SetResponsiveColumnSettingOrder(1).SetGroup(group).SetDataType(System.ComponentModel.DataAnnotations.DataType.Text).SetFakeType(typeof (string));
        }
    }
}

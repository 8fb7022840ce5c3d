/*
 * Sets up the edit form for a CashRcnStatsByDateFilter. Four responsive column layouts are built,
 * and ConfigureProperties turns them into a main property group. Each filter property is then
 * placed into that group with a running display order and a responsive column slot. Some
 * properties also get a label, a required flag or a data type.
 */
namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class CashRcnStatsByDateFilterVmConfigurator : EntityProjectionSettingVmConfigurator<CashRcnStatsByDateFilter>
    {
        protected override void InitializeCustomDisplay()
        {
            // Each entry gives column widths across four breakpoints, and every entry collapses to
            // Col12 at the last two widths, so fields stack full width there. The first two
            // entries start at Col3 and the third at Col6. The fourth pairs a Col3 column with an
            // EmptyColumnBootstrap spacer that is Col6 at the first two widths and Col0 at the
            // last two.
            var responseSettings = new[] {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12), new EmptyColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0))};

            // The group returned here is the one every Define below attaches to through SetGroup.
            var mainPropertyGroup = ConfigureProperties(MiroLin.Tech.BL.SR.Code, responseSettings);

            // Orders are handed out by pre-increment, so Branches takes 3, Banks 4, and so on up
            // to LayoutId at 14. With post-increment, Branches and Banks would both get order 3.
            var groupRowIndex = 3;

            // The values passed to SetResponsiveColumnSettingOrder cycle through 0, 1, 2 across
            // the set-valued properties, from Branches through Users.
            Define<ISet<BankBranch>>(e => e.Branches)
                .SetPropertyOrder(groupRowIndex)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(mainPropertyGroup);

            Define<ISet<Bank>>(e => e.Banks)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(mainPropertyGroup);

            Define<ISet<Company>>(e => e.Companies)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(2)
                .SetGroup(mainPropertyGroup);

            // Accounts and BTCs get explicit display names from the BRADEREX.Cash.BL.SR resources;
            // no other property here calls SetDisplayName.
            Define<ISet<Account2Cash>>(e => e.Accounts)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(mainPropertyGroup)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Account2Cash);

            Define<ISet<BnkStatementType>>(e => e.BTCs)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(mainPropertyGroup)
                .SetDisplayName(BRADEREX.Cash.BL.SR.BTC);

            Define<ISet<User>>(e => e.Users)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(2)
                .SetGroup(mainPropertyGroup);

            Define(e => e.DateFilterType)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(mainPropertyGroup);

            Define(e => e.DateStep)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(mainPropertyGroup);

            // DateFrom and DateTo are both marked required and shown as dates, and both reuse slot
            // 1 like DateStep.
            Define(e => e.DateFrom)
                .SetRequired(true)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(mainPropertyGroup)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);

            Define(e => e.DateTo)
                .SetRequired(true)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(mainPropertyGroup)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);

            Define(e => e.DefaultView)
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(mainPropertyGroup);

            // LayoutId is presented as plain text, with a string fake type alongside the Text data
            // type.
            Define(e => e.LayoutId)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Text)
                .SetFakeType(typeof(string))
                .SetPropertyOrder(++groupRowIndex)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(mainPropertyGroup);
        }
    }
}

/*
 * Lays out the card for the reconciliation-process parameters view model. Properties of the
 * wrapped entity go, in the order they are defined, onto two pages of one page group: a general
 * page and a processes page with a table of child process rows. Child-row fields share a
 * responsive grid group, several properties are hidden, and the action buttons sit at the bottom.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main;


namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnProcessParamsViewModelConfigurator : ViewModelConfigurator<CashRcnProcessParamsVM,
        long>
    {
        /// <summary>
        /// Runs the base setup first. The order of the DefineOrdered and DefineOrderedChildItem
        /// calls below is the display order, so moving a block moves the field.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            PageGroup group = new PageGroup();

            // Page positions come from post-incrementing this counter: General gets 0 and
            // Processes gets 1. Only General is marked selected, so it opens first.
            int orderInPage = 0;

            Page generalPage = new Page(() => ALRIMEX.Web.Main.SR.General, orderInPage++, selected: true);
            Page processesPage = new Page(() => MiroLin.Tech.BL.SR.Processes, orderInPage++);

            // One property group, captioned with the General resource, holds Description, Notes,
            // Accounts, Companies, BankBranches and Banks on the general page.
            var base64EncodedImageGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General);

            this.DefineOrdered(e => e.Entity.Description)
                .SetGroup(base64EncodedImageGroup)
                .SetPageToGroup(group, generalPage);

            this.DefineOrdered(e => e.Entity.Notes)
                .SetGroup(base64EncodedImageGroup)
                .SetKendoEditor()
                .SetPageToGroup(group, generalPage);

            this.DefineOrdered(e => e.Entity.Accounts)
                .SetGroup(base64EncodedImageGroup)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Accounts)
                .SetPageToGroup(group, generalPage);

            this.DefineOrdered(e => e.Entity.Companies)
                .SetGroup(base64EncodedImageGroup)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Companies)
                .SetPageToGroup(group, generalPage);

            this.DefineOrdered(e => e.Entity.BankBranches)
                .SetGroup(base64EncodedImageGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BankBranch>(bb => bb.Description)
                .SetDisplayName(BRADEREX.Cash.BL.SR.BankBranches)
                .SetPageToGroup(group, generalPage);

            this.DefineOrdered(e => e.Entity.Banks)
                .SetGroup(base64EncodedImageGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Bank>(bb => bb.Description)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Banks)
                .SetPageToGroup(group, generalPage);

            // ProcessesO is shown as a table on the processes page. The DefineOrderedChildItem
            // calls that follow set up its row fields.
            this.DefineOrdered(e => e.Entity.ProcessesO)
                .SetCustomType(CustomType.Table)
                .SetPageToGroup(group, processesPage);

            // The Owner back-reference on each child row is skipped, so the parent link is not
            // shown as a row field.
            this.DefineOrderedChildItem(e => e.Entity.ProcessesO, r => r.Owner)
                .SetPageToGroup(group, processesPage)
                .SetToSkip();

            {
                // Slot index into the column settings below. Order takes i = 0 and Process takes
                // ++i = 1.
                int i = 0;

                // Two column settings for the grid group. In the first size argument the slots are
                // 5 and 7 wide, which fill a 12-column Bootstrap row side by side. In the other
                // three arguments both are 12, so each field takes a full row there.
                var responsiveColumnSettings = new ResponsiveColumnSettings[]
                {
                    new ResponsiveColumnSettings(new ColumnBootstrap(
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col5,
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12)),
                    new ResponsiveColumnSettings(new ColumnBootstrap(
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col7,
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12,
                        MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes.BootstrapColumnWidth.Col12))
                };

                this.DefineOrdered(e => e.Entity.ReconciliationDateFormula)
                    .SetToSkip();

                // Group with no caption whose responsive grid layout uses the two column settings.
                // Each child field that joins it gets its width from its slot order.
                PropertyGroup group2 = new PropertyGroup((Func<string>)null, new FullResponsiveGridLayoutBuilder(
                        new PropertiesLayoutBuilder(null, true), true, null,
                        responsiveColumnSettings),
                    panelCustomClass: "bottom-0");

                this.DefineOrderedChildItem(e => e.Entity.ProcessesO, r => r.Order)
                    .SetGroup(group2)
                    .SetResponsiveColumnSettingOrder(i)
                    .SetPageToGroup(group, processesPage);

                // Process is a single-select lookup over CashRcnProcess, shown as code and
                // description. For example, Code P1 and Description Daily display as "P1 - Daily".
                // The initialised paths pair the row's Process.Id with the lookup's Id and
                // Description.
                this.DefineOrderedChildItem(e => e.Entity.ProcessesO, r => r.Process)
                    .SetSingleSelectLookup(typeof(CashRcnProcess), true)
                    .SetLookupDisplayProperty("{0} - {1}",
                        new PropertyPathInfo((Expression<Func<CashRcnProcess, string>>)(e => e.Code)),
                        new PropertyPathInfo((Expression<Func<CashRcnProcess, string>>)(e => e.Description)))
                    .SetInitialisedProperties(
                        new PropertyPathInfo((Expression<Func<CashRcnProcess2Params, long>>)(e => e.Process.Id)),
                        new PropertyPathInfo((Expression<Func<CashRcnProcess, long>>)(e => e.Id)),
                        new PropertyPathInfo((Expression<Func<CashRcnProcess, string>>)(e => e.Description)))
                    .SetGroup(group2)
                    .SetResponsiveColumnSettingOrder(++i)
                    .SetPageToGroup(group, processesPage);

                // Id is kept as a hidden input, so an existing row keeps its identity when the
                // form posts back while staying out of view.
                this.DefineOrderedChildItem(e => e.Entity.ProcessesO, r => r.Id)
                    .SetHiddenInput()
                    .SetPageToGroup(group, processesPage);

                this.DefineOrderedChildItem(e => e.Entity.ProcessesO, r => r.ActualParamValues)
                    .SetPageToGroup(group, processesPage)
                    .SetHiddenInput()
                    .SetToSkip();
            }

            // Processes, Owner, Default and WithExtenders are left off the card. The user edits
            // the rows through ProcessesO.
            this.Define(e => e.Entity.Processes)
                .SetToSkip();

            this.Define(e => e.Entity.Owner)
                .SetToSkip();

            this.Define(e => e.Entity.Default)
                .SetToSkip();

            this.Define(e => e.Entity.WithExtenders)
                .SetToSkip();
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if(model == null) throw new System.ArgumentNullException(nameof(model));

            base.InitializeActions(model, customAvailability);
            // Runs after the base call, so the bottom placement applies to the model the base has
            // already filled.
            model.SetPanelPlacement(ActionPanelPlacement.Bottom);
        }
    }
}

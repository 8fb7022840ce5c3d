/*
 * Sets up the edit card for reconciliation process parameters. InitializeCustomDisplay registers
 * the entity's properties one by one, giving each a property group and one of two pages inside a
 * single page group. The first page holds the descriptive fields and the account, company, bank
 * and branch lookups. The second holds a required date formula and a table of child process rows,
 * each row laid out in a two-column responsive grid. InitializeActions then places the card's
 * action panel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Validation;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using ALRIMEX.Web.Main;
using MiroLin.Tools;
using MiroLin.Tech.BL;
namespace BRADEREX.Reconciliation.Web.Models
{    
    public class RcnProcessParamsViewModelConfigurator : ViewModelConfigurator<RcnProcessParamsVM, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs before the definitions below are added on top of it.
            base.InitializeCustomDisplay();
            PageGroup pageGroup1 = new PageGroup(0);
            // The post-increment numbers the pages in the order they are built, so page1 gets
            // index 0 and page2 gets index 1.
            int page1IndexCounter = 0;
            Page page1 = new Page(() => ALRIMEX.Web.Main.SR.General, page1IndexCounter++);
            Page page2 = new Page(() => MiroLin.Tech.BL.SR.Processes, page1IndexCounter++);
            PropertyGroup propertyGroup1 = new PropertyGroup(() => ALRIMEX.Web.Main.SR.General);

            // The first six definitions share propertyGroup1 and page1, which together form the
            // General section of the card.
            DefineOrdered(c => c.Entity.Description)
            .SetGroup(propertyGroup1)
            .SetPageToGroup(pageGroup1, page1);
            DefineOrdered(c => c.Entity.Notes)
            .SetGroup(propertyGroup1)
            .SetKendoEditor()
            .SetPageToGroup(pageGroup1, page1);
            DefineOrdered(c => c.Entity.Accounts)
            .SetGroup(propertyGroup1)
            .SetDisplayName(BRADEREX.Reconciliation.BL.SR.Accounts)
            .SetPageToGroup(pageGroup1, page1);
            DefineOrdered(c => c.Entity.Companies)
            .SetGroup(propertyGroup1)
            .SetDisplayName(BRADEREX.Reconciliation.BL.SR.Companies)
            .SetPageToGroup(pageGroup1, page1);
            // Branches and banks use a lookup that displays each entity's Description.
            DefineOrdered(c => c.Entity.BankBranches)
            .SetGroup(propertyGroup1)
            .SetLookupDisplayProperty<BankBranch>(e => e.Description)
            .SetDisplayName(BRADEREX.Reconciliation.BL.SR.BankBranches)
            .SetPageToGroup(pageGroup1, page1);
            DefineOrdered(c => c.Entity.Banks)
            .SetGroup(propertyGroup1)
            .SetLookupDisplayProperty<Bank>(e => e.Description)
            .SetDisplayName(BRADEREX.Reconciliation.BL.SR.Banks)
            .SetPageToGroup(pageGroup1, page1);
            // ProcessesO is shown on the second page as a table, and its row columns are defined
            // by the child-item calls that follow.
            DefineOrdered(c => c.Entity.ProcessesO)
            .SetPageToGroup(pageGroup1, page2)
            .SetCustomType(CustomType.Table, true, false);
            // The Owner back-reference from each row to its parent parameters is registered on
            // page2 but marked to skip.
            DefineOrderedChildItem<RcnProcess2Params, RcnProcessParams>(c => c.Entity.ProcessesO, p => p.Owner)
            .SetPageToGroup(pageGroup1, page2)
            .SetToSkip();
            // Two column settings split the first width argument 5 + 7 = 12 Bootstrap columns, so
            // two fields sit side by side. Under the other three width arguments each column is 12
            // wide, so the fields stack instead.
            ResponsiveColumnSettings[] responsiveColumnSettings = new ResponsiveColumnSettings[]
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col5, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col7, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
            };
            // This counter is passed without incrementing, so the date formula gets column order
            // 0.
            int res1ResponsiveColumnOrderCounter = 0;
            // The group has no title and uses the shared two-column settings; propertyGroup3 is
            // built the same way for the row fields.
            PropertyGroup propertyGroup2 = new PropertyGroup(null, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, responsiveColumnSettings), string.Empty, false, false, "bottom-0");

            DefineOrdered(c => c.Entity.ReconciliationDateFormula)
            .SetGroup(propertyGroup2)
            .SetDisplayName(BRADEREX.Reconciliation.BL.SR.GeneralReconciliationDate)
            .SetResponsiveColumnSettingOrder(res1ResponsiveColumnOrderCounter)
            .SetRequired()
            .SetPageToGroup(pageGroup1, page2);
            // The post-increments give Order column order 0 and Process column order 1, which
            // places them in the 5-wide and 7-wide columns respectively.
            int innerRes1InnerResponsiveColumnOrderCounter = 0;
            PropertyGroup propertyGroup3 = new PropertyGroup(null, new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, responsiveColumnSettings), string.Empty, false, false, "bottom-0");
            DefineOrderedChildItem<RcnProcess2Params, int>(c => c.Entity.ProcessesO, r => r.Order)
            .SetGroup(propertyGroup3)
            .SetResponsiveColumnSettingOrder(innerRes1InnerResponsiveColumnOrderCounter++)
            .SetPageToGroup(pageGroup1, page2);
            // Rows show the process as "{0} - {1}" of Code and Description; for example, Code "P1"
            // and Description "Daily" appear as "P1 - Daily". The lookup is single-select over
            // RcnProcess, and the initialised properties link the row's Process.Id to the chosen
            // process's Id and Description.
            DefineOrderedChildItem<RcnProcess2Params, RcnProcess>(c => c.Entity.ProcessesO, r => r.Process)
            .SetGroup(propertyGroup3)
            .SetLookupDisplayProperty("{0} - {1}",
                new PropertyPathInfo((Expression<Func<RcnProcess, string>>)(e => e.Code)),
                new PropertyPathInfo((Expression<Func<RcnProcess, string>>)(e => e.Description)))
            .SetResponsiveColumnSettingOrder(innerRes1InnerResponsiveColumnOrderCounter++)
            .SetPageToGroup(pageGroup1, page2)
            .SetInitialisedProperties(
                new PropertyPathInfo((Expression<Func<RcnProcess2Params, long>>)(r => r.Process.Id)),
                new PropertyPathInfo((Expression<Func<RcnProcess, long>>)(e => e.Id)),
                new PropertyPathInfo((Expression<Func<RcnProcess, string>>)(e => e.Description)))
            .SetSingleSelectLookup(typeof(RcnProcess), true);
            // The row Id travels as a hidden input so each posted row keeps its identity.
            DefineOrderedChildItem<RcnProcess2Params, Int64>(c => c.Entity.ProcessesO, r => r.Id)
            .SetHiddenInput()
            .SetPageToGroup(pageGroup1, page2);
            // Parameter values per row are hidden and skipped, so they are not laid out on this
            // card.
            DefineOrderedChildItem<RcnProcess2Params, IDictionary<String, String>>(c => c.Entity.ProcessesO, r => r.ActualParamValues)
            .SetPageToGroup(pageGroup1, page2)
            .SetHiddenInput()
            .SetToSkip();

            // These members are declared only so they can be skipped.
            Define(c => c.Entity.Processes)
            .SetToSkip();
            Define(c => c.Entity.Owner)
            .SetToSkip();
            Define(c => c.Entity.Default)
            .SetToSkip();
            Define(c => c.Entity.WithExtenders)
            .SetToSkip();
        }

        /// <summary>
        /// A null model is rejected before the base action setup runs. After that, the action panel
        /// is set to appear in both positions.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            base.InitializeActions(model, customAvailability);
            model.SetPanelPlacement(ActionPanelPlacement.Both);
        }
    }
}

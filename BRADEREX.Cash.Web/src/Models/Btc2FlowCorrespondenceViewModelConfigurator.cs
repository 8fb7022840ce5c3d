/*
 * Configures how the correspondence view model is displayed and edited: its caption comes from the
 * entity's Code, and its tabbed layout is built in InitializeCustomDisplay. That method runs the
 * base setup first, then creates one page group with three pages, puts Code and Description on the
 * first page, and renders each of the two correspondence collections as a table on its own page.
 * Each table's columns are split into panel groups. Each group's grid builder takes one column
 * setting per property, and the property picks its setting by an order index that restarts at 0
 * for every group. The closing block hides members that neither the entity nor a given table
 * should show.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.BL;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using BRADEREX.Cash.Web.Controllers;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using BRADEREX.Cash.Web.Models;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Keyed by long. Every display rule beyond the caption is defined in the
    /// InitializeCustomDisplay override.
    /// </summary>
    public class Btc2FlowCorrespondenceViewModelConfigurator
        : ViewModelConfigurator<Btc2FlowCorrespondenceVM, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The selector points at the entity's Code and is passed with the object to the base
            // helper, so the caption id is read from Code.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs before any of the definitions below are added.
            base.InitializeCustomDisplay();

            // The prefix increments give the page indices: General is 0, the
            // generation-and-reconciliation page is 1, and the reconciliation-only page is 2. All
            // three pages belong to page group sw1 (id 0), so every SetPageToGroup call below
            // pairs sw1 with one of these pages.
            int pageNumber = 0;
            var sw1 = new PageGroup(0);
            var page1 = new Page(() => SR.GeneralTab, pageNumber);
            var page2 = new Page(() => SR.GenerationAndReconciliationCorrespondences, ++pageNumber);
            var page3 = new Page(() => SR.ReconciliationOnlyCorrespondences, ++pageNumber);


            // Header group for the general page; Code and Description are the only members placed
            // in it.
            PropertyGroup gr1 = new PropertyGroup(null, false, string.Empty);
            DefineOrdered(x => x.Entity.Code).SetGroup(gr1).SetPageToGroup(sw1, page1);
            DefineOrdered(x => x.Entity.Description).SetGroup(gr1).SetPageToGroup(sw1, page1);

            var _12_12_6 = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2, 0);

            // Row group for the identity, map and grouping-type columns, shared by both tables,
            // with the bottom-0 panel class.
            PropertyGroup gr1_1 = new PropertyGroup(null, _12_12_6, panelCustomClass: "bottom-0");

            // The setup group's column settings hold one entry per property, in order. Entries 0
            // and 1 reuse _12_12_6_col, and entry 2 is _12_12_6_col2, which has the same widths
            // but is a separate instance.
            ResponsiveColumnSettings _12_12_6_col = new ResponsiveColumnSettings(new ColumnBootstrap(
                BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12,
                BootstrapColumnWidth.Col12));
            ResponsiveColumnSettings _12_12_6_col2 = new ResponsiveColumnSettings(new ColumnBootstrap(
                BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12,
                BootstrapColumnWidth.Col12));
            
            
            
            ResponsiveColumnSettings[] _12_12_6_tempBootstrapColsCal1 = new ResponsiveColumnSettings[] { _12_12_6_col, _12_12_6_col, _12_12_6_col2 };
            var _12_12_6_cal1 = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, _12_12_6_tempBootstrapColsCal1);

            // Holds ApplicableInGen, ApplicableInRec and GenerateFee, which are placed only in the
            // Correspondences2 table.
            PropertyGroup gr1_1_2cal1 = new PropertyGroup(null, _12_12_6_cal1, panelCustomClass: "setupGroup");

            // The discrepancy columns start with Col2 where the setup columns start with Col3. The
            // other three widths are Col12 in both.
            ResponsiveColumnSettings _12_12_4_col = new ResponsiveColumnSettings(new ColumnBootstrap(
                BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12,
                BootstrapColumnWidth.Col12));
            
            
            ResponsiveColumnSettings[] _12_12_4_tempBootstrapColsCal2 = new ResponsiveColumnSettings[] { _12_12_4_col, _12_12_4_col, _12_12_4_col };
            var _12_12_4_cal2 = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, _12_12_4_tempBootstrapColsCal2);

            // Discrepancy group for DiscrCurrency, DiscrAmount and DiscrIsPercentage. This one
            // instance is used by both tables, each on its own page.
            PropertyGroup gr1_1_2cal2 = new PropertyGroup(null, _12_12_4_cal2, panelCustomClass: "discrepancyGroup");
            
            
            ResponsiveColumnSettings _12_12_4_col_2cal2 = new ResponsiveColumnSettings(new ColumnBootstrap(
                BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12,
                BootstrapColumnWidth.Col12));
            
            // A two-entry array for the two smart-grouping fields, which are placed only in the
            // Correspondences1 table.
            ResponsiveColumnSettings[] _12_12_4_tempBootstrapColsCal2_2cal2 = new ResponsiveColumnSettings[] { _12_12_4_col_2cal2, _12_12_4_col_2cal2 };
            var _12_12_4_cal2_2cal2 = new FullResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, _12_12_4_tempBootstrapColsCal2_2cal2);
            
            PropertyGroup gr1_1_2cal2_2cal2 = new PropertyGroup(null, _12_12_4_cal2_2cal2, panelCustomClass: "smartGroup");


            // Correspondences1 is rendered as a table on the reconciliation-only page, and every
            // child item defined for it below goes to page3.
            var row1 = DefineOrdered(x => x.Entity.Correspondences1)
                .SetPageToGroup(sw1, page3).SetCustomType(CustomType.Table);
            // Each row carries its Id as a hidden input, while Owner is left out of the row
            // entirely.
            var row1NonEditable = DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.Id)
                .SetGroup(gr1_1).SetPageToGroup(sw1, page3).SetHiddenInput();
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.Owner).SetToSkip();
            
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.LeftMap).SetGroup(gr1_1)
                .SetPageToGroup(sw1, page3);
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.RightMap).SetGroup(gr1_1)
                .SetPageToGroup(sw1, page3);

            // Both grouping-type choices carry the statementRelationEnum1 class, kept apart from
            // statementRelationEnum2 on the other table. They are labelled from shared resources
            // as bank transaction on the left and cash flow on the right.
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.LeftGroupingType).SetEnumChoice()
                .SetAdditionalHtmlAttributes(new { @class = "statementRelationEnum1" }).SetDisplayName(BRADEREX.Cash.BL.SR.BankTransaction)
                .SetGroup(gr1_1).SetPageToGroup(sw1, page3);
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.RightGroupingType).SetEnumChoice()
                .SetAdditionalHtmlAttributes(new { @class = "statementRelationEnum1" }).SetDisplayName(BRADEREX.Cash.BL.SR.CashFlow)
                .SetGroup(gr1_1).SetPageToGroup(sw1, page3);

            // orderNumber picks the entry in the group's column-settings array. Here
            // UseSmartGrouping takes entry 0 and MaxGroupCapacity takes entry 1.
            int orderNumber = 0;
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.UseSmartGrouping).SetGroup(gr1_1_2cal2_2cal2)
                .SetResponsiveColumnSettingOrder(orderNumber).SetPageToGroup(sw1, page3);
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.MaxGroupCapacity).SetGroup(gr1_1_2cal2_2cal2)
                .SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page3);
            
            // Restarting at 0 keeps the discrepancy fields at indices 0, 1 and 2. Without it they
            // would get 2, 3 and 4 against a three-entry array.
            orderNumber = 0;

            // Currency is chosen through a single-select lookup over Currency, and each option's
            // text is the Currency Id formatted through "{0}".
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.DiscrCurrency).SetGroup(gr1_1_2cal2)
                .SetPageToGroup(sw1, page3).SetResponsiveColumnSettingOrder(orderNumber).SetSingleSelectLookup(typeof (Currency), true)
                .SetLookupDisplayProperty("{0}", new PropertyPathInfo[1]
                {
                    new PropertyPathInfo((Expression<Func<Currency, string>>)(e => e.Id))
                });
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.DiscrAmount)
                .SetGroup(gr1_1_2cal2).SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page3);
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.DiscrIsPercentage)
                .SetGroup(gr1_1_2cal2).SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page3);



            // Correspondences2 mirrors the first table on page2. Its extra columns are the
            // applicability flags and GenerateFee instead of the smart-grouping fields.
            DefineOrdered(x => x.Entity.Correspondences2)
                .SetPageToGroup(sw1, page2).SetCustomType(CustomType.Table);
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.Id).SetGroup(gr1_1).SetPageToGroup(sw1, page2)
                .SetHiddenInput();
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.Owner).SetToSkip();

            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.LeftMap).SetGroup(gr1_1)
                .SetPageToGroup(sw1, page2);
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.RightMap).SetGroup(gr1_1)
                .SetPageToGroup(sw1, page2);

            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.LeftGroupingType).SetEnumChoice()
                .SetAdditionalHtmlAttributes(new { @class = "statementRelationEnum2" }).SetDisplayName(BRADEREX.Cash.BL.SR.BankTransaction)
                .SetGroup(gr1_1).SetPageToGroup(sw1, page2);
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.RightGroupingType).SetEnumChoice()
                .SetAdditionalHtmlAttributes(new { @class = "statementRelationEnum2" }).SetDisplayName(BRADEREX.Cash.BL.SR.CashFlow)
                .SetGroup(gr1_1).SetPageToGroup(sw1, page2);

            // Setup group order: ApplicableInGen takes 0, ApplicableInRec takes 1 and GenerateFee
            // takes 2, matching the three entries of _12_12_6_tempBootstrapColsCal1.
            orderNumber = 0;
            // Both applicability fields are set up as flags enums, and the two SetFlagsEnum calls
            // differ only in their fourth argument. The generation default combines automatic and
            // manual generation, while the reconciliation default is automatic reconciliation
            // alone.
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.ApplicableInGen)
                .SetGroup(gr1_1_2cal1).SetResponsiveColumnSettingOrder(orderNumber).SetPageToGroup(sw1, page2)
                .SetFlagsEnum(true, false, byte.MinValue, true, true).SetDefaultValue(CorrespondenceApplicabilityGen.AutomaticGen | CorrespondenceApplicabilityGen.ManualGen);
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.ApplicableInRec)
                .SetGroup(gr1_1_2cal1).SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page2)
                .SetFlagsEnum(true, false, byte.MinValue, false, true).SetDefaultValue(CorrespondenceApplicabilityRec.AutomaticRec);
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.GenerateFee)
                .SetGroup(gr1_1_2cal1).SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page2);

            // Restarted so that this table's discrepancy fields again use indices 0 to 2 of the
            // shared discrepancy array.
            orderNumber = 0;
            
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.DiscrCurrency).SetGroup(gr1_1_2cal2)
                .SetPageToGroup(sw1, page2).SetResponsiveColumnSettingOrder(orderNumber).SetSingleSelectLookup(typeof (Currency), true)
                .SetLookupDisplayProperty("{0}", new PropertyPathInfo[1]
                {
                    new PropertyPathInfo((Expression<Func<Currency, string>>)(e => e.Id))
                });
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.DiscrAmount)
                .SetGroup(gr1_1_2cal2).SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page2);
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.DiscrIsPercentage)
                .SetGroup(gr1_1_2cal2).SetResponsiveColumnSettingOrder(++orderNumber).SetPageToGroup(sw1, page2);
            
            
            // The combined Correspondences set is skipped, so of the correspondence rows only the
            // two collections defined above are displayed.
            Define<ISet<Btc2FlowCorrespondenceRow>>(x => x.Entity.Correspondences).SetToSkip();
            // Each table skips the columns that belong to the other: Correspondences1 drops
            // GenerateFee and both applicability flags, Correspondences2 drops the smart-grouping
            // fields, and both drop CorrespondenceType and Owner.
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.GenerateFee).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.CorrespondenceType).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.Owner).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.ApplicableInGen).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences1, e => e.ApplicableInRec).SetToSkip();

            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.CorrespondenceType).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.Owner).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.UseSmartGrouping).SetToSkip();
            DefineOrderedChildItem(x => x.Entity.Correspondences2, e => e.MaxGroupCapacity).SetToSkip();
            // The entity-level Owner, Default and WithExtenders members are not displayed.
            Define<IEntity>(x => x.Entity.Owner).SetToSkip();
            Define<bool>(x => x.Entity.Default).SetToSkip();
            Define<bool>(x => x.Entity.WithExtenders).SetToSkip();
        }

        /// <summary>
        /// Nothing is set up here; the whole display is defined by the overrides above.
        /// </summary>
        public Btc2FlowCorrespondenceViewModelConfigurator()
        {
        }
    }
}

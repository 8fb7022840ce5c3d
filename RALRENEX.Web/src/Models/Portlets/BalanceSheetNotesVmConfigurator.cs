/*
 * Sets up how the BalanceSheetNotesFilter form is displayed. InitializeCustomDisplay overrides the
 * base EntityProjectionSettingVmConfigurator and registers each filter property through chained
 * Define calls. Each call gives a property its label, a property group, a display order and a
 * responsive column slot. One counter, propertyOrderIndex, is pre-incremented on almost every
 * call, so fields take their order from their position in the code, from 3 for Companies to 35 for
 * LayoutId. The DateSteps collection sits in its own titled group as a table, and its row columns
 * are declared with DefineChildItem.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Tech.BL;
using System.Web.Mvc;
using RALRENEX.BL.Data;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.Web.Models.Portlets
{
    /// <summary>
    /// Display configuration for BalanceSheetNotesFilter, built on the generic entity projection
    /// configurator, which supplies Define, DefineChildItem and ConfigureProperties.
    /// </summary>
    public class BalanceSheetNotesVmConfigurator : EntityProjectionSettingVmConfigurator<BalanceSheetNotesFilter>
    {
        /// <summary>
        /// Runs top to bottom and mutates only configurator state through Define chains. The order
        /// of the calls matters because each one reads and advances propertyOrderIndex.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            #region 1.Initialize needed values

            // Four responsive column settings, each listing widths per breakpoint. The first three
            // use Col4, Col6, Col12, Col12. The fourth uses Col3 plus an EmptyColumnBootstrap that
            // pads with Col6 on the first two breakpoints and Col0 on the last two.
            var bootstrapColumnsWidths = new[]
            {
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col4, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12)),
                new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col12),
                                             new EmptyColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0))
            };

            // The group returned here is passed to every top-level field below except DateSteps.
            // Those fields therefore share the column settings above.
            var propertyGroup = ConfigureProperties(MiroLin.Tech.BL.SR.Code, bootstrapColumnsWidths);

            // Starts at 3, and Companies uses it without incrementing. Every later call
            // pre-increments it: ConterParties gets 4, Intermediaries 5, and so on. Adding or
            // removing a Define shifts the order of everything after it.
            var propertyOrderIndex = 3;

            #endregion

            #region 2.1.Initialize company part checked list drop down

            // Slot values run in a repeating 0, 1, 2 pattern from here down to ReportCcy,
            // QuotationPlace, so consecutive fields fill three slots before wrapping. Changing one
            // slot breaks that rhythm for its row.
            Define(e => e.Companies)
                .SetDisplayName(RALRENEX.BL.SR.Company2DI)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(0);

            #endregion

            #region 2.2.Initialize Counter parties check list drop down

            Define(e => e.ConterParties)
                .SetDisplayName(RALRENEX.BL.SR.CounterParty2DI)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(1);
            #endregion

            #region 2.3.Initialize Intermediaries check list drop down

            Define(e => e.Intermediaries)
                .SetDisplayName(RALRENEX.BL.SR.Intermediary)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(2);
            #endregion

            #region 2.4.Initialize Portfolios check list drop down

            Define(e => e.Portfolios)
                .SetDisplayName(RALRENEX.BL.SR.Portfolio)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(0);
            #endregion

            #region 2.5.Initialize Folders check list drop down

            Define(e => e.Folders)
                .SetDisplayName(RALRENEX.BL.SR.Folder)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(1);
            #endregion

            #region 2.5.Initialize TrnCurrencies check list drop down

            Define(e => e.TrnCurrencies)
                .SetDisplayName(RALRENEX.BL.SR.Currency)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(2);
            #endregion

            #region 2.6.Initialize Initial Accounts check list drop down

            // The lookup filter is passed as a lambda, so the account filter parameters are built
            // when the lookup needs them, not while this method runs.
            Define(e => e.InitialAccs)
                .SetDisplayName(RALRENEX.BL.SR.InitialAccount)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(0)
                .SetLookupPropertyFilters(() => DiOutstandingFilterHelper.GetEntityFilterParameterForAccs(true));
            #endregion

            #region 2.7.Initialize Rate Types check list drop down

            // RateTypes, Statuses, Categories, SubCategories and Dimension switch to a Kendo
            // multi-select. The other list fields keep the base configurator's default editor.
            Define(e => e.RateTypes)
                .SetDisplayName(RALRENEX.BL.SR.RateType)
                .SetKendoMultiSelect()
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(1);
            #endregion

            #region 2.8.Initialize Statuses check list drop down

            Define(e => e.Statuses)
                .SetDisplayName(RALRENEX.BL.SR.Statuses)
                .SetKendoMultiSelect()
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(2);
            #endregion

            #region 2.9.Initialize Categories check list drop down

            // The qf-ctgr class here and qf-sub-ctgr on SubCategories give the two related
            // selectors distinct CSS hooks.
            Define(e => e.Categories)
                .SetDisplayName(RALRENEX.BL.SR.Categories)
                .SetKendoMultiSelect()
                .SetGroup(propertyGroup)
                .AddCssClasses("qf-ctgr")
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(0);
            #endregion

            #region 2.10.Initialize Sub Categories check list drop down

            Define(e => e.SubCategories)
                .SetDisplayName(RALRENEX.BL.SR.SubCategory)
                .SetKendoMultiSelect()
                .SetGroup(propertyGroup)
            .AddCssClasses("qf-sub-ctgr")
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(1);
            #endregion

            #region 2.11.Initialize Dimension check list drop down

            // Unlike the other multi-selects, Dimension passes isRequired: false explicitly.
            Define(e => e.Dimension)
                .SetDisplayName(RALRENEX.BL.SR.Dimension)
                .SetKendoMultiSelect(isRequired: false)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(2);
            #endregion

            #region 2.12.Initialize ATDate date picker

            // ATDate is the only top-level field marked required here. It takes order 15, and the
            // four transaction date pickers that follow take 16, 17, 19 and 20.
            Define(e => e.ATDate)
                .SetDisplayName(RALRENEX.BL.SR.ATDate)
                .SetRequired()
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(0);
            #endregion

            #region 2.14.Initialize TrnStartDateFromDate date picker

            // All four transaction date pickers share the date-picker-for-trn class. One selector
            // can address them together, while the start/end and from/to classes tell them apart.
            Define(e => e.TrnStartDateFromDate)
                .SetDisplayName(RALRENEX.BL.SR.TrnStartDateFromDate)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(1)
                .AddCssClasses("trn-start-date-from date-picker-for-trn");
            #endregion

            #region 2.15.Initialize TrnStartDateToDate date picker

            Define(e => e.TrnStartDateToDate)
                .SetDisplayName(RALRENEX.BL.SR.TrnStartDateToDate)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(2)
                .AddCssClasses("trn-start-date-to date-picker-for-trn");
            #endregion

            #region 2.16.Initialize TrnEndDateFromDate date picker

            // DefaultView is inserted at slot 0 and order 18, ahead of TrnEndDateFromDate. This
            // keeps the end-date pickers in slots 1 and 2, matching the start-date pair above.
            Define(e => e.DefaultView)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetGroup(propertyGroup)
                .SetResponsiveColumnSettingOrder(0);

            Define(e => e.TrnEndDateFromDate)
                .SetDisplayName(RALRENEX.BL.SR.TrnEndDateFromDate)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(1)
                .AddCssClasses("trn-end-date-from date-picker-for-trn");

            #endregion

            #region 2.17.Initialize TrnEndDateToDate date picker

            Define(e => e.TrnEndDateToDate)
                .SetDisplayName(RALRENEX.BL.SR.TrnEndDateToDate)
                .SetGroup(propertyGroup)
                .SetPropertyOrder(++propertyOrderIndex).SetResponsiveColumnSettingOrder(2).AddCssClasses("trn-end-date-to date-picker-for-trn");
            #endregion

            // The three currency and quotation fields fill slots 0, 1 and 2 with orders 21 to 23.
            Define(e => e.ReportCcy).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(0).SetDisplayName(RALRENEX.BL.SR.ReportCcy);
            Define(e => e.ReferenceCcy).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(RALRENEX.BL.SR.ReferenceCcy);
            Define(e => e.QuotationPlace).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(2).SetDisplayName(RALRENEX.BL.SR.QuotationPlace);
            // The six display options from SwitchToChart to TotalOnlyDisplay all use slot 1, with
            // orders 24 to 29. Their labels come from the unqualified SR, not from RALRENEX.BL.SR.
            Define(e => e.SwitchToChart).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.SwitchToChart);
            Define(e => e.InvMinusFin).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.InvestMinusFinancing);
            Define(e => e.UseIntercoAccsOnly).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.UseIntercoAccsOnly);
            Define(e => e.IncludeAmortizationAtDate).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.IncludeAmortizationAtDate);
            Define(e => e.PercentageDisplay).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.DisplayAsPercentage);
            Define(e => e.TotalOnlyDisplay).SetPropertyOrder(++propertyOrderIndex).SetGroup(propertyGroup).SetResponsiveColumnSettingOrder(1).SetDisplayName(SR.DisplayTotalOnly);

            #region 3. Initilaize DateSteps
            // A separate group, titled by a deferred resource lookup, so DateSteps does not share
            // the column settings of propertyGroup. DateSteps is rendered as a table and takes
            // order 30.
            var dateStepsPropertyGroup = new PropertyGroup(() => RALRENEX.BL.SR.DateSteps, true);
            Define(e => e.DateSteps)
                        .SetGroup(dateStepsPropertyGroup)
                        .SetCustomType(CustomType.Table, true)
                        .SetPropertyOrder(++propertyOrderIndex);

            // The row layout for the DateSteps table is a responsive grid, and it is used only by
            // the child-item group below.
            var gridDateStepsLayout = new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true));

            // The child group has no title, uses the grid layout and adds the panel class
            // bottom-0. Each DateSteps column below is placed in it.
            var dateStepsEntityPropertyGroup = new PropertyGroup(null, layoutBuilder: gridDateStepsLayout, panelCustomClass: "bottom-0");

            // Child columns keep drawing from the same counter, so Order, Number, Type and Id get
            // orders 31 to 34, after the DateSteps table itself.
            DefineChildItem<BalanceSheetNotesDateStape, int>(e => e.DateSteps, r => r.Order).SetDisplayName(SR.Order).SetGroup(dateStepsEntityPropertyGroup).SetPropertyOrder(++propertyOrderIndex);
            DefineChildItem<BalanceSheetNotesDateStape, int>(e => e.DateSteps, r => r.Number).SetDisplayName(SR.Number).SetGroup(dateStepsEntityPropertyGroup).SetPropertyOrder(++propertyOrderIndex);
            // Type is edited as a drop-down listing BalanceSheetDateStape values.
            DefineChildItem<BalanceSheetNotesDateStape, BalanceSheetDateStape>(e => e.DateSteps, r => r.Type)
                        .SetDropDownListEntity(typeof(BalanceSheetDateStape), true)
                        .SetDisplayName(SR.Type)
                        .SetGroup(dateStepsEntityPropertyGroup)
                        .SetPropertyOrder(++propertyOrderIndex);

            // Id is set up as a hidden input, so each row carries its key without showing it.
            DefineChildItem<BalanceSheetNotesDateStape, long>(e => e.DateSteps, r => r.Id)
                .SetGroup(dateStepsEntityPropertyGroup)
                .SetHiddenInput(false, true)
                .SetPropertyOrder(++propertyOrderIndex);

            // Owner points from a row back to its BalanceSheetNotesFilter and is marked to skip,
            // so it gets no display definition.
            DefineChildItem<BalanceSheetNotesDateStape, BalanceSheetNotesFilter>(e => e.DateSteps, r => r.Owner)
                .SetToSkip();
            #endregion

            #region LayoutId
            // LayoutId is displayed as text, with string as its fake type whatever its declared
            // type is. It is the last field, at order 35, slot 0, in the main property group.
            Define(e => e.LayoutId)
                .SetDataType(DataType.Text)
                .SetFakeType(typeof(string))
                .SetPropertyOrder(++propertyOrderIndex)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(propertyGroup);
            #endregion
        }
    }
}

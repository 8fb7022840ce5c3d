/*
 * Builds the view-model layout for two pages of a movable leasing transaction: the regulated
 * interests page and the fees and taxes page. Each method takes a shared display-order counter by
 * reference, advances it once per configured entry, and attaches every entry to the given page
 * group and page. Fields are bundled into property groups that are created just before their
 * members are defined. The counter's final value is left for the caller, so later pages continue
 * the numbering.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        /// <summary>
        /// Each entry takes the current value of i and then increments it, so display order follows
        /// call order exactly; reordering these lines reorders the page. The converter is passed
        /// only to the two currency-amount templates.
        /// </summary>
        protected virtual void ConfigureRegulatedInterestsPage(ref int i, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup pageGroup, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page page, ICashDirectionConverter converter)
        {
            // The three groups on this page pass 2 as the last layout argument, while the groups
            // on the fees and taxes page pass 1.
            PropertyGroup maturityDatesGroup = new PropertyGroup(() => SR.MaturityDates, new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, null, true, null);
            // The RegulatedInterests object is registered on the page without a group and takes
            // its own order slot before its members, so its first member gets the next number.
            this.Define<RegulatedInterests>(e => e.Entity.RegulatedInterests).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);
            this.Define<DateTime?>(e => e.Entity.RegulatedInterests.StartDate).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(maturityDatesGroup);
            this.Define<DateTime?>(e => e.Entity.RegulatedInterests.ApplicationDate).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(maturityDatesGroup);
            this.Define<DateTime?>(e => e.Entity.RegulatedInterests.EndDate).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(maturityDatesGroup);
            // AdditionType.AddToExisting merges this inline style into the attributes the input
            // already has instead of replacing them.
            this.Define<int>(e => e.Entity.RegulatedInterests.NumberOfDays).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(maturityDatesGroup).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            PropertyGroup regulatedInterestsGroup = new PropertyGroup(() => RALRENEX.BL.SR.RegulatedInterests, new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, null, true, null);
            // The template pairs the amount with its currency field and uses one order slot
            // through i++. It returns a chainable definition, so the width style is applied to
            // what it returns.
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.RegulatedInterests.Amount, e => e.Entity.RegulatedInterests.Ccy, null, converter, 1, regulatedInterestsGroup, pageGroup, page, null, null, false, false, true, false, false, null, null, 0).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            // RegulatedDirection belongs to the entity itself, not to RegulatedInterests, yet it
            // is shown in the regulated interests group. It is rendered disabled with an explicit
            // display name.
            this.Define<string>(e => e.Entity.RegulatedDirection).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(regulatedInterestsGroup).SetDisplayName(SR.RegulatedDirection).SetDisabled(true, false);
            // This call differs from the one above in its fields, the SR.PreviousCcyAmount label
            // and the second of its leading boolean flags. It pairs the previous amount with
            // ChangeCcyRegulatedCcy.
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.PrevCcyRegulatedAmount, e => e.Entity.ChangeCcyRegulatedCcy, null, converter, 1, regulatedInterestsGroup, pageGroup, page, SR.PreviousCcyAmount, null, false, true, true, false, false, null, null, 0).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            this.Define<InterestsCalculationMode>(e => e.Entity.RegulatedInterests.CalculationMode).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(regulatedInterestsGroup);
            // Every Decimal input here and in the rates group gets the same increaseBy = 1 and
            // maxDigits = 6 attributes.
            this.Define<Decimal>(e => e.Entity.RegulatedInterests.ChangeCcyRate).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(regulatedInterestsGroup).SetAdditionalHtmlAttributes(new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            this.Define<DayCountBasis>(e => e.Entity.RegulatedInterests.CalcBasis).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(regulatedInterestsGroup);
            PropertyGroup ratesGroup = new PropertyGroup(() => SR.Rates, new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, null, true, null);
            // As with RegulatedInterests, the Rates container is defined without a group, and only
            // its members go into ratesGroup.
            this.Define<TrnRates>(e => e.Entity.RegulatedInterests.Rates).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);
            this.Define<RateType>(e => e.Entity.RegulatedInterests.Rates.RateType).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup).SetEnumChoice(false, false, null);
            this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.FixedRate).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup).SetAdditionalHtmlAttributes(new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            // The VarRate lookup shows the Code of the selected IndexRate.
            this.Define<IndexRate>(e => e.Entity.RegulatedInterests.Rates.VarRate).SetLookupDisplayProperty<IndexRate>(x => x.Code).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup);
            this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Coefficient).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup).SetAdditionalHtmlAttributes(new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Margin).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup).SetAdditionalHtmlAttributes(new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Floor).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup).SetAdditionalHtmlAttributes(new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Ceiling).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup).SetAdditionalHtmlAttributes(new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            this.Define<bool>(e => e.Entity.RegulatedInterests.Rates.Predetermined).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(ratesGroup);
        }

        /// <summary>
        /// Unlike the interests page method, this one is not virtual. Each of the three collections
        /// gets its own single-column group and exactly one order slot, so i grows by 3 here.
        /// </summary>
        protected void ConfigureFeesAndTaxesPage(ref int i, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup pageGroup, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page page)
        {
            PropertyGroup taxesGroup = new PropertyGroup(() => SR.FeesAndTaxes, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
            ItemsTemplates.ConfigureMovableLeasingTaxes<MovableLeasingVM, long>(this, x => x.Entity.Taxes, taxesGroup, i++, pageGroup, page);
            PropertyGroup feesGroup = new PropertyGroup(() => RALRENEX.BL.SR.FlatFees, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
            ItemsTemplates.ConfigureTransactionFees<MovableLeasingVM, long>(this, x => x.Entity.Fees, feesGroup, i++, pageGroup, page);
            // This is the only group in this file whose final constructor argument is not null; it
            // is given "PNLTYG_ID".
            PropertyGroup penaltiesGroup = new PropertyGroup(() => SR.Penalties, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, "PNLTYG_ID");
            ItemsTemplates.ConfigureTransactionPenalties<MovableLeasingVM, long>(this, x => x.Entity.Penalties, penaltiesGroup, i++, pageGroup, page);
        }
    }
}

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
        /// Lays out the regulated-interest page in three groups: maturity dates, regulated
        /// interests and rates. The counter i is passed by ref so each defined property takes the
        /// next display order and the caller continues numbering after this page; reordering the
        /// statements changes the on-screen order.
        /// </summary>
        protected virtual void ConfigureRegulatedInterestsPage(ref int i, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup pageGroup, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page page, ICashDirectionConverter converter)
        {
            PropertyGroup maturityDatesGroup = new PropertyGroup(() => SR.MaturityDates, new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, null, true, null);
            // The RegulatedInterests object itself is defined and placed on the page but given no
            // group, so it only carries order and page placement while its members below fill the
            // groups.
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<RegulatedInterests>(e => e.Entity.RegulatedInterests), i++), pageGroup, page);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DateTime?>(e => e.Entity.RegulatedInterests.StartDate), i++), pageGroup, page), maturityDatesGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DateTime?>(e => e.Entity.RegulatedInterests.ApplicationDate), i++), pageGroup, page), maturityDatesGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DateTime?>(e => e.Entity.RegulatedInterests.EndDate), i++), pageGroup, page), maturityDatesGroup);
            // NumberOfDays is placed in the maturity-dates group with the dates it sits beside;
            // the width style is added to the descriptor already built, not replacing its
            // attributes.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<int>(e => e.Entity.RegulatedInterests.NumberOfDays), i++), pageGroup, page), maturityDatesGroup), new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            PropertyGroup regulatedInterestsGroup = new PropertyGroup(() => RALRENEX.BL.SR.RegulatedInterests, new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, null, true, null);
            // The regulated amount is tied to its currency and to the direction converter passed
            // in by the caller, so the converter must be supplied for the amount to be configured.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.RegulatedInterests.Amount, e => e.Entity.RegulatedInterests.Ccy, null, converter, 1, regulatedInterestsGroup, pageGroup, page, null, null, false, false, true, false, false, null, null, 0), new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            // RegulatedDirection is shown disabled, so the user sees the direction but cannot edit
            // it on this card.
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.EditablePropertyDescriptor.SetDisabled(DisplayNamePropertyDescriptor.SetDisplayName(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<string>(e => e.Entity.RegulatedDirection), i++), pageGroup, page), regulatedInterestsGroup), SR.RegulatedDirection), true, false);
            // Same template as the regulated amount, but bound to the previous-currency amount and
            // the changed currency, with its own label; one flag differs from the call above, so
            // the two are not interchangeable.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.PrevCcyRegulatedAmount, e => e.Entity.ChangeCcyRegulatedCcy, null, converter, 1, regulatedInterestsGroup, pageGroup, page, SR.PreviousCcyAmount, null, false, true, true, false, false, null, null, 0), new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<InterestsCalculationMode>(e => e.Entity.RegulatedInterests.CalculationMode), i++), pageGroup, page), regulatedInterestsGroup);
            // Rate-like decimals all get the same extra-digits setting, increasing precision by 1
            // up to a cap of 6 digits, so changing the cap in one place and not the others makes
            // these fields format differently.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>(e => e.Entity.RegulatedInterests.ChangeCcyRate), i++), pageGroup, page), regulatedInterestsGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DayCountBasis>(e => e.Entity.RegulatedInterests.CalcBasis), i++), pageGroup, page), regulatedInterestsGroup);
            PropertyGroup ratesGroup = new PropertyGroup(() => SR.Rates, new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, null, true, null);
            // As with RegulatedInterests, the Rates object is defined without a group and its
            // members carry the grouping.
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<TrnRates>(e => e.Entity.RegulatedInterests.Rates), i++), pageGroup, page);
            // RateType is offered as an enum choice with no restricted list of values.
            EnumChoiceEntityPropertyDescriptor.SetEnumChoice(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<RateType>(e => e.Entity.RegulatedInterests.Rates.RateType), i++), pageGroup, page), ratesGroup), false, false, null);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.FixedRate), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            // The variable rate is a lookup and shows the IndexRate by its Code rather than by its
            // default display.
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<IndexRate>(this.Define<IndexRate>(e => e.Entity.RegulatedInterests.Rates.VarRate), x => x.Code), i++), pageGroup, page), ratesGroup);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Coefficient), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Margin), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Floor), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>(e => e.Entity.RegulatedInterests.Rates.Ceiling), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<bool>(e => e.Entity.RegulatedInterests.Rates.Predetermined), i++), pageGroup, page), ratesGroup);
        }

        /// <summary>
        /// Lays out the taxes, flat fees and penalties page. Each collection takes one order slot
        /// from i, and each is placed in its own single-column group.
        /// </summary>
        protected void ConfigureFeesAndTaxesPage(ref int i, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup pageGroup, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page page)
        {
            PropertyGroup taxesGroup = new PropertyGroup(() => SR.FeesAndTaxes, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
            // Taxes use a template specific to movable leasing, while fees and penalties use the
            // general transaction templates.
            ItemsTemplates.ConfigureMovableLeasingTaxes<MovableLeasingVM, long>(this, x => x.Entity.Taxes, taxesGroup, i++, pageGroup, page);
            PropertyGroup feesGroup = new PropertyGroup(() => RALRENEX.BL.SR.FlatFees, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, null);
            ItemsTemplates.ConfigureTransactionFees<MovableLeasingVM, long>(this, x => x.Entity.Fees, feesGroup, i++, pageGroup, page);
            // Unlike the other groups, the penalties group is given the identifier "PNLTYG_ID", so
            // anything that refers to this group by that identifier depends on this value staying
            // unchanged.
            PropertyGroup penaltiesGroup = new PropertyGroup(() => SR.Penalties, new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, null, true, "PNLTYG_ID");
            ItemsTemplates.ConfigureTransactionPenalties<MovableLeasingVM, long>(this, x => x.Entity.Penalties, penaltiesGroup, i++, pageGroup, page);
        }
    }
}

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
            PropertyGroup maturityDatesGroup = new PropertyGroup(() => SR.MaturityDates, (MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, (string)null, true, (string)null);
            // The RegulatedInterests object itself is defined and placed on the page but given no
            // group, so it only carries order and page placement while its members below fill the
            // groups.
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<RegulatedInterests>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, RegulatedInterests>>)(e => e.Entity.RegulatedInterests)), i++), pageGroup, page);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DateTime?>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, DateTime?>>)(e => e.Entity.RegulatedInterests.StartDate)), i++), pageGroup, page), maturityDatesGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DateTime?>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, DateTime?>>)(e => e.Entity.RegulatedInterests.ApplicationDate)), i++), pageGroup, page), maturityDatesGroup);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DateTime?>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, DateTime?>>)(e => e.Entity.RegulatedInterests.EndDate)), i++), pageGroup, page), maturityDatesGroup);
            // NumberOfDays is placed in the maturity-dates group with the dates it sits beside;
            // the width style is added to the descriptor already built, not replacing its
            // attributes.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<int>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, int>>)(e => e.Entity.RegulatedInterests.NumberOfDays)), i++), pageGroup, page), maturityDatesGroup), new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            PropertyGroup regulatedInterestsGroup = new PropertyGroup(() => RALRENEX.BL.SR.RegulatedInterests, (MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, (string)null, true, (string)null);
            // The regulated amount is tied to its currency and to the direction converter passed
            // in by the caller, so the converter must be supplied for the amount to be configured.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>((MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<MovableLeasingVM, long>)this, i++, (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.Amount), (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Currency>>)(e => e.Entity.RegulatedInterests.Ccy), (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, bool>>)null, (IDirectionConverter)converter, 1, regulatedInterestsGroup, pageGroup, page, (string)null, (string)null, false, false, true, false, false, (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal?>>)null, (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Currency>>)null, 0), new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            // RegulatedDirection is shown disabled, so the user sees the direction but cannot edit
            // it on this card.
            MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.EditablePropertyDescriptor.SetDisabled(DisplayNamePropertyDescriptor.SetDisplayName(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<string>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, string>>)(e => e.Entity.RegulatedDirection)), i++), pageGroup, page), regulatedInterestsGroup), SR.RegulatedDirection), true, false);
            // Same template as the regulated amount, but bound to the previous-currency amount and
            // the changed currency, with its own label; one flag differs from the call above, so
            // the two are not interchangeable.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>((MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<MovableLeasingVM, long>)this, i++, (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.PrevCcyRegulatedAmount), (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Currency>>)(e => e.Entity.ChangeCcyRegulatedCcy), (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, bool>>)null, (IDirectionConverter)converter, 1, regulatedInterestsGroup, pageGroup, page, SR.PreviousCcyAmount, (string)null, false, true, true, false, false, (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal?>>)null, (Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Currency>>)null, 0), new { style = "width: auto;" }, AdditionType.AddToExisting, true);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<InterestsCalculationMode>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, InterestsCalculationMode>>)(e => e.Entity.RegulatedInterests.CalculationMode)), i++), pageGroup, page), regulatedInterestsGroup);
            // Rate-like decimals all get the same extra-digits setting, increasing precision by 1
            // up to a cap of 6 digits, so changing the cap in one place and not the others makes
            // these fields format differently.
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.ChangeCcyRate)), i++), pageGroup, page), regulatedInterestsGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<DayCountBasis>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, DayCountBasis>>)(e => e.Entity.RegulatedInterests.CalcBasis)), i++), pageGroup, page), regulatedInterestsGroup);
            PropertyGroup ratesGroup = new PropertyGroup(() => SR.Rates, (MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder(true, null, 2), string.Empty, true, true, (string)null, true, (string)null);
            // As with RegulatedInterests, the Rates object is defined without a group and its
            // members carry the grouping.
            PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<TrnRates>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, TrnRates>>)(e => e.Entity.RegulatedInterests.Rates)), i++), pageGroup, page);
            // RateType is offered as an enum choice with no restricted list of values.
            EnumChoiceEntityPropertyDescriptor.SetEnumChoice(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<RateType>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, RateType>>)(e => e.Entity.RegulatedInterests.Rates.RateType)), i++), pageGroup, page), ratesGroup), false, false, (IEnumerable<object>)null);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.Rates.FixedRate)), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            // The variable rate is a lookup and shows the IndexRate by its Code rather than by its
            // default display.
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(LookupDisplayPropertyDescriptor.SetLookupDisplayProperty<IndexRate>(this.Define<IndexRate>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, IndexRate>>)(e => e.Entity.RegulatedInterests.Rates.VarRate)), (Expression<Func<IndexRate, object>>)(x => x.Code)), i++), pageGroup, page), ratesGroup);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.Rates.Coefficient)), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.Rates.Margin)), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.Rates.Floor)), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<Decimal>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, Decimal>>)(e => e.Entity.RegulatedInterests.Rates.Ceiling)), i++), pageGroup, page), ratesGroup), new { increaseBy = 1, maxDigits = (byte)6 }, AdditionType.AddToExisting, true);
            GroupPropertyDescriptor.SetGroup(PageGroupPropertyDescriptor.SetPageToGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(this.Define<bool>((Expression<Func<EntityWithExtenders<MovableLeasingVM, long>, bool>>)(e => e.Entity.RegulatedInterests.Rates.Predetermined)), i++), pageGroup, page), ratesGroup);
        }

        /// <summary>
        /// Lays out the taxes, flat fees and penalties page. Each collection takes one order slot
        /// from i, and each is placed in its own single-column group.
        /// </summary>
        protected void ConfigureFeesAndTaxesPage(ref int i, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PageGroup pageGroup, MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Page page)
        {
            PropertyGroup taxesGroup = new PropertyGroup(() => SR.FeesAndTaxes, (MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, (string)null, true, (string)null);
            // Taxes use a template specific to movable leasing, while fees and penalties use the
            // general transaction templates.
            ItemsTemplates.ConfigureMovableLeasingTaxes<MovableLeasingVM, long>(this, x => x.Entity.Taxes, taxesGroup, i++, pageGroup, page);
            PropertyGroup feesGroup = new PropertyGroup(() => RALRENEX.BL.SR.FlatFees, (MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, (string)null, true, (string)null);
            ItemsTemplates.ConfigureTransactionFees<MovableLeasingVM, long>(this, x => x.Entity.Fees, feesGroup, i++, pageGroup, page);
            // Unlike the other groups, the penalties group is given the identifier "PNLTYG_ID", so
            // anything that refers to this group by that identifier depends on this value staying
            // unchanged.
            PropertyGroup penaltiesGroup = new PropertyGroup(() => SR.Penalties, (MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces.IGeneralLayoutBuilder)new ResponsiveGridLayoutBuilder(true, null, 1), string.Empty, true, true, (string)null, true, "PNLTYG_ID");
            ItemsTemplates.ConfigureTransactionPenalties<MovableLeasingVM, long>(this, x => x.Entity.Penalties, penaltiesGroup, i++, pageGroup, page);
        }
    }
}

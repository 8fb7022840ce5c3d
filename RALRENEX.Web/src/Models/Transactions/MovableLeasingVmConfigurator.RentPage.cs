/*
 * Registers display metadata for the rent page of the movable leasing view model: maturity dates,
 * amortization settings, interest calculation, rates and broken-period rates. Each property is
 * defined through the configurator's fluent Define chain, which sets its display order, its
 * property group and its page and group. The caller's order counter is passed by reference and
 * advanced once per ordered property, so fields configured after this method continue the
 * numbering. The order of the calls sets the order of the fields, so moving a call moves its field
 * on the page.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL.Direction;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Web.Mvc;
using System.Linq.Expressions;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using BRADEREX.Cash.Web.Models;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        #region ConfigureRentPage
        /// <summary>
        /// ConfigureRentPage
        /// </summary>
        protected void ConfigureRentPage(
            ref int i,
            PageGroup pageGroup,
            Page page,
            ICashDirectionConverter directionConverter)
        {         
            // Only this group is built with a responsive grid layout builder; every other group
            // below uses the one-argument constructor.
            var mfGroup = new PropertyGroup(() => SR.MaturityDates, 
                new ResponsiveGridLayoutBuilder());
            
            /// Interests.MaturityDates

            Define(e => e.Entity.Interests.MaturityDates)
                .SetPageToGroup(pageGroup, page);

            // Periodicity takes the first ordered slot, which is the incoming value of i. The
            // third argument is the periodicity list that
            // TrnPeriodicitiesHelper.ForbiddenByDurability holds under the Term durability key,
            // cast to object because SetEnumChoice takes a sequence of objects.
            Define(e => e.Entity.Interests.MaturityDates.Periodicity)
                .SetPropertyOrder(i++)
                .SetGroup(mfGroup)
                .SetPageToGroup(pageGroup, page)
                .SetEnumChoice(false, false, TrnPeriodicitiesHelper.ForbiddenByDurability[DITransactionDurability.Term].Cast<object>());
            
            // Each post-increment hands out the current counter and then advances it. A caller
            // passing i = 10 puts Periodicity at 10 and FirstDate at 11, and gets i back as 55
            // after all 45 ordered properties.
            Define(e => e.Entity.Interests.MaturityDates.FirstDate)
                .SetPropertyOrder(i++)
                .SetGroup(mfGroup)
                .SetPageToGroup(pageGroup, page);
            
            // The label is replaced with the rent-payments resource and the field is made
            // read-only, so users see the payment count but cannot edit it here.
            Define(e => e.Entity.Interests.MaturityDates.NumberOfPayments)
                .SetPropertyOrder(i++)
                .SetGroup(mfGroup)
                .SetPageToGroup(pageGroup, page)
                .SetDisplayName(SR.RentPayments)
                .SetEditable(false);
            
            // The end-of-month flag sits in the same maturity-dates group, directly after the
            // payment count.
            Define(e => e.Entity.Interests.MaturityDates.EndOfMonth)
                .SetPropertyOrder(i++)
                .SetGroup(mfGroup)
                .SetPageToGroup(pageGroup, page);

            // Prepaid is the last field in the maturity-dates group, in the slot just before the
            // amortization group opens.
            Define(e => e.Entity.Interests.MaturityDates.Prepaid)
                .SetPropertyOrder(i++)
                .SetGroup(mfGroup)
                .SetPageToGroup(pageGroup, page);
            
            // The resource class is fully qualified here, so this title always comes from
            // RALRENEX.BL.SR, whichever SR the unqualified references in this method bind to.
            var amortGroup = new PropertyGroup(() => RALRENEX.BL.SR.CalculationMode);

            // The calculation mode is rendered as a drop-down whose entries come from the
            // MovableLeasingAmortizationsCalcMode type.
            Define(e => e.Entity.Amortizations.CalculationMode)
                .SetPropertyOrder(i++)
                .SetDropDownListEntity(typeof(MovableLeasingAmortizationsCalcMode))                
                .SetGroup(amortGroup)
                .SetPageToGroup(pageGroup, page);
            
            // The fictitious length field follows the calculation mode inside the amortization
            // group.
            Define(e => e.Entity.Amortizations.FictitiousLength)
                .SetPropertyOrder(i++)
                .SetGroup(amortGroup)
                .SetPageToGroup(pageGroup, page);

            // The extra HTML attributes are merged into any existing ones rather than replacing
            // them. The same size 1 and byte-typed decimals 6 pair is repeated on every rate-like
            // field below.
            Define(e => e.Entity.Amortizations.CalcRate)
                .SetPropertyOrder(i++)
                .SetGroup(amortGroup)
                .SetPageToGroup(pageGroup, page)                 
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);

            // The currency-amount template receives i++ by value, so it uses one ordered slot just
            // as a Define call does. It pairs the first-annuity amount with the FirstRedemptionCcy
            // property as its currency.
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.Amortizations.FirstAnnuity, e => e.Entity.FirstRedemptionCcy, null, directionConverter, 1, amortGroup, pageGroup, page);

            // This flag sits between the two currency amounts, so the first annuity and its flag
            // stay next to each other on the page.
            Define(e => e.Entity.Amortizations.UseFirstAnnuity)
                .SetPropertyOrder(i++)
                .SetGroup(amortGroup)
                .SetPageToGroup(pageGroup, page);

            // The first redemption uses the same FirstRedemptionCcy property as the first annuity,
            // so both amounts always show one shared currency.
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.Amortizations.FirstRedemption, e => e.Entity.FirstRedemptionCcy, null, directionConverter, 1, amortGroup, pageGroup, page);

            // This is the last field of the amortization group, placed directly after the first
            // redemption amount.
            Define(e => e.Entity.Amortizations.AdjustFirstAmortization)
                .SetPropertyOrder(i++)
                .SetGroup(amortGroup)
                .SetPageToGroup(pageGroup, page);

            var interestsGroup = new PropertyGroup(() => SR.InterestsCalculationMode);
            
            // CalcBasis lives under MaturityDates in the entity but is shown in the interests
            // group, because the group is chosen by SetGroup and not by the property path.
            Define(e => e.Entity.Interests.MaturityDates.CalcBasis)
                .SetPropertyOrder(i++)
                .SetGroup(interestsGroup)
                .SetPageToGroup(pageGroup, page);

            // The interest calculation mode is a drop-down backed by the InterestsCalculationMode
            // type.
            Define(e => e.Entity.Interests.CalculationMode)
                .SetPropertyOrder(i++)
                .SetGroup(interestsGroup)
                .SetPageToGroup(pageGroup, page)        
                .SetDropDownListEntity(typeof(InterestsCalculationMode));
            
            // OPMinusAmort and AccrIntBasis finish the interests group, and each still uses one
            // slot from the shared counter.
            Define(e => e.Entity.Interests.OPMinusAmort).SetPropertyOrder(i++).SetGroup(interestsGroup).SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Interests.MaturityDates.AccrIntBasis).SetPropertyOrder(i++).SetGroup(interestsGroup).SetPageToGroup(pageGroup, page);

            var intRatesGroup = new PropertyGroup(() => SR.Rates);

            // The Rates container gets an order number and a page but no group, so it uses one
            // slot of the counter before its child fields. The MaturityDates container above gets
            // neither an order nor a group.
            Define(e => e.Entity.Interests.Rates).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Interests.Rates.RateType).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Interests.Rates.FixedRate).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            // The variable rate is a lookup to IndexRate that shows each candidate's Code.
            Define(e => e.Entity.Interests.Rates.VarRate)
                .SetPropertyOrder(i++)
                .SetGroup(intRatesGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupDisplayProperty<IndexRate>(x => x.Code);
            Define(e => e.Entity.Interests.Rates.Coefficient).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.Rates.Margin).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.Rates.Floor).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.Rates.Ceiling).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            // Predetermined closes the rates group and is the only rate field without the decimals
            // attribute.
            Define(e => e.Entity.Interests.Rates.Predetermined).SetPropertyOrder(i++).SetGroup(intRatesGroup).SetPageToGroup(pageGroup, page);


            // The two broken-period flags form their own group between the regular rates and the
            // broken-period rate blocks.
            var tBrGroup = new PropertyGroup(() => SR.BrokenPeriods); 

            Define(e => e.Entity.Interests.BrokenAtBeginning).SetPropertyOrder(i++).SetGroup(tBrGroup).SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Interests.BrokenAtEnd).SetPropertyOrder(i++).SetGroup(tBrGroup).SetPageToGroup(pageGroup, page);

            var bRBrGroup =
                new PropertyGroup(() => SR.BrokenBeginningRates);

            // The broken-beginning rate block repeats the Rates layout field for field: the
            // container without a group, then rate type, fixed rate, variable rate lookup,
            // coefficient, margin, floor, ceiling and predetermined. Changing one block usually
            // means changing the other two as well.
            Define(e => e.Entity.Interests.BrokenBeginningRates).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Interests.BrokenBeginningRates.RateType).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Interests.BrokenBeginningRates.FixedRate).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);

            // Like the regular variable rate, this lookup displays IndexRate.Code.
            Define(e => e.Entity.Interests.BrokenBeginningRates.VarRate)
                .SetPropertyOrder(i++)
                .SetGroup(bRBrGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupDisplayProperty<IndexRate>(x => x.Code);

            Define(e => e.Entity.Interests.BrokenBeginningRates.Coefficient).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenBeginningRates.Margin).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenBeginningRates.Floor).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenBeginningRates.Ceiling).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);

            Define(e => e.Entity.Interests.BrokenBeginningRates.Predetermined).SetPropertyOrder(i++).SetGroup(bRBrGroup).SetPageToGroup(pageGroup, page);


            var bEndrGroup = new PropertyGroup(() => SR.BrokenEndRates);

            // The broken-end rate block is the last in the method, so its Predetermined field
            // holds the highest order number, and the caller continues from the next value.
            Define(e => e.Entity.Interests.BrokenEndRates).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Interests.BrokenEndRates.RateType).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Interests.BrokenEndRates.FixedRate).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenEndRates.VarRate)
                .SetPropertyOrder(i++)
                .SetGroup(bEndrGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupDisplayProperty<IndexRate>(x => x.Code);
            Define(e => e.Entity.Interests.BrokenEndRates.Coefficient).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenEndRates.Margin).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenEndRates.Floor).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenEndRates.Ceiling).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page).SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.Interests.BrokenEndRates.Predetermined).SetPropertyOrder(i++).SetGroup(bEndrGroup).SetPageToGroup(pageGroup, page);
        }
        #endregion
    }
}

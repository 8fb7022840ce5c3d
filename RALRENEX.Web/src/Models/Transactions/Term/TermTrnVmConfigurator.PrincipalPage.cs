/*
 * Registers the layout of the principal page of a term transaction form: the maturity-date fields,
 * the amortization calculation-mode fields and the interest-rate fields. Each property goes
 * through the configurator's fluent Define chain, which gives it a display position, places it on
 * the caller's page and group, and groups it under a captioned, responsive grid section. The
 * caller supplies the page, the page group and a shared ordering counter, so this method slots its
 * fields into a larger sequence of page configurations. The two currency amounts use the shared
 * currency-amount template rather than Define so that each amount is tied to a currency field.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public partial class TermTrnVmConfigurator<TVM, TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TScheduleModel, TPaymentModel> :
        BaseTransactionVmConfigurator<TVM>

        where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel
    {
        /// <summary>
        /// The counter is passed by ref so the caller sees how many positions were used and can
        /// keep numbering fields on the following pages. Nineteen properties each take one value,
        /// so a counter entering at 10 leaves at 29.
        /// </summary>
        protected void ConfigurePrincipalPage(
            ref int i,
            PageGroup pageGroup,
            Page page,
            ICashDirectionConverter converter)
        {
            // Sections are created before their fields and handed to each field through SetGroup,
            // so fields sharing one instance are laid out together under the MaturityDates
            // caption.
            var amortizationsGroup = new PropertyGroup(
                () => SR.MaturityDates,
                new ResponsiveGridLayoutBuilder()
            );

            // The container property is placed on the page without an order or a group; only its
            // child fields below are numbered and grouped.
            Define(x => x.Entity.Amortizations.MaturityDates)
                .SetPageToGroup(pageGroup, page);

            // The third argument to SetEnumChoice is the set of periodicities that the helper
            // lists under the Term durability key. Cast<object>() turns that typed list into a
            // sequence of objects for this argument.
            Define(x => x.Entity.Amortizations.MaturityDates.Periodicity)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(amortizationsGroup)
                .SetEnumChoice(false, false,
                    TrnPeriodicitiesHelper.ForbiddenByDurability[DITransactionDurability.Term].Cast<object>());

            Define(x => x.Entity.Amortizations.MaturityDates.FirstDate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(amortizationsGroup);

            // The display name is replaced with the AmortizationPayments caption, and
            // SetDisabled(true, false) renders the count as not editable.
            Define(x => x.Entity.Amortizations.MaturityDates.NumberOfPayments)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(amortizationsGroup)
                .SetDisplayName(SR.AmortizationPayments)
                .SetAdditionalHtmlAttributes(new
                {
                    style = "width: auto;"
                })
                .SetDisabled(true, false);

            Define(x => x.Entity.Amortizations.MaturityDates.EndOfMonth)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(amortizationsGroup);

            Define(x => x.Entity.Amortizations.MaturityDates.Prepaid)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(amortizationsGroup);

            // The caption comes from RALRENEX.BL.SR, named in full to tell it apart from the SR
            // used for the other two sections.
            var calculationModeGroup = new PropertyGroup(
                () => RALRENEX.BL.SR.CalculationMode,
                new ResponsiveGridLayoutBuilder()
            );

            Define(x => x.Entity.Amortizations.CalculationMode)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(calculationModeGroup)
                .SetAdditionalHtmlAttributes(new { style = "width: 300px;" });

            Define(x => x.Entity.Amortizations.FictitiousLength)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(calculationModeGroup)
                .SetAdditionalHtmlAttributes(new { style = "width: auto;" });

            Define(x => x.Entity.Amortizations.UseFirstAnnuity)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(calculationModeGroup);

            // The template takes the configurator, the next order number, the amount property and
            // its currency property, and places the field in calculationModeGroup on the same
            // page. With currencyReadOnly set, the currency is shown from FirstRedemptionCcy but
            // cannot be edited here. The returned definition is still fluent, so the width
            // attribute is chained onto it.
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<TVM, long>(
                    this,
                    i++,
                    e => e.Entity.Amortizations.FirstAnnuity,
                    e => e.Entity.FirstRedemptionCcy, null, converter, 1, calculationModeGroup, pageGroup, page,
                    currencyReadOnly: true)

                .SetAdditionalHtmlAttributes(new { style = "width: auto;" });

            Define(x => x.Entity.Amortizations.AdjustFirstAmortization)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(calculationModeGroup);

            // Set up the same way as FirstAnnuity and bound to the same FirstRedemptionCcy, so
            // both first amounts always display in one currency.
            BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount<TVM, long>(
                    this,
                    i++,
                    e => e.Entity.Amortizations.FirstRedemption,
                    e => e.Entity.FirstRedemptionCcy, null, converter, 1, calculationModeGroup, pageGroup, page,
                    currencyReadOnly: true)

                .SetAdditionalHtmlAttributes(new { style = "width: auto;" });

            var rateGroup = new PropertyGroup(
                () => SR.Rates,
                new ResponsiveGridLayoutBuilder()
            );

            // Unlike MaturityDates, the Rates container takes an order number, so the first rate
            // field is numbered one after it.
            Define(x => x.Entity.Amortizations.Rates)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page);

            // Rendered as an enum choice, and the extra CSS class styles the radio buttons when
            // they are disabled.
            Define(x => x.Entity.Amortizations.Rates.RateType)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetEnumChoice(false, false)
                .AddCssClasses("disabled-black-radio");

            // AddToExisting merges the min and step attributes into any attributes the field
            // already has instead of replacing them. The same pair is applied to Coefficient,
            // Margin, Floor and Ceiling.
            Define(x => x.Entity.Amortizations.Rates.FixedRate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { min = 1, step = (byte)6 },
                    AdditionType.AddToExisting);

            // The variable rate is a lookup to IndexRate, and each choice is shown by its Code.
            Define(x => x.Entity.Amortizations.Rates.VarRate)
                .SetLookupDisplayProperty<IndexRate>(x => x.Code)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup);

            Define(x => x.Entity.Amortizations.Rates.Coefficient)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { min = 1, step = (byte)6 },
                    AdditionType.AddToExisting);

            Define(x => x.Entity.Amortizations.Rates.Margin)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { min = 1, step = (byte)6 },
                    AdditionType.AddToExisting);

            Define(x => x.Entity.Amortizations.Rates.Floor)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { min = 1, step = (byte)6 },
                    AdditionType.AddToExisting);

            // Ceiling is the last rate field, so i is left one past the position it was given.
            Define(x => x.Entity.Amortizations.Rates.Ceiling)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { min = 1, step = (byte)6 },
                    AdditionType.AddToExisting);
        }
    }
}

/*
 * Registers the fields of the movable leasing characteristics page: for each entity property it
 * sets the display order, the property group, the page within the page group and any labels,
 * lookups or HTML attributes. Four groups are built in turn, with properties attached to whichever
 * group was created last. The first is a general group of amounts, rates and quotation places.
 * Next comes an untitled group of dates, setup options and the financial line lookup, then
 * guaranty and residual value groups. One fixed debit flag drives both quotation templates and the
 * financial line category filter.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GeneralPropertyTemplates = BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator
        : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        /// <summary>
        /// Each property definition or template call takes the current value of i and then
        /// increments it, and this happens 26 times, so a caller passing i = 10 gets 36 back and
        /// can keep numbering further pages from there.
        /// </summary>
        protected void ConfigureCharacteristicsPage(ref int i, PageGroup pageGroup, Page page, ICashDirectionConverter directionConverter)
        {
            // Passed as isDebit to the credit line quotation, passed by position to the
            // change-currency quotation, and used to choose Financing over Investment in the
            // financial line lookup filter; changing it switches all three together.
            bool dbFinLine = true;

            // The other three groups use the same layout builder and constructor arguments and
            // differ only in their title delegate.
            var characteristicsGroup = new PropertyGroup(
                () => SR.General,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 1, 0),
                string.Empty, true, true, null, true, null);

            // Transaction amount and currency are both read-only here; its style attribute is
            // applied with ReplaceExisting, while the rate fields below use AddToExisting.
            GeneralPropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.Properties.TrnAmount, e => e.Entity.Properties.TrnCcy, null, directionConverter, 1, characteristicsGroup, pageGroup, page, currencyReadOnly: true, isAmountReadOnly: true).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.ReplaceExisting, true);

            // The label joins the credit line and applied rate resource strings with a space, and
            // the rate is placed at grid position 1 across six grid columns.
            Define(e => e.Entity.Properties.FinLineRate)
                .SetPropertyOrder(i++)
                .SetGroup(characteristicsGroup)
                .SetPageToGroup(pageGroup, page)
                .SetAdditionalHtmlAttributes(
                    new { positionInGrid = 1, hidden = "false", gridColumns = 6 },
                    AdditionType.AddToExisting,
                    true)
                .SetDisplayName($"{RALRENEX.BL.SR.CreditLine} {RALRENEX.BL.SR.AppliedRate}");

            // The Define builder for FinLineQP is handed to the template along with the path pairs
            // it works between: transaction amount and currency as one side, credit line amount
            // and currency as the other. It also receives the transaction date, the rent bank
            // account, and the QP and rate paths themselves.
            PropertyTemplates.ConfigureQuotationPlaceForFinLine(
                this,
                i++,
                Define(e => e.Entity.Properties.FinLineQP),
                e => e.Entity.Properties.TrnAmount,
                e => e.Entity.Properties.TrnCcy,
                e => e.Entity.FinLineAmount,
                e => e.Entity.FinLineCcy,
                e => e.Entity.Properties.TrnDate,
                e => e.Entity.Flows.Rent.Bank.Acc,
                e => e.Entity.Properties.FinLineQP,
                e => e.Entity.Properties.FinLineRate,
                isDebit: dbFinLine,
                colSpan: 1,
                categoryGoup: characteristicsGroup,
                pageGroup: pageGroup,
                page: page);

            // The previous version's amount and currency are shown read-only, beside the
            // change-currency rate and quotation that follow.
            GeneralPropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.PrevCcyAmount, e => e.Entity.PrevVersionCcy, null, directionConverter, 1, characteristicsGroup, pageGroup, page, currencyReadOnly: true, isAmountReadOnly: true).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.ReplaceExisting, true);

            // The skip predicate asks whether the current renegotiation is a currency change and
            // is combined with Or, as SetToSkip's combination mode; gridColumns is given as a byte
            // here, while the credit line rate passes an int.
            Define(e => e.Entity.Setup.ChangeCcyRate)
                .SetPropertyOrder(i++)
                .SetGroup(characteristicsGroup)
                .SetToSkip(
                    (helper, instance) => IsRenegotiation(helper, RenegotiationType.ChangeCurrency),
                    ConditionalFunctionUsage.Or)
                .SetPageToGroup(pageGroup, page)
                .SetAdditionalHtmlAttributes(
                    new { positionInGrid = 1, hidden = "false", gridColumns = (byte)6 },
                    AdditionType.AddToExisting,
                    true);

            // Quotes from the previous version's amount and currency to the current transaction
            // amount and currency. It is dated by StartDate rather than the transaction date used
            // for the credit line, and it takes the same currency-change renegotiation predicate
            // as the rate field above.
            PropertyTemplates.ConfigureQuotationPlaceForChangeCcy(
                this,
                i++,
                Define(e => e.Entity.Setup.ChangeCcyQP),
                e => e.Entity.PrevCcyAmount,
                e => e.Entity.PrevVersionCcy,
                e => e.Entity.Properties.TrnAmount,
                e => e.Entity.Properties.TrnCcy,
                e => e.Entity.Properties.StartDate,
                e => e.Entity.Flows.Rent.Bank.Acc,
                dbFinLine,
                e => e.Entity.Setup.ChangeCcyQP,
                e => e.Entity.Setup.ChangeCcyRate,
                e => e.Entity.Setup.ChangeCcyRateDate,
                (helper, instance) => IsRenegotiation(helper, RenegotiationType.ChangeCurrency),
                colSpan: 1,
                categoryGoup: characteristicsGroup,
                pageGroup: pageGroup,
                page: page);

            // Titled with a single space, so the heading is blank; every property from the
            // transaction date through the financial line lookup goes into this group.
            var leftSideGroup = new PropertyGroup(
                () => " ",
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 1, 0),
                string.Empty, true, true, null, true, null);

            Define(e => e.Entity.Properties.TrnDate)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Properties.StartDate)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Properties.EndDate)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page);

            // Deferment is configured as an enum choice with both flags false, the same call used
            // later for the guaranty and residual calculation bases.
            Define(e => e.Entity.Setup.Deferment)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page)
                .SetEnumChoice(false, false);

            Define(e => e.Entity.Setup.AdjustInterests)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Setup.IrrevocablePeriods)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Setup.BuyOptionExercise)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page);

            // Labelled with the same credit line resource string that prefixes the credit line
            // rate label.
            Define(e => e.Entity.Properties.HasFinLine)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page)
                .SetDisplayName(RALRENEX.BL.SR.CreditLine);

            // FinLineConversion also serves as one of the inputs that filter the financial line
            // lookup below.
            Define(e => e.Entity.Properties.FinLineConversion)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGroup)
                .SetPageToGroup(pageGroup, page)
                .SetDisplayName(RALRENEX.BL.SR.FinLineConversion);

            // The lookup is limited to lines whose Category equals the chosen category;
            // ToString("d") sends the enum's numeric value, not its name. It is further filtered
            // by seven view model paths, each mapped onto the same target path. The paths are
            // start date, credit line conversion, transaction currency, transaction type, company,
            // counterparty and rent bank account, and the last five are marked Independent. These
            // paths start at MovableLeasingVM without the Entity prefix used in Define. Lookup
            // entries are displayed as the line's code and description separated by a dash.
            Define(e => e.Entity.FinancialLine)
            .SetPropertyOrder(i++)
            .SetGroup(leftSideGroup)
            .SetPageToGroup(pageGroup, page)
            .SetDisplayName(SR.LineCode)
                    .SetLookupPropertyFilters(
                        new EntityFilterParametersBuilder<BaseFinancialLine, long>()
                            .Add(entity => entity.Category, FilterOperator.Equal, (dbFinLine ? DITransactionCategory.Financing : DITransactionCategory.Investment).ToString("d")))
                    .SetPropertyFilteredBy(
                        new List<(PropertyPathInfo path, PropertyFilter filter)>
                        {
                            (PropertyPathInfo.Create<MovableLeasingVM, DateTime>(e => e.Properties.StartDate),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, DateTime>(e => e.Properties.StartDate)
                                }),
                            (PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Properties.FinLineConversion),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Properties.FinLineConversion)
                                }),
                            (PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.Properties.TrnCcy.Id),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.Properties.TrnCcy.Id),
                                    Independent = true
                                }),
                            (PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.GeneralInfo.Type.Id),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.GeneralInfo.Type.Id),
                                    Independent = true
                                }),
                            (PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Company.Id),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Company.Id),
                                    Independent = true
                                }),
                            (PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                                    Independent = true
                                }),
                            (PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Flows.Rent.Bank.Acc.Id),
                                new PropertyFilter()
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Flows.Rent.Bank.Acc.Id),
                                    Independent = true
                                })
                        })
                    .SetLookupDisplayProperty("{0} - {1}",
                        new PropertyPathInfo((Expression<Func<FinancialLineDetail, string>>)(e => e.FinancialLine.Code)),
                        new PropertyPathInfo((Expression<Func<FinancialLineDetail, string>>)(e => e.FinancialLine.Description)));

            // The guaranty group holds its calculation basis, percentage, amount and payment and
            // repayment dates.
            var leftSideGuaranty = new PropertyGroup(
                () => RALRENEX.BL.SR.Guaranty,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 1, 0),
                string.Empty, true, true, null, true, null);

            Define(e => e.Entity.Setup.Guaranty.CalcBasis)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGuaranty)
                .SetPageToGroup(pageGroup, page)
                .SetEnumChoice(false, false);

            // The percentage of the transaction amount is shown with two decimals at grid position
            // 1.
            Define(e => e.Entity.Setup.Guaranty.PercentOfTrnAmount)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGuaranty)
                .SetPageToGroup(pageGroup, page)
                .SetAdditionalHtmlAttributes(new { positionInGrid = 1, decimals = 2 }, AdditionType.AddToExisting, true);

            // The guaranty amount is shown read-only in the first redemption currency, not the
            // transaction currency.
            GeneralPropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.Setup.Guaranty.Amount, e => e.Entity.FirstRedemptionCcy, null, directionConverter, 1, leftSideGuaranty, pageGroup, page, currencyReadOnly: true, isAmountReadOnly: true).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.ReplaceExisting, true);

            Define(e => e.Entity.Setup.Guaranty.PaymentDate)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGuaranty)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Setup.Guaranty.RepaymentDate)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideGuaranty)
                .SetPageToGroup(pageGroup, page);

            // The residual value group mirrors the guaranty group's basis, percentage, amount and
            // payment date, but ends with a not-discounted flag instead of a repayment date.
            var leftSideResidual = new PropertyGroup(
                () => RALRENEX.BL.SR.ResidualValue,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 1, 0),
                string.Empty, true, true, null, true, null);

            Define(e => e.Entity.Setup.Residual.CalcBasis)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideResidual)
                .SetPageToGroup(pageGroup, page)
                .SetEnumChoice(false, false);

            Define(e => e.Entity.Setup.Residual.PercentOfTrnAmount)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideResidual)
                .SetPageToGroup(pageGroup, page)
                .SetAdditionalHtmlAttributes(new { positionInGrid = 1, decimals = 2 }, AdditionType.AddToExisting, true);

            // Like the guaranty amount, the residual amount is read-only and uses the first
            // redemption currency.
            GeneralPropertyTemplates.ConfigureCurrencyAmount<MovableLeasingVM, long>(this, i++, e => e.Entity.Setup.Residual.Amount, e => e.Entity.FirstRedemptionCcy, null, directionConverter, 1, leftSideResidual, pageGroup, page, currencyReadOnly: true, isAmountReadOnly: true).SetAdditionalHtmlAttributes(new { style = "width: auto;" }, AdditionType.ReplaceExisting, true);

            Define(e => e.Entity.Setup.Residual.PaymentDate)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideResidual)
                .SetPageToGroup(pageGroup, page);

            // This is the last property to take an order value, so i now points to the position
            // after all 26 fields on this page.
            Define(e => e.Entity.Setup.Residual.NotDiscounted)
                .SetPropertyOrder(i++)
                .SetGroup(leftSideResidual)
                .SetPageToGroup(pageGroup, page);
        }
    }
}

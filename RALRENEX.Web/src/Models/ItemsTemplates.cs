/*
 * Builds grid-table settings for the child collections of transaction and financial-line view
 * models: taxes, flat fees, penalties, financial-line details and financial-line fees. Each
 * extension method first defines the collection property as a table whose rows can be added,
 * edited and deleted, placed in a property group and optionally on a page. It then defines each
 * column of the row type with a caption, width, format, validation rule, lookup filter and
 * client-side change handler path. The caller passes a running order counter i. Every visible item
 * takes the next value, hidden columns take none, and the advanced counter is returned so the
 * caller can keep numbering the properties that follow.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Transactions;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models
{
    /// <summary>
    /// Static extension methods on ViewModelConfigurator that hold no state of their own; each call
    /// works only on the configurator, expression and counter passed to it, so calls can be chained
    /// by feeding each returned counter into the next call.
    /// </summary>
    public static class ItemsTemplates
    {
        #region Moveable Leasing Transaction

        /// <summary>
        /// Configures the taxes table of a movable-leasing view model with four columns: a tax
        /// flag, a calculation basis, an amount and a residual-value flag. With i = 10 the table
        /// gets order 10 and the columns 11 to 14, and 15 is returned for the caller's next
        /// property.
        /// </summary>
        internal static int ConfigureMovableLeasingTaxes<T, TId>
        (
            this ViewModelConfigurator<T, TId> vmConfigurator,
            System.Linq.Expressions.Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<IMovableLeasingTax>>> propertyExpression,
            PropertyGroup group,
            int i,
            PageGroup pageGroup = null,
            Page page = null
        )
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // Declares the collection itself as an editable table in the given group; it takes the
            // first order value before any column does, so the table always sorts ahead of its own
            // columns.
            vmConfigurator
                .Define(propertyExpression)
                    .SetPropertyOrder(i++)
                    .SetGroup(group)
                    .SetCustomType(CustomType.Table, false, false)
                    .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);

            // Page placement is applied only when both pageGroup and page are given; if either is
            // null the table keeps just its group setting. Define is called a second time on the
            // same expression to add this placement.
            if (pageGroup != null && page != null)
            {
                vmConfigurator
                    .Define(propertyExpression)
                        .SetPageToGroup(pageGroup, page);
            }

            // Six zeros after the point give the fixed format "#,0.000000", independent of the
            // user's culture, so tax amounts show six decimals with thousands grouping.
            string amountFormat = $"#,0.{new string('0', 6)}";
            // pm holds the field builder returned for the current column and is reassigned column
            // by column; the lambda picks the row member the column binds to.
            var pm = vmConfigurator
                    .DefineTableField<IMovableLeasingTax, bool>(propertyExpression, entity => entity.Tax);
            // Widths in this table are percentages: 10 + 20 + 12 + 10 make up 52 per cent across
            // the four columns. A null align leaves the alignment unset.
            pm.SetTableField(SR.IsTax, order: i++,
                            width: 10,
                            widthType: WidthType.PerCent,
                            align: null);

            pm = vmConfigurator
                    .DefineTableField<IMovableLeasingTax, TrnTaxCalculationBasis>(propertyExpression, entity => entity.CalcBasis);
            // The calculation basis is a combobox whose change handler lives in the
            // movable-leasing card client module, while the term-transaction taxes call the shared
            // transaction utilities module instead.
            pm.SetTableField(RALRENEX.BL.SR.CalcBasis, order: i++,
                            width: 20,
                            widthType: WidthType.PerCent,
                            align: null,
                            fieldType: DetailFieldType.Combobox,
                            changeHandler: "braderex.moduleData[\"braderex.movableLeasingCard\"].instance.taxesCalcBasisOnChange"
                            );
            // This runs after DefineTableField for the same member, so the drop-down settings
            // attach to the calculation-basis column defined just above; the enum type is given as
            // the list source and no additional filter values are passed.
            vmConfigurator.GetTableFieldDescriptor<IMovableLeasingTax, TrnTaxCalculationBasis>(propertyExpression, entity => entity.CalcBasis)
                       .SetDropDownListEntity(typeof(TrnTaxCalculationBasis), true, null, null, null, true, null, false);

            pm = vmConfigurator
                    .DefineTableField<IMovableLeasingTax, decimal>(propertyExpression, entity => entity.Amount);
            // Amounts use the shared client template for tax amounts, the six-decimal format with
            // a matching decimals count of 6, and the Kendo rule "min: 0", so negative entries
            // fail validation in the grid.
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.Amount, order: i++,
                               width: 12,
                               customTemplate: new CustomTemplate("braderex.moduleData[\"braderex.commonTrnUtils\"].instance.taxesAmountTemplate"),
                               format: amountFormat,
                               decimals: 6,
                               widthType: WidthType.PerCent,
                               kendoValidation: "min: 0");

            pm = vmConfigurator
                    .DefineTableField<IMovableLeasingTax, bool>(propertyExpression, entity => entity.ResidualValue);
            // Residual value is the last column; its order is read before i is advanced, so the
            // returned value is one past it.
            pm.SetTableField(RALRENEX.BL.SR.ResidualValue, order: i++,
                            width: 10,
                            widthType: WidthType.PerCent,
                            align: null);
            // Returning the advanced counter lets the caller place further properties after this
            // table with distinct order values.
            return i;
        }

        #endregion

        #region Taxes

        /// <summary>
        /// Tax generation for term transactions
        /// </summary>
        internal static int ConfigureTermTransactionTaxes<T, TId>
            (
                this ViewModelConfigurator<T, TId> vmConfigurator,
                System.Linq.Expressions.Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<ITermTransactionTax>>> propertyExpression,
                PropertyGroup group,
                int i,
                PageGroup pageGroup = null,
                Page page = null
            )
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // Uses the same table set-up as the movable-leasing taxes, but with five columns: tax
            // flag, calculation basis, amount, interests flag and amortization flag. From i = 0
            // the table takes 0, the columns 1 to 5, and 6 is returned.
            vmConfigurator
                .Define(propertyExpression)
                    .SetPropertyOrder(i++)
                    .SetGroup(group)
                    .SetCustomType(CustomType.Table, false, false)
                    .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);
            // Both page arguments must be non-null for the page assignment to happen; otherwise
            // only the group set above applies.
            if (pageGroup != null && page != null)
            {
                vmConfigurator
                    .Define(propertyExpression)
                        .SetPageToGroup(pageGroup, page);
            }

            // When T passes the IsSubclassOfRawGeneric check against the open ShortTermTransaction
            // type with five type parameters, the PercentOfAmortization value, as its enum string,
            // is prepared as an extra filter value for the calculation-basis drop-down; for any
            // other T the array is null.
            object[] additionalFilters = typeof(T).IsSubclassOfRawGeneric(typeof(ShortTermTransaction<,,,,>))
                ? new object[] { TrnTaxCalculationBasis.PercentOfAmortization.ToStringEnumVal() } : null;

            // Fixed six-decimal amount format, the same as in the movable-leasing taxes, so it
            // does not follow the user's culture.
            string amountFormat = $"#,0.{new string('0', 6)}";

            var pm = vmConfigurator
                    .DefineTableField<ITermTransactionTax, bool>(propertyExpression, entity => entity.Tax);
            // Percentage widths in this table total 5 + 15 + 10 + 10 + 10 = 50 across the five
            // columns.
            pm.SetTableField(SR.IsTax, order: i++,
                            width: 5,
                            widthType: WidthType.PerCent,
                            align: null);

            pm = vmConfigurator
                    .DefineTableField<ITermTransactionTax, TrnTaxCalculationBasis>(propertyExpression, entity => entity.CalcBasis);
            // The calculation-basis change handler is taken from the shared transaction utilities
            // client module.
            pm.SetTableField(RALRENEX.BL.SR.CalcBasis, order: i++,
                            width: 15,
                            widthType: WidthType.PerCent,
                            align: null,
                            fieldType: DetailFieldType.Combobox,
                            changeHandler: "braderex.moduleData[\"braderex.commonTrnUtils\"].instance.taxesCalcBasisOnChange");
            // The seventh argument carries additionalFilters, which is the only difference from
            // the movable-leasing call; it holds a value only for short-term transaction types.
            vmConfigurator.GetTableFieldDescriptor<ITermTransactionTax, TrnTaxCalculationBasis>(propertyExpression, entity => entity.CalcBasis)
                       .SetDropDownListEntity(typeof(TrnTaxCalculationBasis), true, null, null, null, true, additionalFilters, false);

            pm = vmConfigurator
                    .DefineTableField<ITermTransactionTax, decimal>(propertyExpression, entity => entity.Amount);
            // Same amount template, six-decimal format and "min: 0" rule as the other tax tables,
            // here 10 per cent wide.
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.Amount, order: i++,
                               width: 10,
                               customTemplate: new CustomTemplate("braderex.moduleData[\"braderex.commonTrnUtils\"].instance.taxesAmountTemplate"),
                               format: amountFormat,
                               decimals: 6,
                               widthType: WidthType.PerCent,
                               kendoValidation: "min: 0");

            pm = vmConfigurator
                    .DefineTableField<ITermTransactionTax, bool>(propertyExpression, entity => entity.Interests);
            // Interests and Amortization are plain boolean columns with no change handler or
            // validation.
            pm.SetTableField(RALRENEX.BL.SR.Interests, order: i++,
                            width: 10,
                            widthType: WidthType.PerCent,
                            align: null);

            pm = vmConfigurator
                    .DefineTableField<ITermTransactionTax, bool>(propertyExpression, entity => entity.Amortization);
            pm.SetTableField(RALRENEX.BL.SR.Amortization, order: i++,
                            width: 10,
                            widthType: WidthType.PerCent,
                            align: null);

            // Returns i advanced by six: one for the table and one for each of the five columns.
            return i;
        }

        #endregion Taxes

        #region Flat Fees
        /// <summary>
        /// Flat Fees generation for Transaction
        /// </summary>
        internal static int ConfigureTransactionFees<TTrn, TId>
        (
            this ViewModelConfigurator<TTrn, TId> vmConfigurator,
            System.Linq.Expressions.Expression<Func<EntityWithExtenders<TTrn, TId>, IEnumerable<ITransactionFee>>> propertyExpression,
            PropertyGroup group,
            int i,
            PageGroup pageGroup = null,
            Page page = null
        )
            where TTrn : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // Builds a table with twelve visible columns and two hidden ones. The table and the
            // visible columns take i to i + 12, and i + 13 is returned.
            vmConfigurator
                .Define(propertyExpression)
                    .SetPropertyOrder(i++)
                    .SetGroup(group)
                    .SetCustomType(CustomType.Table, false, false)
                    .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);

            // Page placement again requires both page arguments to be non-null.
            if (pageGroup != null && page != null)
            {
                vmConfigurator
                    .Define(propertyExpression)
                        .SetPageToGroup(pageGroup, page);
            }

            // Decimal digits come from the current user's culture number format, so the amount
            // column follows the user's locale: with 2 digits amountFormat is "#,0.00", with 3 it
            // is "#,0.000". The rate format stays fixed at six decimals.
            int decimalDigits = PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;
            string amountFormat = $"#,0.{new string('0', decimalDigits)}";
            string calcRateFormat = $"#,0.{new string('0', 6)}";

            // Widths in this table are in pixels. Changing the date calls the flat-fees grid
            // client handler; the same Date value also drives the rate-quote dependent filter
            // further down.
            var pm = vmConfigurator
                    .DefineTableField<ITransactionFee, DateTime>(propertyExpression, entity => entity.Date);
            pm.SetTableField(SR.Date, order: i++,
                            width: 130,
                            widthType: WidthType.px,
                            align: null,
                            changeHandler: "braderex.moduleData[\"braderex.flatFeesGrid\"].instance.onChangeItemDate"
                            );

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, Currency>(propertyExpression, entity => entity.Ccy);
            // The currency lookup displays the currency Id and is left-aligned; its change handler
            // and the rate-quote currency filter both depend on this value.
            pm.SetTableField<Currency>(BRADEREX.GeneralSetup.BL.SR.Currency, x => x.Id, order: i++,
                       width: 110,
                       widthType: WidthType.px,
                       align: HorizontalAlignment.Left,
                       fieldType: DetailFieldType.Combobox,
                       changeHandler: "braderex.moduleData[\"braderex.flatFeesGrid\"].instance.onChangeItemCcy");

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, decimal>(propertyExpression, entity => entity.Amount);
            // Amount decimals match the culture-based format, and the validation rule bounds
            // entries between 0 and 9999999999. No custom template is used here, unlike the tax
            // tables.
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.Amount, order: i++,
                               width: 130,
                               customTemplate: null,
                               format: amountFormat,
                               decimals: decimalDigits,
                               widthType: WidthType.px,
                               align: null,
                               kendoValidation: "min: 0, max:9999999999");

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, string>(propertyExpression, entity => entity.Description);
            // Description is a plain text column with no format, validation or handler.
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.Description, order: i++,
                               width: 160,
                               widthType: WidthType.px,
                               align: null);

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, Account2DI>(propertyExpression, entity => entity.Account);
            // The account lookup shows the account's master code under the AccountC caption, and
            // changing it calls the grid's account handler.
            pm.SetTableField<Account2DI>(RALRENEX.BL.SR.AccountC, x => x.Master.Code, order: i++,
                       width: 140,
                       widthType: WidthType.px,
                       align: HorizontalAlignment.Left,
                       fieldType: DetailFieldType.Combobox,
                       changeHandler: "braderex.moduleData[\"braderex.flatFeesGrid\"].instance.onChangeItemAccount");

            // Flow-code lookups are prefiltered on two conditions: the subcategory direction
            // equals Debit, written as its numeric value by the "d" format, and the subcategory
            // code does not contain the ForbiddenDIFlowCodesFilter value. The trailing true is
            // passed along with that second condition.
            EntityFilterParameters flowCodeFilter = new EntityFilterParametersBuilder<FlowCode, int>
            {
                { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, DITransactionTypeViewModelConfigurator.ForbiddenDIFlowCodesFilter, true }
            };

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, FlowCode>(propertyExpression, entity => entity.FlowCode);
            // The flow-code combobox shows the Code and applies the prefilter built just above.
            pm.SetTableField<FlowCode>(BRADEREX.Cash.BL.SR.FlowCode, x => x.Code, order: i++,
                       width: 100,
                       widthType: WidthType.px,
                       align: HorizontalAlignment.Left,
                       fieldType: DetailFieldType.Combobox,
                       lookupPrefilter: flowCodeFilter);

            pm = vmConfigurator
                     .DefineTableField<ITransactionFee, BudgetCode>(propertyExpression, entity => entity.BudgetCode);
            // Budget codes get a plain combobox showing the Code, with no prefilter and no change
            // handler.
            pm.SetTableField<BudgetCode>(BRADEREX.Cash.BL.SR.BudgetCode, x => x.Code, order: i++,
                       width: 130,
                       widthType: WidthType.px,
                       align: HorizontalAlignment.Left,
                       fieldType: DetailFieldType.Combobox);

            pm = vmConfigurator
                     .DefineTableField<ITransactionFee, QuotationPlace>(propertyExpression, entity => entity.QP);
            // The QuotationPlace column is hidden, with an empty caption, no order and no width,
            // so it stays part of the row data without taking a number from i.
            pm.SetTableField<QuotationPlace>(string.Empty, x => x.Id, order: null,
                       width: null,
                       widthType: WidthType.px,
                       hidden: true);

            #region rateQoteSection
            // The rate-quote column binds the CurrencyRateQuote member and its lookup shows qpCode
            // under the quotation-place caption.
            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, CurrencyRateQuote>(propertyExpression, entity => entity.RateQuote);
            // Each dependent filter pairs a lookup or row property with a row property compared by
            // "Equal": the quote's CurrFromId with the fee's Ccy.Id, the quote's CurrRateDate with
            // the fee's Date, and Account with Account.Id. The quotes offered therefore depend on
            // the row's currency, date and account, and they are also prefiltered to the Credit
            // direction.
            pm.SetTableField<CurrencyRateQuote>(BRADEREX.GeneralSetup.BL.SR.QuotationPlace, x => x.qpCode, order: i++,
                       width: 140,
                       widthType: WidthType.px,
                       align: HorizontalAlignment.Left,
                       fieldType: DetailFieldType.Combobox,
                       dependentFilters: new Dictionary<PropertyPathInfo, PropertyFilter>
                       {
                           { PropertyPathInfo.Create<CurrencyRateQuote, string>(e => e.CurrFromId),
                               new PropertyFilter()
                                   {
                                       TargetPropertyPath = PropertyPathInfo.Create<ITransactionFee, string>(e => e.Ccy.Id),
                                       Operator = "Equal"
                                   }
                           },

                           { PropertyPathInfo.Create<CurrencyRateQuote, DateTime?>(e => e.CurrRateDate),
                               new PropertyFilter()
                                   {
                                       TargetPropertyPath = PropertyPathInfo.Create<ITransactionFee, DateTime>(e => e.Date),
                                       Operator = "Equal"
                                   }
                           },

                           { PropertyPathInfo.Create<ITransactionFee, Account2DI>(e => e.Account),
                               new PropertyFilter()
                                   {
                                       TargetPropertyPath = PropertyPathInfo.Create<ITransactionFee, long>(e => e.Account.Id),
                                       Operator = "Equal"
                                   }
                           },
                       },
                       lookupPrefilter: new EntityFilterParametersBuilder<CurrencyRateQuote, int>
                       {
                           { entity => entity.Direction, FilterOperator.Equal, RateDirection.Credit.ToString("d") }
                       },
                       changeHandler: "braderex.moduleData[\"braderex.flatFeesGrid\"].instance.onChangeQP"
                        );

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, decimal>(propertyExpression, entity => entity.AppliedRate);
            // The applied rate uses the fixed six-decimal rate format rather than the
            // culture-based amount format.
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.CalcRate, order: i++,
                               width: 120,
                               customTemplate: null,
                               format: calcRateFormat,
                               decimals: 6,
                               widthType: WidthType.px,
                               align: null);

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, string>(propertyExpression, entity => entity.RateDirection);
            // Rate direction, spot rate and rate date are string columns, shown as text with no
            // format, template or validation.
            pm.SetTableField(SR.RateCurrencies, order: i++,
                               width: 100,
                               customTemplate: null,
                               kendoValidation: null,
                               widthType: WidthType.px,
                               align: null);

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, string>(propertyExpression, entity => entity.SpotRate);
            pm.SetTableField(SR.SpotRate, order: i++,
                               width: 100,
                               customTemplate: null,
                               kendoValidation: null,
                               widthType: WidthType.px,
                               align: null);

            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, string>(propertyExpression, entity => entity.RateDate);
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.RateDate, order: i++,
                               width: 120,
                               customTemplate: null,
                               kendoValidation: null,
                               widthType: WidthType.px,
                               align: null);
            #endregion

            // Hidden flag column with an empty caption and a null order. Like the hidden QP
            // column, it does not advance i, so the returned counter reflects only the visible
            // columns.
            pm = vmConfigurator
                    .DefineTableField<ITransactionFee, bool>(propertyExpression, entity => entity.IsActual);
            pm.SetTableField(string.Empty, order: null,
                               width: null,
                               customTemplate: null,
                               kendoValidation: null,
                               widthType: WidthType.px,
                               align: null,
                               hidden: true);

            // Returns i advanced by thirteen: the table plus twelve visible columns.
            return i;
        }

        #endregion Flat Fees

        #region Penalties

        /// <summary>
        /// Penalties generation for Transaction
        /// </summary>
        internal static int ConfigureTransactionPenalties<T, TId>
        (
            this ViewModelConfigurator<T, TId> vmConfigurator,
            System.Linq.Expressions.Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<IPenalty>>> propertyExpression,
            PropertyGroup group,
            int i,
            PageGroup pageGroup = null,
            Page page = null
        )
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // Builds a table with three columns: calculation basis, amount and payment date.
            // Orders run from i to i + 3, and i + 4 is returned.
            vmConfigurator
                .Define(propertyExpression)
                    .SetPropertyOrder(i++)
                    .SetGroup(group)
                    .SetCustomType(CustomType.Table, false, false)
                    .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);

            if (pageGroup != null && page != null)
            {
                vmConfigurator
                    .Define(propertyExpression)
                        .SetPageToGroup(pageGroup, page);
            }

            // Fixed six-decimal amount format, the same as in the tax tables.
            string amountFormat = $"#,0.{new string('0', 6)}";
            var pm = vmConfigurator
                    .DefineTableField<IPenalty, RedemptionCalculationBasis>(propertyExpression, entity => entity.CalcBasis);
            // The calculation basis here is a RedemptionCalculationBasis enum, with its own
            // penalties handler in the shared utilities module.
            pm.SetTableField(RALRENEX.BL.SR.CalcBasis, order: i++,
                            width: 15,
                            widthType: WidthType.PerCent,
                            align: null,
                            fieldType: DetailFieldType.Combobox,
                            changeHandler: "braderex.moduleData[\"braderex.commonTrnUtils\"].instance.penaltiesCalcBasisOnChange"
                            );
            // This runs after the column is defined, so the drop-down settings apply to it; the
            // enum type is the list source and no extra filter values are passed.
            vmConfigurator.GetTableFieldDescriptor<IPenalty, RedemptionCalculationBasis>(propertyExpression, entity => entity.CalcBasis)
                       .SetDropDownListEntity(typeof(RedemptionCalculationBasis), true, null, null, null, true, null, false);

            pm = vmConfigurator
                    .DefineTableField<IPenalty, decimal>(propertyExpression, entity => entity.Amount);
            // Penalty amounts reuse the tax-amount client template, the six-decimal format and the
            // non-negative rule.
            pm.SetTableField(BRADEREX.GeneralSetup.BL.SR.Amount, order: i++,
                               width: 10,
                               customTemplate: new CustomTemplate("braderex.moduleData[\"braderex.commonTrnUtils\"].instance.taxesAmountTemplate"),
                               format: amountFormat,
                               decimals: 6,
                               widthType: WidthType.PerCent,
                               kendoValidation: "min: 0");

            pm = vmConfigurator
                    .DefineTableField<IPenalty, DateTime>(propertyExpression, entity => entity.PaymentDate);
            // Payment date is 140 pixels wide in an otherwise percentage-based table and uses the
            // generic Date caption.
            pm.SetTableField(SR.Date, order: i++,
                            width: 140,
                            widthType: WidthType.px,
                            align: null);
            // Returns i advanced by four: the table plus three columns.
            return i;
        }

        #endregion

        #region FinLine Details

        /// <summary>
        /// Configures a financial-line details table whose first column depends on detailType,
        /// followed by seven columns shared by every case. With detailType Company and i = 0, the
        /// table takes 0, Company takes 1 and the shared columns take 2 to 8, so 9 is returned. A
        /// detail type other than the three handled values adds no leading column, so 8 is
        /// returned.
        /// </summary>
        internal static int ConfigureFinLineDetails<TFinLineVM, TDetail>
        (
            this ViewModelConfigurator<TFinLineVM, long> vmConfigurator,
            System.Linq.Expressions.Expression<Func<EntityWithExtenders<TFinLineVM, long>, IEnumerable<TDetail>>> propertyExpression,
            PropertyGroup propertyGroup,
            int i,
            PageGroup pageGroup,
            Page page,
            FinLineDetailType detailType,
            bool? isFinancing = null
        )
            where TFinLineVM : BaseFinancialLine
            where TDetail : IFinLineDetail
        {
            // Page placement is part of the single chain and has no null check here, so pageGroup
            // and page are always passed to SetPageToGroup, which is called before SetGroup.
            vmConfigurator
                .Define(propertyExpression)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(propertyGroup)
                .SetCustomType(CustomType.Table, false, false)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);

            // Amount columns follow the user's culture decimal digits, while the applied rate
            // keeps six decimals.
            int decimalDigits = PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;
            string amountFormat = $"#,0.{new string('0', decimalDigits)}";
            string calcRateFormat = $"#,0.{new string('0', 6)}";
            // Only one of the three branches runs, and each adds one ordered, 150-pixel-wide
            // leading lookup column.
            if (detailType == FinLineDetailType.Company)
            {
                // The cast to IFinLineDetail makes the lambda bind the interface's Company member;
                // the lookup shows the company's master code.
                vmConfigurator
                      .DefineTableField<TDetail, Company2DI>(propertyExpression, t => ((IFinLineDetail)t).Company)
                            .SetTableField<Company2DI>(BRADEREX.GeneralSetup.BL.SR.Company, x => x.Master.Code, order: i++,
                                width: 150,
                                widthType: WidthType.px,
                                align: HorizontalAlignment.Left,
                                fieldType: DetailFieldType.Combobox);
            }
            else if (detailType == FinLineDetailType.Counterparty)
            {
                // Counterparty lookups are prefiltered to parties whose master PartyType equals
                // CounterParty, which "{0:d}" formats as its numeric value in the same way
                // ToString("d") does elsewhere.
                vmConfigurator
                      .DefineTableField<TDetail, PartyBase2DI>(propertyExpression, t => ((IFinLineDetail)t).Counterparty)
                            .SetTableField<PartyBase2DI>(RALRENEX.BL.SR.Counterparty, x => x.Master.Code, order: i++,
                                width: 150,
                                widthType: WidthType.px,
                                align: HorizontalAlignment.Left,
                                fieldType: DetailFieldType.Combobox,
                                lookupPrefilter: new EntityFilterParametersBuilder<PartyBase2DI, int>
                                                        {
                                                            { entity => entity.Master.PartyType, FilterOperator.Equal,
                                                                string.Format("{0:d}", PartyType.CounterParty) }
                                                        });
            }
            else if (detailType == FinLineDetailType.TrnType)
            {
                // isFinancing must have a value on this path, because .Value on a null bool?
                // throws InvalidOperationException. true selects Financing and false selects
                // Investment, and that category's numeric string then prefilters the
                // transaction-type lookup.
                var transactionCategory = (isFinancing.Value ? DITransactionCategory.Financing : DITransactionCategory.Investment);

                vmConfigurator
                      .DefineTableField<TDetail, DITransactionType>(propertyExpression, t => ((IFinLineDetail)t).TrnType)
                          .SetTableField<DITransactionType>(RALRENEX.BL.SR.TransactionType, x => x.Code, order: i++,
                              width: 150,
                              widthType: WidthType.px,
                              align: HorizontalAlignment.Left,
                              fieldType: DetailFieldType.Combobox,
                              lookupPrefilter: new EntityFilterParametersBuilder<DITransactionType, int>
                                                        {
                                                            { entity => entity.Category, FilterOperator.Equal, transactionCategory.ToString("d") }
                                                        });
            }

            // The currency column appears in every case and calls the details grid's currency
            // handler.
            vmConfigurator
                   .DefineTableField<TDetail, Currency>(propertyExpression, t => ((IFinLineDetail)t).Currency)
                         .SetTableField<Currency>(BRADEREX.GeneralSetup.BL.SR.Currency, x => x.Id, order: i++,
                             width: 110,
                             widthType: WidthType.px,
                             align: HorizontalAlignment.Left,
                             fieldType: DetailFieldType.Combobox,
                             changeHandler: "braderex.moduleData[\"braderex.finLineDetailsGrid\"].instance.onChangeItemCcy");

            // The amount uses the culture-based format and decimals, is bounded between 0 and
            // 9999999999, and calls the details grid's amount handler on change.
            vmConfigurator
                   .DefineTableField<TDetail, decimal>(propertyExpression, t => ((IFinLineDetail)t).Amount)
                                .SetTableField(BRADEREX.GeneralSetup.BL.SR.Amount, order: i++,
                                 width: 130,
                                 format: amountFormat,
                                 decimals: decimalDigits,
                                 widthType: WidthType.px,
                                 kendoValidation: "min: 0, max:9999999999",
                                 changeHandler: "braderex.moduleData[\"braderex.finLineDetailsGrid\"].instance.onChangeItemAmount");

            // Here the quotation place is a visible combobox showing its Code with its own change
            // handler, while in both fee tables the QP column is hidden.
            vmConfigurator
                   .DefineTableField<TDetail, QuotationPlace>(propertyExpression, t => ((IFinLineDetail)t).QP)
                                .SetTableField<QuotationPlace>(BRADEREX.GeneralSetup.BL.SR.QuotationPlace, x => x.Code, order: i++,
                                 width: 170,
                                 widthType: WidthType.px,
                                 align: HorizontalAlignment.Left,
                                 fieldType: DetailFieldType.Combobox,
                                 changeHandler: "braderex.moduleData[\"braderex.finLineDetailsGrid\"].instance.onChangeQP");

            // The applied rate keeps six decimals and has a change handler, so edits to it can be
            // reacted to on the client.
            vmConfigurator
                   .DefineTableField<TDetail, decimal>(propertyExpression, t => ((IFinLineDetail)t).AppliedRate)
                            .SetTableField(BRADEREX.GeneralSetup.BL.SR.CalcRate,
                                order: i++,
                                width: 90,
                                format: calcRateFormat,
                                decimals: 6,
                                widthType: WidthType.px,
                                changeHandler: "braderex.moduleData[\"braderex.finLineDetailsGrid\"].instance.onChangeItemAppliedRate");

            // Rate direction and spot rate are string columns 100 pixels wide, with no format or
            // handler.
            vmConfigurator
                   .DefineTableField<TDetail, string>(propertyExpression, t => ((IFinLineDetail)t).RateDirection)
                            .SetTableField(SR.RateCurrencies, order: i++,
                                width: 100,
                                widthType: WidthType.px);

            vmConfigurator
                   .DefineTableField<TDetail, string>(propertyExpression, t => ((IFinLineDetail)t).SpotRate)
                            .SetTableField(SR.SpotRate, order: i++,
                                widthType: WidthType.px,
                                width: 100);

            // The main-currency amount uses the culture-based amount format; no handler or
            // validation is set on it.
            vmConfigurator
                   .DefineTableField<TDetail, decimal>(propertyExpression, t => ((IFinLineDetail)t).MainCcyAmount)
                            .SetTableField(RALRENEX.BL.SR.MainCcyAmount, order: i++,
                                width: 120,
                                format: amountFormat,
                                decimals: decimalDigits,
                                widthType: WidthType.px);

            // Returns i advanced by eight or nine, depending on whether a leading column was
            // added.
            return i;
        }

        #endregion FinLine Details

        #region FinLine Fees

        /// <summary>
        /// Configures a financial-line fees table whose 22 visible columns cover fee terms, limits,
        /// dates, codes, the account and rate details. The table and the visible columns take i to
        /// i + 22, and i + 23 is returned. The hidden QP column takes no order value.
        /// </summary>
        internal static int ConfigureFinLineFees<TFinLineVM>
        (
            this ViewModelConfigurator<TFinLineVM, long> vmConfigurator,
            System.Linq.Expressions.Expression<Func<EntityWithExtenders<TFinLineVM, long>, IEnumerable<FinLineFee>>> propertyExpression,
            PropertyGroup propertyGroup,
            int i,
            PageGroup pageGroup,
            Page page,
            bool? isFinancing = null
        )
            where TFinLineVM : BaseFinancialLine
        {
            // As in the details table, page placement is applied unconditionally inside the single
            // chain.
            vmConfigurator
                .Define(propertyExpression)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(propertyGroup)
                .SetCustomType(CustomType.Table, false, false)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);

            // These culture digits drive the amount, ceiling, minimum and maximum columns and the
            // amount tooltip minimum below.
            int decimalDigits = PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;


            // With 3 culture digits amountFormat is "#,0.000"; calcRateFormat is six decimals
            // regardless of culture and is used for the VAT and applied-rate columns.
            string amountFormat = $"#,0.{new string('0', decimalDigits)}";
            string calcRateFormat = $"#,0.{new string('0', 6)}";

            // The fee type is a combobox captioned as a fee description, and choosing a type calls
            // the fees grid's feeTypeOnChange handler.
            vmConfigurator
                   .DefineTableField<FinLineFee, FinLineFeeType>(propertyExpression, t => t.Type)
                       .SetTableField(SR.DescriptionFees, order: i++,
                        width: 160,
                        widthType: WidthType.px,
                        align: null,
                        fieldType: DetailFieldType.Combobox,
                        changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.feeTypeOnChange");

            // The currency is a required combobox, and the rate-quote dependent filter below uses
            // its Id.
            vmConfigurator
                   .DefineTableField<FinLineFee, Currency>(propertyExpression, t => t.Ccy)
                       .SetTableField<Currency>(BRADEREX.GeneralSetup.BL.SR.Currency, x => x.Id, order: i++,
                            width: 110,
                            widthType: WidthType.px,
                            align: HorizontalAlignment.Left,
                            fieldType: DetailFieldType.Combobox,
                            kendoValidation: "required: true",
                            changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.onChangeItemCcy");

            // The tooltip minimum is one smallest unit of the culture's decimal digits, written
            // invariantly: "min: 0.01" with 2 digits, "0.001" with 3, "1" with none.
            vmConfigurator
                  .DefineTableField<FinLineFee, decimal>(propertyExpression, t => t.Amount)
                         .SetTableField(SR.AmountOrPercent, order: i++,
                                width: 160,
                                format: amountFormat,
                                decimals: decimalDigits,
                                customTemplate: new CustomTemplate("braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.taxesAmountTemplate"),
                                kendoValidation: $"min: {new decimal(1, 0, 0, false, (byte)decimalDigits).ToStringInvariant()}, required: true",
                                widthType: WidthType.px);


            // Periodicity is a combobox over the FinLineFeePeriodicity enum.
            vmConfigurator
                   .DefineTableField<FinLineFee, FinLineFeePeriodicity>(propertyExpression, t => t.Periodicity)
                       .SetTableField(RALRENEX.BL.SR.Periodicity, order: i++,
                        width: 120,
                        widthType: WidthType.px,
                        align: null,
                        fieldType: DetailFieldType.Combobox);
            // The drop-down list for periodicity is configured only after the column is defined
            // above, using the enum type as its source with no extra filter values.
            vmConfigurator.GetTableFieldDescriptor<FinLineFee, FinLineFeePeriodicity>(propertyExpression, t => t.Periodicity)
                       .SetDropDownListEntity(typeof(FinLineFeePeriodicity), true, null, null, null, true, null, false);

            // The boolean is shown through a Kendo template string, "#= Prepaid ? 'Yes' : 'No' #",
            // using the localized Yes and No words. nameof keeps the template's field name tied to
            // the property if it is renamed.
            vmConfigurator
                   .DefineTableField<FinLineFee, bool>(propertyExpression, t => t.Prepaid)
                       .SetTableField(RALRENEX.BL.SR.Prepaid, order: i++,
                        width: 80,
                        widthType: WidthType.px,
                        changeHandler: null,
                        customTemplate: new CustomTemplate($"\"#= {nameof(FinLineFee.Prepaid)} ? '{MiroLin.Web.SR.Yes}' : '{MiroLin.Web.SR.No}' #\"")
                        );


            // The day-count basis appears under the CalcBasis caption as a combobox with no
            // handler.
            vmConfigurator
                   .DefineTableField<FinLineFee, DayCountBasis>(propertyExpression, t => t.CalcBasis)
                       .SetTableField(RALRENEX.BL.SR.CalcBasis, order: i++,
                        width: 150,
                        widthType: WidthType.px,
                        align: null,
                        fieldType: DetailFieldType.Combobox);

            // EndOfMonth uses the same Yes/No template pattern as Prepaid.
            vmConfigurator
                   .DefineTableField<FinLineFee, bool>(propertyExpression, t => t.EndOfMonth)
                       .SetTableField(RALRENEX.BL.SR.EndOfMonth, order: i++,
                            width: 110,
                            widthType: WidthType.px,
                            changeHandler: null,
                            customTemplate: new CustomTemplate($"\"#= {nameof(FinLineFee.EndOfMonth)} ? '{MiroLin.Web.SR.Yes}' : '{MiroLin.Web.SR.No}' #\"")
                            );

            // VAT uses the six-decimal rate format rather than the culture-based amount format,
            // and it has no validation rule.
            vmConfigurator
                  .DefineTableField<FinLineFee, decimal>(propertyExpression, t => t.VAT)
                         .SetTableField(RALRENEX.BL.SR.VAT, order: i++,
                                width: 140,
                                format: calcRateFormat,
                                decimals: 6,
                                widthType: WidthType.px);

            // The calculation type is captioned as level/step and calls feeStepLevelOnChange when
            // changed.
            vmConfigurator
                   .DefineTableField<FinLineFee, FinLineFeeCalculationType>(propertyExpression, t => t.CalcType)
                       .SetTableField(SR.LevelStep, order: i++,
                        width: 120,
                        widthType: WidthType.px,
                        align: null,
                        fieldType: DetailFieldType.Combobox,
                        changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.feeStepLevelOnChange");

            // Ceiling, minimum and maximum all use the culture-based amount format with a
            // non-negative rule.
            vmConfigurator
                   .DefineTableField<FinLineFee, decimal>(propertyExpression, t => t.Ceiling)
                         .SetTableField(RALRENEX.BL.SR.Ceiling, order: i++,
                                width: 130,
                                format: amountFormat,
                                decimals: decimalDigits,
                                widthType: WidthType.px,
                                kendoValidation: "min: 0");

            // Only the minimum has a change handler among the three limit columns.
            vmConfigurator
                 .DefineTableField<FinLineFee, decimal>(propertyExpression, t => t.Minimum)
                         .SetTableField(RALRENEX.BL.SR.Minimum, order: i++,
                                width: 130,
                                format: amountFormat,
                                decimals: decimalDigits,
                                widthType: WidthType.px,
                                kendoValidation: "min: 0",
                                changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.feeMinOnChange");

            // The maximum has the same format and rule as the ceiling, with no handler.
            vmConfigurator
              .DefineTableField<FinLineFee, decimal>(propertyExpression, t => t.Maximum)
                         .SetTableField(RALRENEX.BL.SR.Maximum, order: i++,
                                width: 130,
                                format: amountFormat,
                                decimals: decimalDigits,
                                widthType: WidthType.px,
                                kendoValidation: "min: 0");

            // Start date changes call the fees grid's date handler, and StartDate is the date the
            // rate-quote filter matches against.
            vmConfigurator
                       .DefineTableField<FinLineFee, DateTime>(propertyExpression, t => t.StartDate)
                             .SetTableField(RALRENEX.BL.SR.StartDate, order: i++,
                                width: 140,
                                widthType: WidthType.px,
                                align: null,
                                changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.onChangeItemDate");

            // End date is a plain date column with no handler.
            vmConfigurator
                       .DefineTableField<FinLineFee, DateTime>(propertyExpression, t => t.EndDate)
                             .SetTableField(RALRENEX.BL.SR.EndDate, order: i++,
                                width: 140,
                                widthType: WidthType.px,
                                align: null);

            // The flow code is required and uses the same Debit-direction and forbidden-code
            // prefilter as the transaction flat fees, written inline here.
            vmConfigurator
                   .DefineTableField<FinLineFee, FlowCode>(propertyExpression, t => t.FlowCode)
                       .SetTableField<FlowCode>(BRADEREX.Cash.BL.SR.FlowCode, x => x.Code, order: i++,
                        width: 100,
                        widthType: WidthType.px,
                        align: HorizontalAlignment.Left,
                        fieldType: DetailFieldType.Combobox,
                        kendoValidation: "required: true",
                        lookupPrefilter: new EntityFilterParametersBuilder<FlowCode, int>
                        {
                            { entity => entity.FlowSubcategory.Direction, FilterOperator.Equal, TrxDirection.Debit.ToString("d") },
                            { entity => entity.FlowSubcategory.Code, FilterOperator.DoesNotContain, DITransactionTypeViewModelConfigurator.ForbiddenDIFlowCodesFilter, true }
                        });

            // Budget codes are an optional combobox with no filter.
            vmConfigurator
                       .DefineTableField<FinLineFee, BudgetCode>(propertyExpression, t => t.BudgetCode)
                       .SetTableField<BudgetCode>(BRADEREX.Cash.BL.SR.BudgetCode, x => x.Code, order: i++,
                        width: 130,
                        widthType: WidthType.px,
                        align: HorizontalAlignment.Left,
                        fieldType: DetailFieldType.Combobox);

            // The account is required and calls the fees grid's account handler; the rate-quote
            // filter also depends on it.
            vmConfigurator
                   .DefineTableField<FinLineFee, Account2DI>(propertyExpression, t => t.Account)
                       .SetTableField<Account2DI>(RALRENEX.BL.SR.Account, x => x.Master.Code, order: i++,
                        width: 150,
                        widthType: WidthType.px,
                        align: HorizontalAlignment.Left,
                        fieldType: DetailFieldType.Combobox,
                        kendoValidation: "required: true",
                        changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.onChangeItemAccount");

            // The hidden QP column has an empty caption, a null order and a null width, so it does
            // not consume an order value.
            vmConfigurator
                       .DefineTableField<FinLineFee, QuotationPlace>(propertyExpression, t => t.QP)
                       .SetTableField<QuotationPlace>(string.Empty, x => x.Id, order: null,
                        width: null,
                        widthType: WidthType.px,
                        hidden: true);

            // The dependent filters match the ones in the transaction flat fees, except that the
            // quote's CurrRateDate is compared with the fee's StartDate. Quotes are again
            // prefiltered to the Credit direction.
            vmConfigurator
                   .DefineTableField<FinLineFee, CurrencyRateQuote>(propertyExpression, t => t.RateQuote)
                       .SetTableField<CurrencyRateQuote>(BRADEREX.GeneralSetup.BL.SR.QuotationPlace, x => x.qpCode, order: i++,
                            width: 140,
                            widthType: WidthType.px,
                            align: HorizontalAlignment.Left,
                            fieldType: DetailFieldType.Combobox,
                            dependentFilters: new Dictionary<PropertyPathInfo, PropertyFilter>
                            {
                                { PropertyPathInfo.Create<CurrencyRateQuote, string>(e => e.CurrFromId),
                                    new PropertyFilter()
                                        {
                                            TargetPropertyPath = PropertyPathInfo.Create<FinLineFee, string>(e => e.Ccy.Id),
                                            Operator = "Equal"
                                        }
                                },

                                { PropertyPathInfo.Create<CurrencyRateQuote, DateTime?>(e => e.CurrRateDate),
                                    new PropertyFilter()
                                        {
                                            TargetPropertyPath = PropertyPathInfo.Create<FinLineFee, DateTime>(e => e.StartDate),
                                            Operator = "Equal"
                                        }
                                },

                                { PropertyPathInfo.Create<FinLineFee, Account2DI>(e => e.Account),
                                    new PropertyFilter()
                                        {
                                            TargetPropertyPath = PropertyPathInfo.Create<FinLineFee, long>(e => e.Account.Id),
                                            Operator = "Equal"
                                        }
                                },
                            },
                            lookupPrefilter: new EntityFilterParametersBuilder<CurrencyRateQuote, int>
                            {
                                { entity => entity.Direction, FilterOperator.Equal, RateDirection.Credit.ToString("d") }
                            },
                            changeHandler: "braderex.moduleData[\"braderex.finLineFeesGrid\"].instance.onChangeQP");

            // Unlike in the details table, the applied rate here has no change handler, although
            // it keeps the six-decimal format.
            vmConfigurator
                   .DefineTableField<FinLineFee, decimal>(propertyExpression, t => t.AppliedRate)
                            .SetTableField(BRADEREX.GeneralSetup.BL.SR.CalcRate,
                                order: i++,
                                width: 120,
                                format: calcRateFormat,
                                decimals: 6,
                                widthType: WidthType.px);

            // The remaining rate columns are plain strings shown as text.
            vmConfigurator
                   .DefineTableField<FinLineFee, string>(propertyExpression, t => t.RateDirection)
                            .SetTableField(SR.RateCurrencies, order: i++,
                                width: 100,
                                widthType: WidthType.px);

            vmConfigurator
                   .DefineTableField<FinLineFee, string>(propertyExpression, t => t.SpotRate)
                            .SetTableField(SR.SpotRate, order: i++,
                                widthType: WidthType.px,
                                width: 100);

            vmConfigurator
                    .DefineTableField<FinLineFee, string>(propertyExpression, t => t.RateDate)
                            .SetTableField(BRADEREX.GeneralSetup.BL.SR.RateDate, order: i++,
                                widthType: WidthType.px,
                                width: 120);

            // Returns i advanced by twenty-three: the table plus twenty-two visible columns.
            return i;
        }

        #endregion FinLine Fees
    }
}

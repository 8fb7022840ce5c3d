/*
 * Extension methods that attach currency-rate-quote behaviour to a quotation place property of a
 * view model. Each one converts its lambda expressions into PropertyPathInfo paths. It turns
 * isDebit into a constant criteria expression and falls back to a default layout group when none
 * is given. It then applies a SetCurrencyRateQuote… configuration, and assigns a page group only
 * when both pageGroup and page are supplied. ConfigureQuotationPlaceByAccounts defines the
 * quotation place property itself and advances the caller's order counter. The other two configure
 * a descriptor the caller already holds, at a fixed order, and hide helper properties as hidden
 * inputs first.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace RALRENEX.Web.Models
{
    /// <summary>
    /// Stateless; every member is an extension on ViewModelConfigurator, sharing the same
    /// constraints on T, TId and TAccount.
    /// </summary>
    public static class PropertyTemplates
    {
        /// <summary>
        /// Defines the quotation place property through vmConfigurator.Define and takes i by ref so
        /// the caller's order counter moves past it. The target currency here is a string path, not
        /// a Currency.
        /// </summary>
        public static void ConfigureQuotationPlaceByAccounts<T, TId, TAccount>(this ViewModelConfigurator<T, TId> vmConfigurator,
            ref int i,
            Expression<Func<EntityWithExtenders<T, TId>, QuotationPlace>> qpExpression,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> mainAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currFromExpression,
            Expression<Func<EntityWithExtenders<T, TId>, string>> currToExpression,
            Expression<Func<EntityWithExtenders<T, TId>, DateTime?>> trxDateExpression,
            Expression<Func<EntityWithExtenders<T, TId>, EntityExtender<TAccount, long>>> accountExpression,
            bool isDebit,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null, Page page = null) where T : class, IEntity<TId>
            where TAccount : AccountBaseCompany
            where TId : IEquatable<TId>
        {
            if (vmConfigurator == null)
                throw new ArgumentNullException(nameof(vmConfigurator));
            // With no group given, a new unnamed PropertyGroup is built on a responsive grid
            // layout whose last two arguments are 2, 2. The later methods use 4, 2 instead.
            categoryGoup = categoryGoup ?? new PropertyGroup(null,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 2),
                string.Empty, false, false, null, true, null);
            // Only mainAmountExpression is null-checked among the expressions; the others go to
            // PropertyPathInfo as given.
            if (mainAmountExpression == null)
                throw new ArgumentNullException(nameof(mainAmountExpression));
            var mainAmountPpi = new PropertyPathInfo(mainAmountExpression);
            var currFromPpi = new PropertyPathInfo(currFromExpression);
            var currToPpi = new PropertyPathInfo(currToExpression);
            var trxDatePpi = new PropertyPathInfo(trxDateExpression);
            var accountPpi = new PropertyPathInfo(accountExpression);
            var qpPpi = new PropertyPathInfo(qpExpression);

            // Both lambdas ignore their argument, so the criteria is a constant. With isDebit
            // true, every evaluation yields true; with false, every one yields false.
            Expression<Func<object, bool>> exprTrue = _ => true;
            Expression<Func<object, bool>> exprFalse = _ => false;
            var criteria = isDebit ? exprTrue : exprFalse;

            // i++ hands over the current value and then increments it. For example, a caller at i
            // = 5 gets order 5 for this property and continues with i = 6. The label is suppressed
            // and the quote is wired to all six paths plus the criteria.
            var metadata = vmConfigurator.Define(qpExpression).SetPropertyOrder(i++).SetGroup(categoryGoup).SetTableColspan(colSpan)
                .SetLabelSupress(true).SetCurrencyRateQuoteByAccountsProperty(mainAmountPpi, currFromPpi, currToPpi,
                    trxDatePpi, accountPpi, qpPpi, criteria);
            // A page group alone or a page alone is ignored; both are needed for the placement.
            if (pageGroup != null && page != null)
            {
                metadata.SetPageToGroup(pageGroup, page);
            }
        }

        /// <summary>
        /// Unlike the first method, i is taken by value, so the caller's counter is not advanced.
        /// The descriptor comes from the caller rather than from Define, while qpExpression still
        /// supplies the quotation place path. Amounts and both currencies are typed, and there is
        /// also an applied rate and an optional rate date.
        /// </summary>
        public static void ConfigureQuotationPlaceForChangeCcy<T, TId, TAccount>(this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            PropertyMetadataDescriptor qpDescriptor,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> mainAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currFromExpression,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currToExpression,
            Expression<Func<EntityWithExtenders<T, TId>, DateTime?>> trxDateExpression,
            Expression<Func<EntityWithExtenders<T, TId>, EntityExtender<TAccount, long>>> accountExpression,
            bool isDebit,
            Expression<Func<EntityWithExtenders<T, TId>, QuotationPlace>> qpExpression,
            Expression<Func<EntityWithExtenders<T, TId>, decimal>> appliedRateExpression,
            Expression<Func<EntityWithExtenders<T, TId>, DateTime?>> rateDateExpression = null,
            Func<HtmlHelper, object, bool> toSkipFunc = null,
            int colSpan = 1,
             PropertyGroup categoryGoup = null,
             PageGroup pageGroup = null, Page page = null) where T : class, IEntity<TId>
            where TAccount : AccountBaseCompany where TId : IEquatable<TId>
        {
            if (vmConfigurator == null)
                throw new ArgumentNullException(nameof(vmConfigurator));
            categoryGoup = categoryGoup ?? new PropertyGroup(null,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 4, 2),
                string.Empty, false, false, null, true, null);
            if (mainAmountExpression == null)
                throw new ArgumentNullException(nameof(mainAmountExpression));
            // Here both the main and the dependent amount are required.
            if (dependantAmountExpression == null)
                throw new ArgumentNullException(nameof(dependantAmountExpression));

            var mainAmountPpi = new PropertyPathInfo(mainAmountExpression);
            var currFromPpi = new PropertyPathInfo(currFromExpression);
            var dependantPpi = new PropertyPathInfo(dependantAmountExpression);
            var currToPpi = new PropertyPathInfo(currToExpression);
            var trxDatePpi = new PropertyPathInfo(trxDateExpression);
            var accountPpi = new PropertyPathInfo(accountExpression);
            var qpPpi = new PropertyPathInfo(qpExpression);
            var appliedRatePpi = new PropertyPathInfo(appliedRateExpression);

            Expression<Func<object, bool>> exprTrue = _ => true;
            Expression<Func<object, bool>> exprFalse = _ => false;
            var criteria = isDebit ? exprTrue : exprFalse;

            // The rate date is made a hidden input only when given. The raw expression, possibly
            // null, is then passed on to SetCurrencyRateQuoteChCurrProperty rather than a
            // PropertyPathInfo.
            if (rateDateExpression != null)
            {
                vmConfigurator.Define(rateDateExpression).SetHiddenInput();
            }

            // The skip predicate is attached first and only when supplied, so an existing skip
            // setting on the descriptor stays otherwise.
            if (toSkipFunc != null)
            {
                qpDescriptor.SetToSkip(toSkipFunc);
            }
            // No label suppression is applied here, unlike ConfigureQuotationPlaceByAccounts.
            qpDescriptor.SetPropertyOrder(i).SetGroup(categoryGoup).SetTableColspan(colSpan)
                .SetCurrencyRateQuoteChCurrProperty(mainAmountPpi, currFromPpi,
                dependantPpi, currToPpi, trxDatePpi, accountPpi, qpPpi, appliedRatePpi,
                rateDateExpression, criteria);
            if (pageGroup != null && page != null)
            {
                qpDescriptor.SetPageToGroup(pageGroup, page);
            }
        }

        /// <summary>
        /// Same shape as ConfigureQuotationPlaceForChangeCcy, but the target currency is a string
        /// path and there is no rate date or skip predicate.
        /// </summary>
        public static void ConfigureQuotationPlaceForFinLine<T, TId, TAccount>(this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            PropertyMetadataDescriptor qpDescriptor,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> mainAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currFromExpression,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, string>> currToExpression,
            Expression<Func<EntityWithExtenders<T, TId>, DateTime?>> trxDateExpression,
            Expression<Func<EntityWithExtenders<T, TId>, EntityExtender<TAccount, long>>> accountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, QuotationPlace>> qpExpression,
            Expression<Func<EntityWithExtenders<T, TId>, decimal>> appliedRateExpression,
            bool isDebit,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null, Page page = null) where T : class, IEntity<TId>
            where TAccount : AccountBaseCompany
            where TId : IEquatable<TId>
        {
            if (vmConfigurator == null)
                throw new ArgumentNullException(nameof(vmConfigurator));
            categoryGoup = categoryGoup ?? new PropertyGroup(null,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 4, 2),
                string.Empty, false, false, null, true, null);
            if (mainAmountExpression == null)
                throw new ArgumentNullException(nameof(mainAmountExpression));
            if (dependantAmountExpression == null)
                throw new ArgumentNullException(nameof(dependantAmountExpression));
            var mainAmountPpi = new PropertyPathInfo(mainAmountExpression);
            var currFromPpi = new PropertyPathInfo(currFromExpression);
            var dependantPpi = new PropertyPathInfo(dependantAmountExpression);
            var currToPpi = new PropertyPathInfo(currToExpression);
            var trxDatePpi = new PropertyPathInfo(trxDateExpression);
            var accountPpi = new PropertyPathInfo(accountExpression);
            var qpPpi = new PropertyPathInfo(qpExpression);
            var appliedRatePpi = new PropertyPathInfo(appliedRateExpression);
            Expression<Func<object, bool>> exprTrue = _ => true;
            Expression<Func<object, bool>> exprFalse = _ => false;
            var criteria = isDebit ? exprTrue : exprFalse;

            // The dependent amount and the target currency are always defined as hidden inputs.
            // Their values stay in the form but are not shown as editable fields.
            vmConfigurator.Define(dependantAmountExpression).SetHiddenInput();
            vmConfigurator.Define(currToExpression).SetHiddenInput();

            // Both the dependent amount and the target currency are still passed as paths, so the
            // quote logic can read them even though they are hidden.
            qpDescriptor.SetPropertyOrder(i).SetGroup(categoryGoup).SetTableColspan(colSpan)
                .SetCurrencyRateQuoteFinLineProperty(mainAmountPpi, currFromPpi,
                dependantPpi, currToPpi, trxDatePpi, accountPpi, qpPpi, appliedRatePpi, criteria);
            // As in the other methods, placement on a page happens only when both the page group
            // and the page are non-null.
            if (pageGroup != null && page != null)
            {
                qpDescriptor.SetPageToGroup(pageGroup, page);
            }
        }
    }
}

/*
 * Extension methods on ViewModelConfigurator that attach UI metadata to entity properties:
 * combined amount-and-currency fields, a quotation place field tied to its amounts, and
 * availability-condition links between date fields. The four public ConfigureCurrencyAmount
 * overloads cover decimal and nullable decimal amounts, each with and without a transaction
 * direction. All of them go through the private ConfigureCurrencyAmount core, which applies order,
 * group, combined-currency settings, colspan, required flag, label, page placement and the debit
 * link. Descriptors are changed in place, and chained calls pass the same descriptor along. The
 * availability methods link fields by adding CSS classes and passing the matching selectors.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration
{
    using Currency = BRADEREX.GeneralSetup.BL.Currency;
    using QuotationPlace = BRADEREX.GeneralSetup.BL.QuotationPlace;

    public static class PropertyTemplates
    {
        /// <summary>
        /// Flattens a property path into a name with underscores, keeping only the part after the
        /// first "Entity." (7 characters, hence the +7). For example, "Model.Entity.Account.Id"
        /// becomes "Account_Id". The private core uses it to build the DebitPropertyPath HTML
        /// attribute.
        /// </summary>
        public static string GetPropertyPath(PropertyPathInfo propertyPath)
        {
            if (propertyPath is null)
            {
                throw new ArgumentNullException(nameof(propertyPath));
            }

            return propertyPath.PropertyPathFromRoot
                .Substring(propertyPath.PropertyPathFromRoot.IndexOf("Entity.", StringComparison.InvariantCulture) + 7)
                .Replace(".", "_");
        }

        /// <summary>
        /// The non-nullable decimal overload with no direction property. It returns the configured
        /// amount descriptor so callers can keep chaining on it.
        /// </summary>
        public static PropertyMetadataDescriptor ConfigureCurrencyAmount<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            Expression<Func<EntityWithExtenders<T, TId>, decimal>> amountPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, bool>> isDebitPropertyExpression,
            IDirectionConverter directionConverter,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null,
            Page page = null,
            string amountLabel = null,
            string currencyLabel = null,
            bool isMandatory = true,
            bool currencyReadOnly = false,
            bool isDebitReadOnly = true,
            bool isAmountReadOnly = false,
            bool isCurrencyMandatory = true,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmount = null,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyValuePropertyExpression = null,
            int emptyColspan = 0)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // The null fills the direction expression slot, so this resolves to the overload that
            // takes a direction expression. This overload itself cannot match, because the
            // directionConverter would land on its int colSpan parameter.
            return ConfigureCurrencyAmount(
                vmConfigurator,
                i,
                amountPropertyExpression,
                currencyPropertyExpression,
                isDebitPropertyExpression,
                null,
                directionConverter,
                colSpan,
                categoryGoup,
                pageGroup,
                page,
                amountLabel,
                currencyLabel,
                isMandatory,
                currencyReadOnly,
                isDebitReadOnly,
                isAmountReadOnly,
                isCurrencyMandatory,
                dependantAmount,
                currencyValuePropertyExpression,
                emptyColspan);
        }

        /// <summary>
        /// Defines the amount property and, unless that property carries
        /// ExcludeFromUIBatchUpdateAttribute, marks it for custom batch update. The nullable
        /// decimal overloads do not take this batch-update step.
        /// </summary>
        public static PropertyMetadataDescriptor ConfigureCurrencyAmount<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            Expression<Func<EntityWithExtenders<T, TId>, decimal>> amountPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, bool>> isDebitPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, TrxDirection>> directionPropertyExpression,
            IDirectionConverter directionConverter,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null,
            Page page = null,
            string amountLabel = null,
            string currencyLabel = null,
            bool isMandatory = true,
            bool currencyReadOnly = false,
            bool isDebitReadOnly = true,
            bool isAmountReadOnly = false,
            bool isCurrencyMandatory = true,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmount = null,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyValuePropertyExpression = null,
            int emptyColspan = 0)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            if (vmConfigurator == null)
            {
                throw new ArgumentNullException(nameof(vmConfigurator));
            }

            var amountDescriptor = vmConfigurator.Define(amountPropertyExpression);
            if (!amountDescriptor.GetAttributesOfType<ExcludeFromUIBatchUpdateAttribute>().Any())
            {
                CustomBatchUpdatePropertyDeascriptor.SetCustomBatchUpdate(amountDescriptor);
            }

            // Passing a PropertyMetadataDescriptor selects the private core. The arguments are
            // reordered because the core takes the two labels before pageGroup and page.
            return ConfigureCurrencyAmount(
                vmConfigurator,
                i,
                amountDescriptor,
                new PropertyPathInfo(amountPropertyExpression),
                currencyPropertyExpression,
                isDebitPropertyExpression,
                directionPropertyExpression,
                directionConverter,
                colSpan,
                categoryGoup,
                amountLabel,
                currencyLabel,
                pageGroup,
                page,
                isMandatory,
                currencyReadOnly,
                isDebitReadOnly,
                isAmountReadOnly,
                isCurrencyMandatory,
                dependantAmount,
                currencyValuePropertyExpression,
                emptyColspan);
        }

        /// <summary>
        /// The nullable decimal counterpart of the overload without a direction property. Unlike
        /// the decimal one, it returns nothing.
        /// </summary>
        public static void ConfigureCurrencyAmount<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> amountPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, bool>> isDebitPropertyExpression,
            IDirectionConverter directionConverter,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null,
            Page page = null,
            string amountLabel = null,
            string currencyLabel = null,
            bool isMandatory = true,
            bool currencyReadOnly = false,
            bool isDebitReadOnly = true,
            bool isAmountReadOnly = false,
            bool isCurrencyMandatory = true,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmount = null,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyValuePropertyExpression = null,
            int emptyColspan = 0)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // As in the decimal overload, the null fills the direction expression slot and selects
            // the overload below.
            ConfigureCurrencyAmount(
                vmConfigurator,
                i,
                amountPropertyExpression,
                currencyPropertyExpression,
                isDebitPropertyExpression,
                null,
                directionConverter,
                colSpan,
                categoryGoup,
                pageGroup,
                page,
                amountLabel,
                currencyLabel,
                isMandatory,
                currencyReadOnly,
                isDebitReadOnly,
                isAmountReadOnly,
                isCurrencyMandatory,
                dependantAmount,
                currencyValuePropertyExpression,
                emptyColspan);
        }

        /// <summary>
        /// Defines the nullable amount property and hands it to the core without the batch-update
        /// check. The core's returned descriptor is discarded.
        /// </summary>
        public static void ConfigureCurrencyAmount<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> amountPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, bool>> isDebitPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, TrxDirection>> directionPropertyExpression,
            IDirectionConverter directionConverter,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null,
            Page page = null,
            string amountLabel = null,
            string currencyLabel = null,
            bool isMandatory = true,
            bool currencyReadOnly = false,
            bool isDebitReadOnly = true,
            bool isAmountReadOnly = false,
            bool isCurrencyMandatory = true,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmount = null,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyValuePropertyExpression = null,
            int emptyColspan = 0)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            if (vmConfigurator == null)
            {
                throw new ArgumentNullException(nameof(vmConfigurator));
            }

            var amountDescriptor = vmConfigurator.Define(amountPropertyExpression);

            ConfigureCurrencyAmount(
                vmConfigurator,
                i,
                amountDescriptor,
                new PropertyPathInfo(amountPropertyExpression),
                currencyPropertyExpression,
                isDebitPropertyExpression,
                directionPropertyExpression,
                directionConverter,
                colSpan,
                categoryGoup,
                amountLabel,
                currencyLabel,
                pageGroup,
                page,
                isMandatory,
                currencyReadOnly,
                isDebitReadOnly,
                isAmountReadOnly,
                isCurrencyMandatory,
                dependantAmount,
                currencyValuePropertyExpression,
                emptyColspan);
        }

        /// <summary>
        /// Shared core of every ConfigureCurrencyAmount overload. Optional expressions become null
        /// paths, so the descriptor layer sees null wherever a field is not configured. It returns
        /// the same amount descriptor it was given, after changing it.
        /// </summary>
        private static PropertyMetadataDescriptor ConfigureCurrencyAmount<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            PropertyMetadataDescriptor amountDescriptor,
            PropertyPathInfo amountPropertyPath,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, bool>> isDebitPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, TrxDirection>> directionPropertyExpression,
            IDirectionConverter directionConverter,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            string amountLabel = null,
            string currencyLabel = null,
            PageGroup pageGroup = null,
            Page page = null,
            bool isMandatory = true,
            bool currencyReadOnly = false,
            bool isDebitReadOnly = true,
            bool isAmountReadOnly = false,
            bool isCurrencyMandatory = true,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmountExpression = null,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyValuePropertyExpression = null,
            int emptyColspan = 0)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // Without a caller-supplied group, each call gets its own new responsive-grid group.
            // Fields configured in separate calls are therefore not grouped together unless the
            // same group is passed to each.
            var group = categoryGoup ?? new PropertyGroup(
                null,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null));

            PropertyPathInfo currencyPropertyPath = currencyPropertyExpression == null
                ? null
                : new PropertyPathInfo(currencyPropertyExpression);
            PropertyPathInfo isDebitPropertyPath = isDebitPropertyExpression == null
                ? null
                : new PropertyPathInfo(isDebitPropertyExpression);
            PropertyPathInfo dependantAmountPropertyPath = dependantAmountExpression == null
                ? null
                : new PropertyPathInfo(dependantAmountExpression);
            PropertyPathInfo currnecyValuePropertyPath = currencyValuePropertyExpression == null
                ? null
                : new PropertyPathInfo(currencyValuePropertyExpression);

            PropertyOrderPropertyDescriptor.SetPropertyOrder(amountDescriptor, i);
            GroupPropertyDescriptor.SetGroup(amountDescriptor, group);
            // The currency, debit, direction, dependant amount and currency value paths go onto
            // the amount descriptor as one combined control. The null argument between the
            // dependant amount path and the currency value path is left unset by every caller
            // here.
            CombinedCurrencyAmountDescriptor.SetCombinedCurrencyAmountProperty(
                amountDescriptor,
                currencyPropertyPath,
                isDebitPropertyPath,
                directionConverter,
                directionPropertyExpression == null ? null : new PropertyPathInfo(directionPropertyExpression),
                currencyReadOnly,
                isDebitReadOnly,
                isAmountReadOnly,
                isCurrencyMandatory,
                dependantAmountPropertyPath,
                null,
                currnecyValuePropertyPath);
            TableColspanPropertyDescriptor.SetTableColspan(amountDescriptor, colSpan);
            // The amount is marked required by default, because isMandatory defaults to true.
            // Passing false explicitly sets it as not required.
            RequiredPropertyDescriptor.SetRequired(amountDescriptor, isMandatory);
            // The default emptyColspan of 0, or any negative value, adds no empty columns.
            if (emptyColspan > 0)
            {
                // due to uncompatibility between Property Group and TableLayout force the additional colspan to one of the fields
                TableEmptyColPropertyDescriptor.SetTableEmptyCol(amountDescriptor, emptyColspan);
            }

            // The dependant amount must be a different property from the amount itself. The check
            // only runs when the dependant path has a root path. By the time it throws, the
            // descriptor has already received its order, group, combined-currency settings,
            // colspan and required flag.
            if (dependantAmountPropertyPath?.PropertyPathFromRoot != null
                && amountPropertyPath.PropertyPathFromRoot == dependantAmountPropertyPath.PropertyPathFromRoot)
            {
                throw new ArgumentException(
                    "Can not provide the same amount property for dependant amount controll",
                    nameof(dependantAmountExpression));
            }

            // A null, empty or whitespace label leaves the amount's existing display name
            // unchanged.
            if (!string.IsNullOrWhiteSpace(amountLabel))
            {
                DisplayNamePropertyDescriptor.SetDisplayName(amountDescriptor, amountLabel);
            }

            PropertyMetadataDescriptor currencyDescriptor = null;
            // The currency property is defined and marked to skip only when it is editable. When
            // currencyReadOnly is true, no currency descriptor exists, so the page placement below
            // applies to the amount only.
            if (!currencyReadOnly)
            {
                currencyDescriptor =
                    SkipPropertyDescriptor.SetToSkip(vmConfigurator.Define(currencyPropertyExpression), true);
            }

            // Page placement needs both a page group and a page; with only one of them, neither
            // field is moved.
            if (pageGroup != null && page != null)
            {
                PageGroupPropertyDescriptor.SetPageToGroup(amountDescriptor, pageGroup, page);
                if (currencyDescriptor != null)
                {
                    PageGroupPropertyDescriptor.SetPageToGroup(currencyDescriptor, pageGroup, page);
                }
            }

            // isDebitPropertyPath is non-null inside this branch, since it was built from the same
            // non-null expression. The amount gets the flattened debit path as an HTML attribute,
            // and the debit property is defined as a hidden input.
            if (isDebitPropertyExpression != null)
            {
                HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(
                    amountDescriptor,
                    new { DebitPropertyPath = GetPropertyPath(isDebitPropertyPath) });
                HiddenInputPropertyDescriptor.SetHiddenInput(
                    vmConfigurator.Define(isDebitPropertyExpression),
                    false,
                    true);
            }

            return amountDescriptor;
        }

        /// <summary>
        /// Configures a quotation place descriptor supplied by the caller, which is not defined
        /// here, so it can look up a rate between two currencies and their amounts. Only
        /// vmConfigurator, mainAmountExpression and dependantAmountExpression are checked for null.
        /// The other required expressions go straight into PropertyPathInfo.
        /// </summary>
        public static void ConfigureQuotationPlaceWithAmounts<T, TId, TAccount>(
            this ViewModelConfigurator<T, TId> vmConfigurator,
            int i,
            PropertyMetadataDescriptor qpDescriptor,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> mainAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currFromExpression,
            Expression<Func<EntityWithExtenders<T, TId>, decimal?>> dependantAmountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currToExpression,
            Expression<Func<EntityWithExtenders<T, TId>, DateTime?>> trxDateExpression,
            Expression<Func<EntityWithExtenders<T, TId>, EntityExtender<TAccount, long>>> accountExpression,
            Expression<Func<EntityWithExtenders<T, TId>, QuotationPlace>> qpExpression,
            Expression<Func<EntityWithExtenders<T, TId>, DateTime?>> rateDateExpression = null,
            Expression<Func<EntityWithExtenders<T, TId>, bool>> isDebitPropertyExpression = null,
            int colSpan = 1,
            PropertyGroup categoryGoup = null,
            PageGroup pageGroup = null,
            Page page = null)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
            where TAccount : AccountBaseCompany
        {
            if (vmConfigurator == null)
            {
                throw new ArgumentNullException(nameof(vmConfigurator));
            }

            var group = categoryGoup ?? new PropertyGroup(
                null,
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null), true, null));

            if (mainAmountExpression == null)
            {
                throw new ArgumentNullException(nameof(mainAmountExpression));
            }

            if (dependantAmountExpression == null)
            {
                throw new ArgumentNullException(nameof(dependantAmountExpression));
            }

            // qpPath holds the path of the main amount expression, and amountPath holds the path
            // of the dependant amount expression. These are the names passed to
            // SetCurrencyRateQuoteProperty below.
            var qpPath = new PropertyPathInfo(mainAmountExpression);
            var currFromPath = new PropertyPathInfo(currFromExpression);
            var amountPath = new PropertyPathInfo(dependantAmountExpression);
            var currToPath = new PropertyPathInfo(currToExpression);
            var trxDatePath = new PropertyPathInfo(trxDateExpression);
            var accountPath = new PropertyPathInfo(accountExpression);
            var qpPathDescription = new PropertyPathInfo(qpExpression);

            // The rate date is optional. When given, it is defined as a hidden input so it stays
            // in the form without being shown.
            if (rateDateExpression != null)
            {
                HiddenInputPropertyDescriptor.SetHiddenInput(
                    vmConfigurator.Define(rateDateExpression),
                    false,
                    true);
            }

            // These calls are nested, and each Set call returns the descriptor it changed. Order,
            // group, colspan and label suppression therefore all land on qpDescriptor.
            LabelSupressPropertyDescriptor.SetLabelSupress(
                TableColspanPropertyDescriptor.SetTableColspan(
                    GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(qpDescriptor, i), group), colSpan),
                true, false);
            // Unlike the other values, rateDateExpression and isDebitPropertyExpression are passed
            // as raw expressions and may be null.
            CurrencyRateQuoteDescriptor.SetCurrencyRateQuoteProperty(
                qpDescriptor,
                qpPath,
                currFromPath,
                amountPath,
                currToPath,
                trxDatePath,
                accountPath,
                qpPathDescription,
                rateDateExpression,
                isDebitPropertyExpression);

            // Only the quotation place descriptor is placed on the page; the amount and currency
            // fields keep their own placement.
            if (pageGroup != null && page != null)
            {
                PageGroupPropertyDescriptor.SetPageToGroup(qpDescriptor, pageGroup, page);
            }
        }

        /// <summary>
        /// Links one related date to the transaction date through shared CSS classes. trxDate gets
        /// both the trx-date class and the relation class, and relatedDate gets only the relation
        /// class. As a result, the relation selector passed on matches both fields.
        /// </summary>
        public static void ConfigureAvailabilityConditionRelation<T, TId>(
            this ViewModelConfigurator<T, TId> b,
            PropertyMetadataDescriptor trxDate,
            PropertyMetadataDescriptor relatedDate,
            string flowcode,
            string account)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            CssClassPropertyDescriptor.AddCssClasses(trxDate, "available-condition-trx-date availibility-condtions-relation");

            AvailabilityConditionDescriptor.SetAvailabilityConditionPropertyForCashFlow(
                CssClassPropertyDescriptor.AddCssClasses(relatedDate, "availibility-condtions-relation"),
                ".available-condition-trx-date",
                ".availibility-condtions-relation",
                flowcode,
                account);
        }

        /// <summary>
        /// Links several related dates to one transaction date, each through its own class. Each
        /// class is the relation prefix plus relationId plus the list index. For example, with
        /// relationId 1 and index 0 the class is "availibility-condtions-relation-10". trxDate
        /// collects every such class, so each selector matches trxDate and exactly one related
        /// property. An empty list adds only the trx-date class, and a null list throws.
        /// </summary>
        public static void ConfigureAvailabilityConditionRelation<T, TId>(
            this ViewModelConfigurator<T, TId> b,
            PropertyMetadataDescriptor trxDate,
            System.Collections.Generic.List<ValueDateRelation> relativeData,
            int relationId = 1)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            if (relativeData == null)
            {
                throw new System.ArgumentNullException(nameof(relativeData));
            }

            CssClassPropertyDescriptor.AddCssClasses(trxDate, "available-condition-trx-date");
            
            for (var i = 0; i < relativeData.Count; i++)
            { 
                ValueDateRelation rd = relativeData[i];

                // Calls made with different relationId values on the same trxDate get class names
                // that differ by relation number, which keeps their selectors apart.
                var cssClass = "availibility-condtions-relation-" +
                               relationId.ToStringInvariant() +
                               i.ToStringInvariant();
                CssClassPropertyDescriptor.AddCssClasses(trxDate, cssClass);

                AvailabilityConditionDescriptor.SetAvailabilityConditionPropertyForCashFlow(
                    CssClassPropertyDescriptor.AddCssClasses(rd.Property, cssClass),
                    ".available-condition-trx-date",
                    "." + cssClass,
                    rd.FlowCodeSelector,
                    rd.AccountSelector);
            }
        }
    }
}

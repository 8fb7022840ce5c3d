/*
 * Adds an extension that configures the shared currency-conversion fields on a view model whose
 * entity implements IEntityWithCurrencyConversionVM. It lays out, in order, the transaction
 * amount, the counter-value amount, the applied rate and the quotation place, taking each property
 * order from a counter the caller passes by reference. A direction converter resolved once from
 * the IoC container is shared by both amount templates. The optional property group, page group
 * and page are handed to every part.
 */
namespace BRADEREX.Cash.Web.Models
{
    using System;
    using System.Linq.Expressions;
    using BL.Modularity;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
    using MiroLin.BL;
    using MiroLin.BL.Direction;
    using MiroLin.Tech.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.HtmlAttributesPropertyDescriptor;
    using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PageGroupPropertyDescriptor;

    public static class EntityWithCurrencyConversionVMHelper
    {
        /// <summary>
        /// i is passed by reference and advanced once for each of the four parts, so a caller
        /// starting at 10 gets orders 10 to 13 and continues from 14. The counter-value currency
        /// and the account come from the caller, while the transaction currency is always TrnCcy.
        /// </summary>
        public static void DefineCurrencyConversionProperties<T, TId>(
            this ViewModelConfigurator<T, TId> configurator,
            ref int i,
            Expression<Func<EntityWithExtenders<T, TId>, Currency>> currencyPropertyExpression,
            Expression<Func<EntityWithExtenders<T, TId>, EntityExtender<AccountBaseCompany, Int64>>> accountExpression,
            PropertyGroup propGoup = null,
            PageGroup pageGroup = null,
            Page page = null,
            bool isTrnCurrencyReadOnly = true,
            bool isCntrvAmountReadOnly = false)
            where T : class, IEntity<TId>, IEntityWithCurrencyConversionVM
            where TId : IEquatable<TId>
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }

            var directionConverter = IocContainer.Get<ICashDirectionConverter>();

            PropertyTemplates.ConfigureCurrencyAmount<T, TId>(
                configurator,
                i++,
                e => e.Entity.TrnAmount,
                e => e.Entity.TrnCcy,
                e => e.Entity.TrnIsDebit,
                e => e.Entity.TrnDirection,
                directionConverter,
                1,
                propGoup,
                pageGroup,
                page,
                null,
                null,
                false,
                isTrnCurrencyReadOnly,
                true,
                false,
                true,
                null,
                null,
                0);

            // Here the currency comes from the caller's expression rather than a fixed entity
            // property. The caller's isCntrvAmountReadOnly goes in the position where the first
            // call passes a constant false, and the position holding isTrnCurrencyReadOnly above
            // gets true here.
            PropertyTemplates.ConfigureCurrencyAmount<T, TId>(
                configurator,
                i++,
                e => e.Entity.CntrvAmount,
                currencyPropertyExpression,
                e => e.Entity.CntrvIsDebit,
                e => e.Entity.CntrvDirection,
                directionConverter,
                1,
                propGoup,
                pageGroup,
                page,
                null,
                null,
                true,
                true,
                true,
                isCntrvAmountReadOnly,
                true,
                null,
                null,
                0);

            // The rate input steps by 1, shows no spinners and keeps six decimals, and
            // data_rate_field names TrnAmount_RateValue. These attributes replace any that are
            // already set.
            var appliedRate = configurator
                .Define(e => e.Entity.AppliedRate)
                .SetPropertyOrder(i++)
                .SetAdditionalHtmlAttributes(
                    new
                    {
                        data_step = 1,
                        data_spinners = "false",
                        data_decimals = (byte)6,
                        data_rate_field = "TrnAmount_RateValue"
                    },
                    AdditionType.ReplaceExisting,
                    true);

            if (propGoup != null)
            {
                appliedRate.SetGroup(propGoup);
            }

            // The applied rate is placed on a page only when both the page group and the page are
            // given; a page group alone is not enough.
            if (pageGroup != null && page != null)
            {
                appliedRate.SetPageToGroup(pageGroup, page);
            }

            // The quotation place is configured last and receives both amounts, both currencies,
            // the transaction date, the account, the rate date and the counter-value debit flag.
            PropertyTemplates.ConfigureQuotationPlaceWithAmounts<T, TId, AccountBaseCompany>(
                configurator,
                i++,
                configurator.Define(e => e.Entity.QP),
                e => e.Entity.TrnAmount,
                e => e.Entity.TrnCcy,
                e => e.Entity.CntrvAmount,
                currencyPropertyExpression,
                e => e.Entity.TrnDate,
                accountExpression,
                e => e.Entity.QP,
                e => e.Entity.RateDate,
                e => e.Entity.CntrvIsDebit,
                1,
                propGoup,
                pageGroup,
                page);
        }
    }
}

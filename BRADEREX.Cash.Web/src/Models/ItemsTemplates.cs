/*
 * Extension methods on ViewModelConfigurator declare the form and table layout for a few shared
 * entity parts: interest-rate step tables, fee step tables and a style settings block. Each method
 * registers the collection or object property first, then its columns or sub-properties, all
 * attached to one PropertyGroup. A running order counter `i` is threaded through every call so the
 * fields of successive sections sort after one another. The table methods return the advanced
 * counter and the style method advances it through `ref`, so callers must feed each result into
 * the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Castle.Core.Logging;

using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

using PropertyGroup = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup;
using BRADEREX.GeneralSetup.BL;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models {
    public static class ItemsTemplates {
        /// <summary>
        /// Registers the step collection as an editable table with add, edit and delete rights,
        /// then defines its five columns. Returns `i` advanced by seven: one for the collection,
        /// one for each of four columns, and two for the IndexRate column.
        /// </summary>
        internal static int ConfigureInterestRateSetup<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator, Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<InterestRateStep<int, T>>>> propertyExpression, int i)
             where T : class, IEntity<TId>
             where TId : IEquatable<TId>
        {
            // The heading markup is built from the localized caption; its `{0}` id placeholder is
            // left unformatted here.
            var group = new PropertyGroup(null, new TableLayoutBuilder(), string.Empty) {
                HtmlString = @"<h4 id={0}> " + SR.InterestRateSteps + @" </h4>"
            };

            vmConfigurator.Define(propertyExpression)
                .SetPropertyOrder(i++).SetDisplayName(BRADEREX.Cash.BL.SR.InterestRateStep)
                .SetGroup(group).SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.Table).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);
            
            // Builds a .NET numeric format from the current user's culture, for example "n2" when
            // the culture uses two decimal digits.
            string format = "n" + PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits.ToStringInvariant();
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.FixedAmount)
                    .SetTableField(BRADEREX.Cash.BL.SR.FixedAmount, order: i++, width: 15, widthType: WidthType.px, format: format).SetGroup(group);
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.MarkupPercentage)
                    .SetTableField(BRADEREX.Cash.BL.SR.MarkupPercentage, order: i++, width: 15, format: "n6", decimals: 6).SetGroup(group);
            // This column consumes two order values, one from SetPropertyOrder and one from
            // SetTableField, so later columns shift by an extra step.
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.IndexRate)
                    .SetPropertyOrder(i++).SetLookupDisplayProperty((IndexRate x) => x.Code)
                        .SetTableField(BRADEREX.Cash.BL.SR.RateIndex, order: i++, width: 20, align: HorizontalAlignment.Left, fieldType: DetailFieldType.Lookup).SetGroup(group);
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.RateIndexPart)
                    .SetTableField(BRADEREX.Cash.BL.SR.RateIndexPart, order: i++, width: 15, format: "n6", decimals: 6).SetGroup(group);
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.Ceiling)
                    .SetTableField(BRADEREX.Cash.BL.SR.Ceiling, order: i++, width: 15, fieldType: DetailFieldType.Numeric, format: "n2").SetGroup(group);
            return i;
        }

        /// <summary>
        /// Defines a fee step collection as an editable table in the group supplied by the caller,
        /// followed by Amount, Percentage and Ceiling columns. Returns `i` advanced by four.
        /// </summary>
        internal static int ConfigureFees<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator, Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<FeeStepGF>>> propertyExpression, PropertyGroup group, int i, PageGroup pageGroup = null, Page page = null, int? maxDecimalNumber = null)
             where T : class, IEntity<TId>
             where TId : IEquatable<TId>
        {
            vmConfigurator.Define(propertyExpression)
                .SetPropertyOrder(i++).SetGroup(group)
                .SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.Table).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit | TableCRUDRightsAttribute.CRUDRights.CanDelete);
            // Page placement is applied only when both a page group and a page are given; with
            // either one null, the table keeps only its group.
            if (pageGroup != null && page != null)
            {
                vmConfigurator.Define(propertyExpression).SetPageToGroup(pageGroup, page);
            }
            // Decimal places default to the culture's digit count when no explicit maximum is
            // passed.
            int decimalNumberMaxLength = maxDecimalNumber ?? PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits;
            string format = "n" + maxDecimalNumber.ToString();

            vmConfigurator
                .DefineTableField(propertyExpression, t => t.Amount)
                    .SetTableField(BRADEREX.GeneralSetup.BL.SR.Amount, order: i++, width: 30, widthType: WidthType.px, format: format, decimals: decimalNumberMaxLength).SetGroup(group);
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.Percentage)
                    .SetTableField(MiroLin.BL.SR.Percentage, order: i++, width: 20, format: format, decimals: decimalNumberMaxLength).SetGroup(group);
            vmConfigurator
                .DefineTableField(propertyExpression, t => t.Ceiling)
                    .SetTableField(BRADEREX.Cash.BL.SR.Ceiling, order: i++, width: 30, widthType: WidthType.px, format: format, decimals: decimalNumberMaxLength).SetGroup(group);
            return i;
        }

        internal static void ConfigureStyleSettings<T, TId>(
            this ViewModelConfigurator<T, TId> vmConfigurator, Expression<Func<EntityWithExtenders<T, TId>, StyleSettings>> propertyExpression, ref int i, PageGroup pageGroup, Page page)
             where T : class, IEntity<TId>
             where TId : IEquatable<TId>
        {
            // The property path is captured once so the group caption can be looked up later from
            // the same path.
            var ppi = new PropertyPathInfo(propertyExpression);
            // Passing a delegate rather than a string means the caption is resolved each time the
            // delegate is invoked, not once here.
            var group = new PropertyGroup(
                () => {
                    string t;
                    LocalizationHelper.GetPropertyCaption(ppi, out t);
                    return t;
                }, 
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()), string.Empty, true, true, "bottom-0", true);

            // The parent property and its three sub-properties are all placed in the same group
            // and page, taking four consecutive order values from `i`.
            vmConfigurator.Define(propertyExpression).SetPropertyOrder(i++).SetGroup(group).SetPageToGroup(pageGroup, page);
            vmConfigurator.Define(ExtractProperty<T, TId, string>(propertyExpression, "ForeColor")).SetPropertyOrder(i++).SetGroup(group).SetPageToGroup(pageGroup, page).SetCustomDataType("Color");
            vmConfigurator.Define(ExtractProperty<T, TId, string>(propertyExpression, "BackColor")).SetPropertyOrder(i++).SetGroup(group).SetPageToGroup(pageGroup, page).SetCustomDataType("Color");
            // FStyle is shown as an optional flags enum, so any combination of font style flags
            // may be chosen, including none.
            vmConfigurator.Define(ExtractProperty<T, TId, FontStyle>(propertyExpression, "FStyle")).SetPropertyOrder(i++).SetGroup(group).SetPageToGroup(pageGroup, page).SetFlagsEnum(true, false, 0, false, true).SetRequired(false);
        }

        /// <summary>
        /// Turns a selector of a StyleSettings property into a selector of one of its members, for
        /// example `x =&gt; x.Style` with "ForeColor" becomes `x =&gt; x.Style.ForeColor`.
        /// </summary>
        internal static Expression<Func<EntityWithExtenders<T, TId>, TProp>> ExtractProperty<T, TId, TProp>(Expression<Func<EntityWithExtenders<T, TId>, StyleSettings>> existingFunc, string property)
             where T : class, IEntity<TId>
             where TId : IEquatable<TId>
        {
            // Reusing the original parameter keeps the new lambda valid. Expression.Property
            // throws ArgumentException if StyleSettings has no property with the given name.
            return Expression.Lambda<Func<EntityWithExtenders<T, TId>, TProp>>(Expression.Property(existingFunc.Body, property), existingFunc.Parameters);
        }
    }
}

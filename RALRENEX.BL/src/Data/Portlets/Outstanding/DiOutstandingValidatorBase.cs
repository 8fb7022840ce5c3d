/*
 * Declares the validation rules for an outstanding-portlet filter. Property rules require the
 * as-at date and the rate type, category, subcategory and status lists to be present and
 * non-empty, and instance rules check that the fields fit together. The instance rules cover
 * category and subcategory matching, the two transaction date ranges, the quotation place and
 * reference currency needed once a report currency is chosen, and the report currency needed for
 * the chart view. All rules are registered in the constructor with the same tag set, and each
 * failing instance rule adds its message to the validation context and returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using NHibernate.Validator.Cfg;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    /// <summary>
    /// Валидатор параметров Porlet OutStanding
    /// </summary>
    public abstract class DiOutstandingValidatorBase<TRights, TFilter> :
        BaseSettingParametersValidator<TFilter>
        where TRights : BasePortletRights<TFilter>
        where TFilter : DiOutstandingFilterBase<TRights, TFilter>
    {
        /// <summary>
        /// The category rule expects every selected category to be a key here, and only Financing
        /// and Investment have entries; any other selected category makes its dictionary lookup
        /// throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary
            <DITransactionCategory, IReadOnlyCollection<DITransactionSubCategory>>
            _parseCategoryToSubCategory;
        /// <summary>
        /// Checks that one date range is ordered. It returns true unless both bounds convert to
        /// dates and the upper one is earlier, in which case it adds a message and returns false.
        /// Equal bounds pass: from day 5 to day 5 is valid, while from day 5 to day 3 fails.
        /// </summary>
        private static bool ValidateDatePeriod(IConstraintValidatorContext validatorContext,
            string dateFrom,
            string dateTo,
            Expression<Func<DiOutstandingFilter, string>> dateFromExpr,
            Expression<Func<DiOutstandingFilter, string>> dateToExpr,
            string dateFromLocalized,
            string dateToLocalized)
        {
            var resultIsValid = true;

            // No range is given at all, so there is nothing to compare.
            if (dateFrom == null && dateTo == null)
            {
                return true;
            }

            var fromDate = (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(dateFrom, null);
            var toDate = (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(dateTo, null);

            // If only one bound has a value, the range is open-ended and is accepted.
            if (fromDate.HasValue && toDate.HasValue)
            {
                if (toDate < fromDate)
                {
                    resultIsValid = false;

                    // The message is attached to the upper-bound expression, so the error is shown
                    // on the "to" field rather than on the filter as a whole.
                    validatorContext.AddInvalid(string.Format(
                        Cult.Inv(),
                        MiroLin.BL.SR.Shouldbe,
                        dateToLocalized,
                        dateFromLocalized,
                        MiroLin.BL.SR.GreaterThanOrEqual.ToLowerInvariant()),
                        dateToExpr
                    );
                }
            }

            return resultIsValid;
        }

        protected DiOutstandingValidatorBase()
        {
            // The map is filled before any rule is defined because the category rule below
            // captures it and reads it each time it runs.
            _parseCategoryToSubCategory =
                new Dictionary<DITransactionCategory, IReadOnlyCollection<DITransactionSubCategory>>
                {
                    {
                        DITransactionCategory.Financing,
                        new[]
                        {
                            DITransactionSubCategory.StraightLoan,
                            DITransactionSubCategory.TermBorrowing,
                            DITransactionSubCategory.Discount,
                            DITransactionSubCategory.BondCredit
                        }
                    },
                    {
                        DITransactionCategory.Investment,
                        new[]
                        {
                            DITransactionSubCategory.TermDeposit,
                            DITransactionSubCategory.TermLoan
                        }
                    }
                };

            // Each of these rules requires a non-null value with at least one item. They report
            // empty selections, which the instance rules below then skip.
            Define(x => x.ATDate)
                .NotNullableAndNotEmpty()
                .WithTags(_tagsForQfValidation);
            Define(x => x.RateTypes)
                .NotNullableAndNotEmpty()
                .WithTags(_tagsForQfValidation);
            Define(x => x.Categories)
                .NotNullableAndNotEmpty()
                .WithTags(_tagsForQfValidation);
            Define(x => x.SubCategories)
                .NotNullableAndNotEmpty()
                .WithTags(_tagsForQfValidation);
            Define(x => x.Statuses)
                .NotNullableAndNotEmpty()
                .WithTags(_tagsForQfValidation);

            ValidateInstance.By((filter, validationCntxt) =>
            {
                // Empty lists are already reported by the property rules above, so this rule does
                // not add a second message for them.
                if (filter.Categories.Count == 0 || filter.SubCategories.Count == 0)
                {
                    return true;
                }

                // The rule passes if at least one selected subcategory belongs to any selected
                // category; not every subcategory has to match. For example, Categories
                // {Investment} expands to TermDeposit and TermLoan, so SubCategories
                // {StraightLoan} fails while {StraightLoan, TermLoan} passes.
                if (filter.Categories
                    .Distinct()
                    .SelectMany(x => _parseCategoryToSubCategory[x])
                    .Intersect(filter.SubCategories)
                    .Any())
                {
                    return true;
                }

                // The message is added without a property expression, so it is reported for the
                // filter as a whole.
                validationCntxt.AddInvalid(string.Format(
                        MiroLin.Tools.Cult.Inv(),
                        SR.ValidationSelectedValuesNotCorrespondingto,
                        SR.SubCategories,
                        SR.Categories));

                return false;
            })
            .WithTags(_tagsForQfValidation);

            // The start-date range is checked first, and because of the && a failure there skips
            // the end-date check. As a result, at most one date-range message appears per
            // validation.
            ValidateInstance.By((filter, validationContext) =>
                ValidateDatePeriod(validationContext,
                    filter.TrnStartDateFromDate,
                    filter.TrnStartDateToDate,
                    x => x.TrnStartDateFromDate,
                    x => x.TrnStartDateToDate,
                    SR.TrnStartDateFromDate,
                    SR.TrnStartDateToDate) &&
                ValidateDatePeriod(validationContext,
                    filter.TrnEndDateFromDate,
                    filter.TrnEndDateToDate,
                    x => x.TrnEndDateFromDate,
                    x => x.TrnEndDateToDate,
                    SR.TrnEndDateFromDate,
                    SR.TrnEndDateToDate))
                .WithTags(_tagsForQfValidation);

            ValidateInstance.By((filter, validationContext) =>
            {
                // The rule only applies once a report currency is chosen; from then on, quotation
                // place and reference currency are both required.
                if (filter.ReportCcy == null ||
                    (filter.QuotationPlace != null &&
                    filter.ReferenceCcy != null))
                {
                    return true;
                }

                // Each missing value gets its own message, so both may be reported together before
                // the rule returns false.
                if (filter.QuotationPlace == null)
                {
                    validationContext.AddInvalid(string.Format(
                        MiroLin.Tools.Cult.Inv(),
                        SR.SelectInFilterOrSetInSettings,
                        SR.QuotationPlace));
                }

                if (filter.ReferenceCcy == null)
                {
                    validationContext.AddInvalid(string.Format(
                        MiroLin.Tools.Cult.Inv(),
                        SR.SelectInFilterOrSetInSettings,
                        SR.ReferenceCcy));
                }

                return false;
            }).WithTags(_tagsForQfValidation);

            ValidateInstance.By((filter, validationContext) =>
            {
                // Only the chart view is checked here. It needs either a report currency or a
                // Currency entry among the dimensions.
                if (!filter.SwitchToChart ||
                    filter.ReportCcy != null ||
                    filter.Dimension.Any(x => x == DiOutstandingDimension.Currency))
                {
                    return true;
                }

                validationContext.AddInvalid(string.Format(
                    MiroLin.Tools.Cult.Inv(),
                    SR.SelectInFilterOrSetInSettings,
                    SR.ReportCcy));

                return false;
            }).WithTags(_tagsForQfValidation);
        }
    }
}

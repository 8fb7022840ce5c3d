/*
 * Validation checks for report filters: the period's order, and the report's start against each
 * account's initial balance date, fetched by a caller-supplied lookup by account id. The overloads
 * that take a context run the out-message cores and, on failure, add the message to the NHibernate
 * Validator context through AddIfInvalid. The cores can also be called alone to get the message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using NHibernate.Validator.Engine;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>Checks of a report's dates: the period's order and its start against the accounts' initial balance dates.</summary>
    public static class ReportDateValidatorHelper
    {
        /// <summary>
        /// Passes whenever it cannot judge: no filter, or either formula empty; otherwise the
        /// computed FromDate must not be after ToDate, and a failure is attached to
        /// FromDateFormula.
        /// </summary>
        public static bool IsIntervalValid(IIntervalDateFilter filter, IConstraintValidatorContext context)
        {
            if (filter == null || string.IsNullOrEmpty(filter.FromDateFormula) || string.IsNullOrEmpty(filter.ToDateFormula) || filter.FromDate <= filter.ToDate)
                return true;
            context.AddInvalid(SR.FromDateGreaterThenToErrMsg, nameof(IIntervalDateFilter.FromDateFormula));
            return false;
        }

        /// <summary>Every account with an initial balance must have it on or before the period's start.</summary>
        public static bool IsDateMoreThanInitBalDate(IEnumerable<IEntity<long>> accounts, IIntervalDateFilter filter, IConstraintValidatorContext context, Func<long, DateTime?> getInitBalDate) =>
            AddIfInvalid(IsDateMoreThanInitBalDate(accounts, filter.FromDate, getInitBalDate, out var message), message, context);

        /// <summary>Every account with an initial balance must have it on or before the report date.</summary>
        public static bool IsDateMoreThanInitBalDate(this IEnumerable<IEntity<long>> accounts, DateTime reportDate, IConstraintValidatorContext context, Func<long, DateTime?> getInitBalDate) =>
            AddIfInvalid(IsDateMoreThanInitBalDate(accounts, reportDate, getInitBalDate, out var message), message, context);

        /// <summary>At least one account must have no initial balance or have it on or before the period's start.</summary>
        public static bool IsDateMoreThanInitBalDateForAnyAccount(IEnumerable<IEntity<long>> accounts, IIntervalDateFilter filter, IConstraintValidatorContext context, Func<long, DateTime?> getInitBalDate) =>
            AddIfInvalid(IsDateMoreThanInitBalDateForAnyAccount(accounts, filter.FromDate, getInitBalDate, out var message), message, context);

        /// <summary>
        /// Stops at the first account whose initial balance date, compared by day only, falls after
        /// fromDate. For example, an init date of 10 March with fromDate 1 March fails, and the
        /// message names the account by its Code, or by its Id when it is not an IListEntity. A
        /// null account list, or an account with no init date, passes.
        /// </summary>
        public static bool IsDateMoreThanInitBalDate(IEnumerable<IEntity<long>> accounts, DateTime fromDate, Func<long, DateTime?> getInitBalDate, out string errorMessage)
        {
            errorMessage = null;
            foreach (var acc in accounts ?? Enumerable.Empty<IEntity<long>>())
            {
                var initDate = getInitBalDate(acc.Id);
                if (initDate == null || initDate.Value.Date <= fromDate.Date)
                    continue;
                errorMessage = string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2:d}", (acc as IListEntity)?.Code ?? acc.Id.ToString(CultureInfo.InvariantCulture),
                    SR.ValidationErrReportDateBeforeInitDate, initDate.Value);
                return false;
            }
            return true;
        }

        public static bool IsDateMoreThanInitBalDateForAnyAccount(IEnumerable<IEntity<long>> accounts, DateTime fromDate, Func<long, DateTime?> getInitBalDate, out string errorMessage)
        {
            var list = (accounts ?? Enumerable.Empty<IEntity<long>>()).ToList();
            errorMessage = null;
            // Passes on an empty list, or when any account lacks an init date or has it on or
            // before fromDate; it fails only if every account starts after fromDate, and Any stops
            // calling getInitBalDate at the first passing account.
            if (list.Count == 0 || list.Any(a => getInitBalDate(a.Id) is not DateTime d || d.Date <= fromDate.Date))
                return true;
            errorMessage = SR.ValidationErrReportDateBeforeInitDateForAll;
            return false;
        }

        private static bool AddIfInvalid(bool isValid, string message, IConstraintValidatorContext context)
        {
            if (!isValid)
                context.AddInvalid(message);
            return isValid;
        }
    }
}

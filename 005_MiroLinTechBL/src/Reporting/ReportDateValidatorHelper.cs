using System;
using System.Collections.Generic;
using System.Globalization;
using MiroLin.BL;
using NHibernate.Validator.Engine;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>A report date must not fall before the initial balance of any of the report's accounts.</summary>
    public static class ReportDateValidatorHelper
    {
        public static bool IsDateMoreThanInitBalDate<TAccount>(this IEnumerable<TAccount> accounts, DateTime reportDate, IConstraintValidatorContext validationContext,
            Func<long, DateTime?> getInitialBalanceDate) where TAccount : IEntity<long>
        {
            var valid = true;
            foreach (var acc in accounts)
            {
                var initDate = getInitialBalanceDate(acc.Id);
                if (initDate.HasValue && reportDate.Date < initDate.Value.Date)
                {
                    valid = false;
                    validationContext.AddInvalid(string.Format(CultureInfo.InvariantCulture, SR.ValidationErrReportDateBeforeInitDate,
                        (acc as IEntityWithCode)?.Code, initDate.Value.ToShortDateString()));
                }
            }
            return valid;
        }

        public static bool IsDateMoreThanInitBalDate<TAccount>(IEnumerable<TAccount> accounts, IIntervalDateFilter filter, IConstraintValidatorContext validationContext,
            Func<long, DateTime?> getInitialBalanceDate) where TAccount : IEntity<long> =>
            accounts.IsDateMoreThanInitBalDate(filter.FromDate, validationContext, getInitialBalanceDate);
    }
}

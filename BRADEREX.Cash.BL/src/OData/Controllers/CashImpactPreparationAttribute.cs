/*
 * An action filter that runs before the decorated action. It reads the accountId, by, from and to
 * query parameters, fills in defaults for any that are absent, and asks a balance repository to
 * prepare impacts for those accounts and that date range. BalanceType picks the bank or the
 * cash-flow repository, and the by value picks the value-date or the transaction-date balance
 * type, which gives four possible repository calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Filters;
using System.Web.Http.Controllers;
using System.Net.Http;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using FastEnumUtility;

namespace BRADEREX.Cash.BL.OData.Controllers
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class CashImpactPreparationAttribute : ActionFilterAttribute
    {
        public enum Balance : byte
        {
            BankTransactions,
            CashFlows
        }

        public enum DateType : byte
        {
            ValueDate,
            TransactionDate
        }


        /// <summary>
        /// Set in the attribute usage on the action. A value outside the two enum members makes the
        /// filter do nothing.
        /// </summary>
        public Balance BalanceType { get; set; }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (actionContext == null)
            {
                throw new ArgumentNullException(nameof(actionContext));
            }

            // A parameter name repeated in the query string makes ToDictionary throw an
            // ArgumentException.
            var queryParameters = actionContext.Request.GetQueryNameValuePairs().ToDictionary(e => e.Key, e => e.Value);

            // With accountId present, long.Parse yields a single Id and throws on non-numeric
            // text. Without it, up to 100 account Ids are taken in whatever order the repository
            // query returns them.
            var accountIds = queryParameters.ContainsKey("accountId")
                ? new List<long>(1) { long.Parse(queryParameters["accountId"]) }
                : IocContainer.Get<IRepository<Account2Cash, long>>().Queryable.Select(e => e.Id).Take(100).ToList();
            // Parsed ignoring case, so by=transactiondate selects TransactionDate. An absent by
            // means ValueDate.
            var by = queryParameters.ContainsKey("by") ? FastEnum.Parse<DateType>(queryParameters["by"], true) : DateType.ValueDate;
            // The default strings are not plain dates, so ParseDateTime passes them on to the
            // sliding-date calculator.
            var from = queryParameters.ContainsKey("from") ? ParseDateTime(queryParameters["from"]) : ParseDateTime("CD-10D[C]");
            var to = queryParameters.ContainsKey("to") ? ParseDateTime(queryParameters["to"]) : ParseDateTime("CD+10D[C]");

            switch (BalanceType)
            {
                case Balance.BankTransactions:
                    switch (by)
                    {
                        case DateType.ValueDate:
                            IocContainer.Get<IAccountBnkBalanceRepository>().PrepareImapactsForCube2(BalTypeCashBnk.ValueTp, accountIds, from, to);
                            break;
                        case DateType.TransactionDate:
                            IocContainer.Get<IAccountBnkBalanceRepository>().PrepareImapactsForCube2(BalTypeCashBnk.TransTp, accountIds, from, to);
                            break;
                        default:
                            break;
                    }
                    break;

                case Balance.CashFlows:
                    switch (by)
                    {
                        case DateType.ValueDate:
                            IocContainer.Get<IAccountCfBalanceRepository>().PrepareImapactsForCube2(BalTypeCashCf.ValueFlow, accountIds, from, to);
                            break;
                        case DateType.TransactionDate:
                            IocContainer.Get<IAccountCfBalanceRepository>().PrepareImapactsForCube2(BalTypeCashCf.TransFlow, accountIds, from, to);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Tries DateTime.TryParse under the current culture first and falls back to
        /// SlidingDateCalculator.CalculateDateRaw for anything else. An empty value, such as from=
        /// with nothing after it, throws an ArgumentNullException.
        /// </summary>
        private static DateTime ParseDateTime(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            return DateTime.TryParse(value, out DateTime date) ? date : SlidingDateCalculator.CalculateDateRaw(value);
        }
    }
}

/*
 * Action filter that prepares balance impacts before a balance-impact controller action runs. It
 * reads accountId, from and to from the query string and substitutes defaults for any that are
 * missing. It then calls PrepareImapactsForCube2 with BookTp on either the GL or the bank balance
 * repository, chosen by BalanceType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;


namespace BRADEREX.Reconciliation.BL.OData.Controllers
{
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
    public sealed class RecBalanceImpactPreparationAttribute : ActionFilterAttribute
    {
	
		/// <summary>
		/// Selects which repository OnActionExecuting calls. An unset value defaults to GL, the
		/// first enum member.
		/// </summary>
		public Balance BalanceType { get; set; }
		
		public override void OnActionExecuting(HttpActionContext actionContext)
		{
			if (actionContext == null)
			{
				throw new ArgumentNullException("actionContext");
			}

			// ToDictionary throws if the same query parameter appears twice, for example
			// accountId=1&accountId=2.
			var queryParams = actionContext.Request.GetQueryNameValuePairs().ToDictionary(e => e.Key, e => e.Value);
			// A non-numeric accountId makes long.Parse throw. Without the parameter, up to 100
			// account ids are taken in no specified order.
			var accounts = queryParams.ContainsKey("accountId") ? new List<long> { long.Parse(queryParams["accountId"]) } : IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Select(e => e.Id).Take(100).ToList();
			// Missing bounds fall back to sliding-date expressions, which are resolved through the
			// same ParseDateTime path as supplied values.
			var from = queryParams.ContainsKey("from") ? ParseDateTime(queryParams["from"]) : ParseDateTime("CD-10D[C]");
			var to = queryParams.ContainsKey("to") ? ParseDateTime(queryParams["to"]) : ParseDateTime("CD+10D[C]");
			
			// There is no default branch, so any value other than GL or Bank prepares nothing.
			switch (BalanceType)
			{
				case Balance.GL:
					IocContainer.Get<IAccountBalanceGlRepository>().PrepareImapactsForCube2(BalTypeRec.BookTp, accounts, from, to);
					break;
				case Balance.Bank:
					IocContainer.Get<IAccountBalanceRepository>().PrepareImapactsForCube2(BalTypeRec.BookTp, accounts, from, to);
					break;
			}
		}

		/// <summary>
		/// Turns a query value into a date. An empty value, such as "from=", throws
		/// ArgumentNullException.
		/// </summary>
		private static DateTime ParseDateTime(string value)
		{
			if (String.IsNullOrEmpty(value))
			{
				throw new ArgumentNullException("value");
			}

			DateTime result;
			// A plain date string is used as-is. Anything that DateTime.TryParse rejects is handed
			// to the sliding-date calculator instead.
			if (DateTime.TryParse(value, out result))
			{
				return result;
			}
			else
			{
				return SlidingDateCalculator.CalculateDateRaw(value);
			}
		}

		public enum Balance
		{
			GL,
			Bank
		}
	}
}

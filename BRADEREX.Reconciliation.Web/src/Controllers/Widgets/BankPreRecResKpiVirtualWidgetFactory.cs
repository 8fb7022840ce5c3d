/*
 * Supplies one dashboard KPI widget that counts today's automatic reconciliation propositions for
 * bank statements. The factory turns a "FactoryTypeName#WidgetName" string into a new handler and
 * lists the one name it knows. The handler's model shows that count beside a percentage. Both
 * figures come from two counts read together under a security scope filtered by the bank statement
 * type. Clicking the widget opens the bank statement list.
 */
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
	public class BankPreRecResKpiVirtualWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
		private const string BASE_WIDGET_HANDLER_NAME = "BankPreRecRes";
		private const string HANDLER_SUFFIX = "Handler";

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			if (widgetName == null) { throw new ArgumentNullException("widgetName"); }

			// The name must split on '#' into exactly two parts, and the first part must equal
			// this factory's runtime type name. For example,
			// "BankPreRecResKpiVirtualWidgetFactory#BankPreRecResHandler" gives a handler for
			// "BankPreRecResHandler". Names such as "X#Y#Z", or a different prefix, return null.
			var arr = widgetName.Split('#');
			if (arr.Length != 2)
			{
				return null;
			}
			if (arr[0] != GetType().Name)
			{
				return null;
			}
			return new BankPreRecResKpiVirtualWidgetHandler(arr[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}

		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			// Each listed name is resolved through GetVirtualWidget. The names are built from
			// GetType().Name with a single '#', so no pair gets a null handler.
			return GetVirtualWidgetsNames().Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
		}

		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			return new List<string>
			{
				GetType().Name + "#BankPreRecResHandler"
			};
		}
	}


	public class BankPreRecResKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkGlResult, Guid>
	{
		public BankPreRecResKpiVirtualWidgetHandler()
			: base(null, null, null, null)
		{
		}

		/// <summary>
		/// Widget keys are parsed with Guid.Parse, which matches the base class's Guid key type.
		/// </summary>
		public BankPreRecResKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix)
			: base(widgetName, daseWidgetHandlerName, handlerSuffix, Guid.Parse)
		{
		}

		protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			// The click-through is the bank statement list link with no filters, path-encoded
			// before it is put into ClickUrl.
			string lnk = ControllerTools.GetListTaskLink(typeof(BnkStatement).FullName, "/", null);
			return new KpiChildWidgetModel
			{
				Header = WidgetGroupDisplayName,
				KPIs = GetKPIs(),
				Footer = SR.AutoReconcilation,
				ClickUrl = HttpUtility.UrlPathEncode(lnk)
			};
		}

		private static IEnumerable<string> GetKPIs()
		{
			var session = IocContainer.Get<ISessionHelper>();
			var now = DateTimeHelper.UtcToday;
			var endOfTheDay = now.AddDays(1).AddTicks(-1);
			int resultsWithMatches = 0;
			int totalRecords = 0;

			// Both counts are queued before either Value is read. The reads happen inside this
			// using block, so they run under the scope ExecWithSByFilteredOnlyByType opens for
			// BnkStatement.
			using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(typeof(BnkStatement)))
			{
				// Counts statement results that are automatic (not manual) reconciliation
				// propositions. Their run must start between today's UTC midnight and the day's
				// last tick, and the upper bound is exclusive.
				var resultsWithMatchesFuture = session.Query<BnkStatement>()
					.SelectMany(x => x.Results)
					.Where(r => r.Result.ResTp == RcnType.ReconProposition
						&& !r.Result.IsManual
						&& r.Result.Run.StartDateTime >= now
						&& r.Result.Run.StartDateTime < endOfTheDay)
					.NToFutureValue(x => x.Count());

				// Counts statements whose RecState is anything other than Reconciled, whatever
				// their date.
				var totalRecordsFuture = session.Query<BnkStatement>()
					.Where(b => b.RecState != MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Reconciled)
					.NToFutureValue(x => x.Count());

				resultsWithMatches = resultsWithMatchesFuture.Value;
				totalRecords = totalRecordsFuture.Value;
			}
			// Truncated share of matches among matches plus unreconciled statements. For example,
			// 30 matches and 70 unreconciled give 30*100.0/100 = 30. Zero matches return 0 without
			// dividing, which also covers both counts being zero.
			int kpiByPercentage = resultsWithMatches == 0 ? 0 : (int)(resultsWithMatches * 100.0 / (resultsWithMatches + totalRecords));

			return new List<string> { resultsWithMatches.ToStringInvariant() + " / " + kpiByPercentage.ToString() + "%" };
		}

		public override string DisplayName
		{
			get { return string.Format(Cult.Inv(), BRADEREX.Reconciliation.Web.SR.WidgetDisplaySmallNameTemplate, WidgetGroupDisplayName, KPIByStr); }
		}

		public override string Description
		{
			get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; }
		}

		public override string WidgetGroupDisplayName
		{
			get { return SR.BankPreReconciledEntries; }
		}

		public override bool NeededRightsGranted
		{
			get
			{
				var checkList = new List<string>();

				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BnkStatementRights>(typeof(ReadRight)));
				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkGlResultRights>(typeof(ReadRight)));

				// Granted only when the policy that requires every collected read right reports no
				// violation.
				return !new RequireAllFunctionalRightPolicy(checkList)
						.Enforce(null, null).ViolationOccured;
			}
		}
	}
}

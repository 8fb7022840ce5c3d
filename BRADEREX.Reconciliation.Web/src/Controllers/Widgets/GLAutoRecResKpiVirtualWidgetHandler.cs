/*
 * Provides the dashboard KPI for today's automatic reconciliations of GL statements. It works like
 * the bank pre-reconciliation widget but queries GlStatement and the Reconciliation result type.
 * Its model shows the count and a percentage and links to the unfiltered GL statement list.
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
	public class GLAutoRecResKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkGlResult, Guid>
	{
		public GLAutoRecResKpiVirtualWidgetHandler()
			: base(null, null, null, null)
		{
		}

		/// <summary>
		/// Keys are parsed with Guid.Parse, which throws on text that is not a Guid.
		/// </summary>
		public GLAutoRecResKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix)
			: base(widgetName, daseWidgetHandlerName, handlerSuffix, Guid.Parse)
		{
		}

		protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			string lnk = ControllerTools.GetListTaskLink(typeof(GlStatement).FullName, "/", null);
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

			// Both counts are queued before either Value is read. Both reads occur inside this
			// using block, under the scope filtered by the GlStatement type.
			using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(typeof(GlStatement)))
			{
				// Matches are automatic results of type Reconciliation from runs started on or
				// after today's UTC midnight and strictly before the day's last tick.
				var resultsWithMatchesFuture = session.Query<GlStatement>()
					.SelectMany(x => x.Results)
					.Where(r => r.Result.ResTp == RcnType.Reconciliation
						&& !r.Result.IsManual
						&& r.Result.Run.StartDateTime >= now
						&& r.Result.Run.StartDateTime < endOfTheDay)
					.NToFutureValue(x => x.Count());

				var totalRecordsFuture = session.Query<GlStatement>()
					.Where(b => b.RecState != MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Reconciled)
					.NToFutureValue(x => x.Count());

				resultsWithMatches = resultsWithMatchesFuture.Value;
				totalRecords = totalRecordsFuture.Value;
			}
			// Truncated share of matches among matches plus unreconciled GL statements. For
			// example, 1 match and 2 unreconciled give 100.0/3 = 33.3, shown as 33. Zero matches
			// return 0 without dividing.
			int kpiByPercentage = resultsWithMatches == 0 ? 0 : (int)(resultsWithMatches * 100.0 / (resultsWithMatches + totalRecords));

			return new List<string> { resultsWithMatches.ToStringInvariant() + " / " + kpiByPercentage.ToString() + "%" };
		}

		public override string DisplayName
		{
			// Unlike the bank pre-reconciliation widget, this uses the full display-name template,
			// filled with the group name and KPIByStr.
			get { return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, KPIByStr); }
		}

		public override string Description
		{
			get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; }
		}

		public override string WidgetGroupDisplayName
		{
			get { return SR.GLReconciledEntries; }
		}

		public override bool NeededRightsGranted
		{
			get
			{
				var checkList = new List<string>();

				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<GlStatementRights>(typeof(ReadRight)));
				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkGlResultRights>(typeof(ReadRight)));

				// True only when every collected read right on GL statements and results is held.
				return !new RequireAllFunctionalRightPolicy(checkList)
						.Enforce(null, null).ViolationOccured;
			}
		}
	}
}

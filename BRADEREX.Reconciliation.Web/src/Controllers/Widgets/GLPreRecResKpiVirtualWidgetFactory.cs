/*
 * Provides one virtual KPI widget that shows how many GL statement results were reconciled
 * automatically today, and what share that is of those plus GL statements in an intermediate
 * reconciliation state. The factory resolves names of the form "<type name>#GLPreRecResHandler"
 * into GLPreRecResKpiVirtualWidgetHandler instances. Each handler builds its widget model from
 * GetKPIs, which runs its queries under a security scope for GlStatement, and links the widget to
 * the GlStatement list. The widget is shown only to users holding read rights on both GlStatement
 * and RcnBnkGlResult.
 */
using MiroLin.Tech.BL.RecEngine;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.BL.Localization;

using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using System.Collections.Generic;
using System;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
	public class GLPreRecResKpiVirtualWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
		private const string BASE_WIDGET_HANDLER_NAME = "GLPreRecRes";
		private const string HANDLER_SUFFIX = "Handler";

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			if (widgetName is null)
				throw new ArgumentNullException("widgetName");

			// Exactly two '#'-separated parts are required, and the first must equal this runtime
			// type name; any other name yields null.
			var nameParts = widgetName.Split('#');

			if (nameParts.Length != 2 || nameParts[0] != GetType().Name)
				return null;

			return new GLPreRecResKpiVirtualWidgetHandler(nameParts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}

		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			return GetVirtualWidgetsNames()
				.Select(widgetName =>
				{
					return new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName);
				})
				.ToList();
		}

		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			return new List<string>
			{
				GetType().Name + "#GLPreRecResHandler",
			};
		}
	}

	public class GLPreRecResKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkGlResult, Guid>
	{
		/// <summary>
		/// Passes null for the widget name, both name parts and the key parser.
		/// </summary>
		public GLPreRecResKpiVirtualWidgetHandler() : base(null, null, null, null) { }

		/// <summary>
		/// Guid.Parse serves as the key parser, matching the Guid key of RcnBnkGlResult.
		/// </summary>
		public GLPreRecResKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix) : base(widgetName, daseWidgetHandlerName, handlerSuffix, Guid.Parse) { }

		protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			// The click target is the GlStatement list task link, path-encoded before it is put
			// into the model.
			var link = ControllerTools.GetListTaskLink(typeof(GlStatement).FullName, "/");

			return new KpiChildWidgetModel
			{
				Header = WidgetGroupDisplayName,
				KPIs = GetKPIs(),
				Footer = SR.AutoReconcilation,
				ClickUrl = HttpUtility.UrlPathEncode(link)
			};
		}

		private static IEnumerable<string> GetKPIs()
		{
			var creator = IocContainer.Get<ISessionHelper>();

			// The window starts at DateTimeHelper.UtcToday and ends one tick short of a day later;
			// a run is counted when its start time falls inside it.
			var now = DateTimeHelper.UtcToday;
			var endOfTheDay = now.AddDays(1).AddTicks(-1);

			int autoRecon;
			int preRecon;

			// The security scope is opened for GlStatement only, the type the queries run over;
			// both futures are resolved inside it so the filter applies to their
			// execution.
			using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(typeof(GlStatement)))
			{
				// Counts results of reconciliation type that were not made manually and whose run
				// started in the window.
				var autoReconFuture = creator.Query<GlStatement>().SelectMany(x => x.Results)
					.Where(r => r.Result.ResTp == RcnType.Reconciliation
						&& r.Result.IsManual == false
						&& r.Result.Run.StartDateTime >= now
						&& r.Result.Run.StartDateTime < endOfTheDay)
					.NToFutureValue(x => x.Count());

				// Counts GL statements whose state is neither NotReconciled nor Reconciled, that
				// is, still in between.
				var preReconFuture = creator.Query<GlStatement>()
					.Where(b => b.RecState != MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.NotReconciled && b.RecState != MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Reconciled)
					.NToFutureValue(x => x.Count());

				autoRecon = autoReconFuture.Value;
				preRecon = preReconFuture.Value;
			}

			// The zero test avoids dividing 0 by 0 when both counts are 0, and any positive
			// autoRecon makes the divisor positive. For 3 automatic and 1 pending, 300 / 4 = 75,
			// giving "3 / 75%"; the cast truncates, so 1 of 3 gives 33.
			var percent = autoRecon == 0 ? 0 : (int)(autoRecon * 100d / (autoRecon + preRecon));
			return new List<string> { autoRecon.ToStringInvariant() + " / " + percent.ToString() + "%" };
		}

		public override string DisplayName
		{
			get
			{
				// Fills the shared display-name template with the group name and KPIByStr under
				// the invariant culture.
				return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, KPIByStr);
			}
		}

		public override string Description
		{
			get
			{
				// The description is the WidgetToDisplay text with the formatted display name
				// appended.
				return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;
			}
		}

		public override string WidgetGroupDisplayName
		{
			get
			{
				return SR.GLPreReconciledEntries;
			}
		}

		public override bool NeededRightsGranted
		{
			get
			{
				// Collects the read-right ids of both GlStatementRights and RcnBnkGlResultRights;
				// the all-of policy reports a violation if any one of them is missing, so both
				// rights are needed.
				var requiredRights = new List<string>();
				requiredRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<GlStatementRights>(typeof(MiroLin.Tech.BL.Security.Rights.ReadRight)));
				requiredRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkGlResultRights>(typeof(MiroLin.Tech.BL.Security.Rights.ReadRight)));

				var policy = new RequireAllFunctionalRightPolicy(requiredRights);
				var enforcementRes = policy.Enforce(null);

				return !enforcementRes.ViolationOccured;
			}
		}
	}
}

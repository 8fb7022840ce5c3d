/*
 * Computes one of three reconciliation KPIs for cash flows, chosen by KPIBy: "ManualRcn",
 * "AutoRcn" or "NotRcn". GetKPIs runs two counts, one of reconciliation rows whose run started
 * during the user's current day and one of cash flows not yet reconciled, then reports the chosen
 * count with its share of their sum. GetKpiModel wraps that text with a header picked from KPIBy
 * and a link to the cash flow list filtered by this handler's name and KPIBy.
 */
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    /// <summary>
    /// Статистика по проведенным платежам (ручным \ автоматическим \ не проведенным)
    /// </summary>
    public class CashFlowReconciledKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkFlowResult, string> 
    {

        public CashFlowReconciledKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        {
        }
        public CashFlowReconciledKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix) 
            : base(widgetName, daseWidgetHandlerName, handlerSuffix, _ => _)
        {
        }

        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, System.Web.Mvc.UrlHelper urlHelper)
        {
            var kpiData = this.GetKPIs();
            // The trailing slash is trimmed so the filterOperator/filterValue query string
            // attaches directly to the list URL.
            var modelUrl = ControllerTools.GetListTaskLink(typeof (BRADEREX.Cash.BL.Data.CashFlow).FullName, "/", null).TrimEndChar('/');

            var kpiModel = new KpiChildWidgetModel
            {
                Header = this.GetHeaderByFIleState,
                KPIs = kpiData,
                Footer = ALRIMEX.Web.Main.SR.Keys_SR.GetString(KPIBy),
                ClickUrl = $"{modelUrl}?filterOperator={nameof(CashFlowReconciledKpiVirtualWidgetHandler)}&filterValue={KPIBy}"
            };
            return kpiModel;
        }
        public static IQueryable<RcnBnkFlow2Flow> GetNmbOfRecQ(bool isManual, bool isForNotRcn, ISessionHelper ses = null)
        {
            ses = ses ?? IocContainer.Get<ISessionHelper>();

            // When user times are shown as UTC no shift is applied; otherwise the user's UTC
            // offset is subtracted from the user's day start before comparing with StartDateTime.
            var userDiffWithUTC = DateTimeHelper.ShowUserTimeAsUTC ? TimeSpan.Zero : TimeSpan.FromMilliseconds(DateTimeHelper.UserDiffWithUTCms);

            var currentUserToday = DateTimeHelper.CurrentUserToday - userDiffWithUTC;
            // The last tick of the same day, so the inclusive <= bound covers the whole day
            // without reaching the next midnight.
            var endOfTheDay = currentUserToday.AddDays(1).AddTicks(-1);

            // For NotRcn every reconciliation row of the day counts, manual or automatic;
            // otherwise only rows whose IsManual equals isManual. The cast gives the conditional
            // operator one expression type for both lambdas.
            var manualFlowsFilter = (isForNotRcn ? (Expression<Func<RcnBnkFlow2Flow, bool>>)((_) => true) : (r) => r.Result.IsManual == isManual);

            return ses
                .Query<RcnBnkFlow2Flow>()
                .Where(r => r.Result.ResTp == RcnType.Reconciliation
                    && r.Result.Run.StartDateTime >= currentUserToday && r.Result.Run.StartDateTime <= endOfTheDay)
                .Where(manualFlowsFilter);
        }

        /// <summary>
        /// No date limit here: every cash flow whose RecState is anything but Reconciled is
        /// counted.
        /// </summary>
        public static IQueryable<CashFlow> GetNmbtOfNotReqQ(ISessionHelper ses = null)
        {
            ses = ses ?? IocContainer.Get<ISessionHelper>();

            return ses
                .Query<CashFlow>()
                .Where(b => b.RecState != ReconciledEntityState.Reconciled);
        }

        IEnumerable<string> GetKPIs()
        {
            var sess = IocContainer.Get<ISessionHelper>();
            var isMR = KPIBy.Equals("ManualRcn", StringComparison.InvariantCulture);
            var isNotRcn = KPIBy.Equals("NotRcn", StringComparison.InvariantCulture);

            // AutoRcn leaves both flags false, so the first count takes automatic results only.
            // Both deferred counts are set up before either Value is read.
            var manualReconciledF = GetNmbOfRecQ(isMR, isNotRcn, sess).NToFutureValue(brc => brc.Count());
            var notReqF = GetNmbtOfNotReqQ(sess).NToFutureValue(brc => brc.Count());

            var manualReconciled = manualReconciledF.Value;
            var notReq = notReqF.Value;

            var num = isNotRcn ? notReq : manualReconciled;
            // Truncated integer percentage of the chosen count over both counts together, 0 when
            // both are zero. Example: 30 manual reconciliations today and 10 unreconciled flows
            // give "30 / 75%" for ManualRcn and "10 / 25%" for NotRcn.
            var p = manualReconciled + notReq == 0 ? 0 : (int)(num * 100.0 / (manualReconciled + notReq));

            return new List<string> { $"{num.ToStringInvariant()} / {p}" + "%" };
        }

        public override string DisplayName
            => String.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, GetHeaderByFIleState, KPIByStr);
        public override string Description => ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;
        public override string WidgetGroupDisplayName => SR.CashFlowsReconciliation;

        public override bool NeededRightsGranted
        {
            get
            {
                List<string> functionalRights = new List<string>();
                functionalRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<CashFlowRights>(new[] { typeof(ReadRight) }));
                functionalRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkFlowResultRights>(new[] { typeof(ReadRight) }));
                // Every listed right must be held; any violation hides the widget.
                return !new RequireAllFunctionalRightPolicy(functionalRights).Enforce(null, null).ViolationOccured;
            }
        }

        /// <summary>
        /// Any KPIBy other than the three known values leaves the header null.
        /// </summary>
        public string GetHeaderByFIleState
        {
            get
            {
                string str = null;
                switch (KPIBy)
                {
                    case "ManualRcn":
                        str = SR.CashFlowsReconciledMR;
                        break;
                    case "AutoRcn":
                        str = SR.CashFlowsReconciledAR;
                        break;
                    case "NotRcn":
                        str = SR.CashFlowsNotReconciled;
                        break;
                }
                return str;
            }
        }
    }
}

/*
 * Builds a dashboard KPI tile for today's bank entry reconciliation, where KPIBy selects manually
 * reconciled, automatically reconciled or not reconciled. GetKpiModel combines the header, the KPI
 * text from GetKPIs and a link to the bank transaction list. GetKPIs counts today's reconciliation
 * links and the bank transactions not yet reconciled, then shows one count with its share of both.
 * KPIBy also selects the header and display name, and the widget needs read rights on cash flows,
 * bank transactions and reconciliation results.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    public class CashBnkEntriesRcnKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkFlowResult, string>
    {
        public CashBnkEntriesRcnKpiVirtualWidgetHandler() : base()
        { }

        /// <summary>
        /// Passes an identity function from string to string as the fourth base argument.
        /// </summary>
        public CashBnkEntriesRcnKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix) : base(widgetName, daseWidgetHandlerName, handlerSuffix, str => str)
        {
        }

        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // The link targets the list task of BankTransaction by its full type name and is
            // path-encoded before it is returned.
            string clickUrl = ControllerTools.GetListTaskLink(typeof(BankTransaction).FullName);
            
            return new KpiChildWidgetModel()
            {
                Header = GetHeaderByFIleState,
                KPIs = GetKPIs(),
                Footer = ALRIMEX.Web.Main.SR.Keys_SR.GetString(KPIBy),
                ClickUrl = HttpUtility.UrlPathEncode(clickUrl)
            };
        }

        private IEnumerable<string> GetKPIs()
        {
            ISessionHelper db = IocContainer.Get<ISessionHelper>();
            // When user times are shown as UTC no shift applies; otherwise the user's offset is
            // subtracted. Example: with an offset of 3 hours and CurrentUserToday at midnight,
            // todayStart is 21:00 of the previous day.
            TimeSpan offsetFromUTC = DateTimeHelper.ShowUserTimeAsUTC ? TimeSpan.Zero : TimeSpan.FromMilliseconds(DateTimeHelper.UserDiffWithUTCms);
            DateTime todayStart = DateTimeHelper.CurrentUserToday - offsetFromUTC;
            // Ends one tick before the next window starts, so the inclusive bound below never
            // takes in the following day.
            DateTime todayEnd = todayStart.AddDays(1).AddTicks(-1);

            // Keeps links whose result is of type Reconciliation and whose run started inside
            // today's window.
            var filter = db
                .Query<BL.Data.RcnBnkFlow2Bnk>()
                .Where(r => r.Result.ResTp == RcnType.Reconciliation
                && r.Result.Run.StartDateTime >= todayStart
                && r.Result.Run.StartDateTime <= todayEnd);

            System.Linq.Expressions.Expression<Func<BL.Data.RcnBnkFlow2Bnk, bool>> resultTypeFilter;
            bool isNot;
            // Manual and automatic modes narrow the links by the result's IsManual flag and show
            // the link count; any other KPIBy value keeps all links and shows the unreconciled
            // bank transaction count instead.
            switch (KPIBy)
            {
                case CashBnkEntriesRcnKpiWidgetFactory.ManualRcnStr:
                case CashBnkEntriesRcnKpiWidgetFactory.AutoRcnStr:
                    {
                        bool isManual = KPIBy.Equals(CashBnkEntriesRcnKpiWidgetFactory.ManualRcnStr, StringComparison.InvariantCulture);
                        resultTypeFilter = r => r.Result.IsManual == isManual;
                        isNot = false;
                        break;
                    }
                default:
                    {
                        resultTypeFilter = _ => true; // функция-заглушка без смысла, но она у нас выполняет роль фильтра, просто все фильтруем.
                        isNot = true;
                        break;
                    }
            }



            // Both counting queries are set up before either Value is read.
            var (count, countBnk) = (filter.Where(resultTypeFilter).NToFutureValue(x => x.Count()),
                    db.Query<BankTransaction>()
                    .Where(b => b.RecState != ReconciledEntityState.Reconciled).NToFutureValue(x => x.Count()));

            int tcount = count.Value;
            int tcountBnk = countBnk.Value;
            int X = (isNot != true ? tcount : tcountBnk);

            // The share is taken of the sum of both counts and truncated. Example: with tcount 30
            // and tcountBnk 10, X of 30 gives "30 / 75%" and X of 10 gives "10 / 25%". An X of
            // zero yields 0 and avoids dividing by zero when both counts are zero.
            int procentple = X == 0 ? 0 : (int)(X * 100.0 / (tcount + tcountBnk));
            return new List<string>() { $"{X.ToStringInvariant()} / {(procentple).ToStringInvariant("")}%" };

        }

        public override string DisplayName
        {
            get
            {
                return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, GetHeaderByFIleState, KPIByStr);
            }
        }

        public override string Description
        {
            get
            {
                return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;
            }


        }

        public override string WidgetGroupDisplayName => SR.BankEntriesReconciliation;


        public override bool NeededRightsGranted
        {
            get
            {
                List<string> rights = new List<string>();
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BL.Data.CashFlowRights>(typeof(ReadRight)));
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BL.Data.BankTransactionRights>(typeof(ReadRight)));
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BL.Data.RcnBnkFlowResultRights>(typeof(ReadRight)));

                // All collected read right ids go to a policy that requires every one, and the
                // widget counts as granted only when enforcing it reports no violation.
                return !new RequireAllFunctionalRightPolicy(rights).Enforce(null, null).ViolationOccured;
            }
        }

        /// <summary>
        /// Returns null for a KPIBy value that matches none of the three constants; this header
        /// feeds both the tile and DisplayName.
        /// </summary>
        public string GetHeaderByFIleState =>
            KPIBy switch
            {
                CashBnkEntriesRcnKpiWidgetFactory.ManualRcnStr => SR.BankEntriesReconciledMR,
                CashBnkEntriesRcnKpiWidgetFactory.AutoRcnStr => SR.BankEntriesReconciledAR,
                CashBnkEntriesRcnKpiWidgetFactory.NotRcnStr => SR.BankEntriesNotReconciled,
                _ => null
            };

    }
}

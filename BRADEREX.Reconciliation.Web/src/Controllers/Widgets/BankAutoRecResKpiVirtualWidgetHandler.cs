/*
 * Builds a dashboard KPI tile that reports how many bank statement results were reconciled
 * automatically today, and what share that is of the auto-reconciled plus still-open statements.
 * GetKpiModel puts the tile together from GetKPIs and adds a click-through link to the bank
 * statement list task. GetKPIs runs two counts inside a security scope filtered by the
 * BnkStatement type. The tile shows only for users who hold read rights on bank statements, GL
 * statements and bank-to-GL results.
 */
namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.Data;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Security;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Widgets;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using SR = BRADEREX.Reconciliation.Web.SR;
    using Cult = MiroLin.Tools.Cult;

    public class BankAutoRecResKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkGlResult, Guid>
    {
        public BankAutoRecResKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        {}

        /// <summary>
        /// Guid.Parse is handed to the base as the parser for this handler's Guid key type.
        /// </summary>
        public BankAutoRecResKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix)
            : base(widgetName, daseWidgetHandlerName, handlerSuffix, Guid.Parse) { }

        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            var url = ControllerTools.GetListTaskLink(typeof(BnkStatement).FullName, "/", null);
            return new KpiChildWidgetModel
            {
                Header = WidgetGroupDisplayName,
                KPIs = GetKPIs(),
                Footer = SR.AutoReconcilation,
                ClickUrl = HttpUtility.UrlPathEncode(url)
            };
        }

        /// <summary>
        /// Returns a one-element list, so the tile shows a single KPI line in the form "count /
        /// percent%".
        /// </summary>
        private static IEnumerable<string> GetKPIs()
        {
            var session = IocContainer.Get<ISessionHelper>();
            var now = DateTimeHelper.UtcToday;
            // now is today's UTC midnight and endOfTheDay is one tick before the next midnight, so
            // the window covers the whole current UTC day.
            var endOfTheDay = now.AddDays(1).AddTicks(-1);

            // We assume that entries with 0 = "Bank Matched by Trn Id" type or 1 = "Bank Matched by Trn Data" are auto rec
            int autoRec;
            int manualRec;

            // Both counts are built and read inside this scope, so the type-filtered security
            // context applies to the BnkStatement queries until the block is disposed.
            using (IocContainer.Get<ISecurityManager>().ExecWithSByFilteredOnlyByType(typeof(BnkStatement)))
            {
                // Counts the result entries of statements whose result is a reconciliation, is not
                // manual, and belongs to a run started today; the lower bound is inclusive and the
                // upper bound exclusive.
                var autoRecFuture = session.Query<BnkStatement>()
                .SelectMany(x => x.Results)
                .Where(r => r.Result.ResTp == RcnType.Reconciliation &&
                            !r.Result.IsManual &&
                            r.Result.Run.StartDateTime >= now && r.Result.Run.StartDateTime < endOfTheDay)
                .Select(x => x.Ent)
                .NToFutureValue(x => x.Count());

                // Counts statements that are neither Reconciled nor Canceled, with no date limit;
                // this is the open part of the total.
                var manualRecFuture = session.Query<BnkStatement>()
                    .Where(b => b.RecState != MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Reconciled && b.RecState != MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.Canceled)
                    .NToFutureValue(x => x.Count());

                // Both futures exist before either Value is read, and both reads stay inside the
                // using block.
                autoRec = autoRecFuture.Value;
                manualRec = manualRecFuture.Value;
            }

           
            var total = autoRec + manualRec;
            // With 30 auto and 10 open, the total is 40 and (int)(3000.0 / 40) gives 75, so the
            // text is "30 / 75%". The cast truncates, so 2 of 3 gives 66. A zero total yields 0
            // instead of a division by zero.
            var autoRecPercent = total == 0 ? 0 : (int)(autoRec * 100.0 / total);
            return new List<string> {autoRec.ToStringInvariant() + " / " + autoRecPercent.ToString("") + "%"};
        }

        public override string DisplayName
        {
            get { return string.Format(Cult.Inv(),ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, KPIByStr); }
        }
        public override string Description { get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; } }

        public override string WidgetGroupDisplayName { get { return SR.BankReconciledEntries; } }
        
        public override bool NeededRightsGranted
        {
            get
            {
                var rightsUsed = new List<string>();

                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BnkStatementRights>(typeof(ReadRight)));
                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<GlStatementRights>(typeof(ReadRight)));
                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkGlResultRights>(typeof(ReadRight)));

                // Enforce is called with nulls; the tile is allowed only when no violation occurs,
                // meaning all three read rights are held.
                var requireAllPolicy = new RequireAllFunctionalRightPolicy(rightsUsed);
                var virValidation = requireAllPolicy.Enforce(null, null);
                return virValidation.ViolationOccured == false;
            }
        }
    }
}

/*
 * Produces one KPI tile per reconciliation account, each showing how many bank-to-GL results
 * belong to that account. The factory builds one widget name per Account2Rec row from the factory
 * type name, '#', "ReconByAccount", the row id and "Handler". It turns such a name back into a
 * ByAccountKpiVirtualWidgetHandler. Each handler counts the results whose account id equals its
 * KPIBy key, and uses the account code as the footer and in its display name. Tiles show only to
 * users with read rights on accounts and results.
 */
namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.Data;
    using BRADEREX.Reconciliation.BL.Setup;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tools;
    using MiroLin.Web.Widgets;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using SR = BRADEREX.Reconciliation.Web.SR;
    using Cult = MiroLin.Tools.Cult;

    public class ResultsByAccKpiWidgetsFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        private const string BASE_WIDGET_HANDLER_NAME = "ReconByAccount";
        private const string HANDLER_SUFFIX = "Handler";

        /// <summary>
        /// For example, the row with id 42 gives
        /// "ResultsByAccKpiWidgetsFactory#ReconByAccount42Handler", and an empty table gives an
        /// empty list.
        /// </summary>
        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            return IocContainer.Get<IRepository<Account2Rec, long>>()
                .Queryable
                .Select(acc => GetType().Name + "#" + 
                                                BASE_WIDGET_HANDLER_NAME + acc.Id.ToStringInvariant() + HANDLER_SUFFIX).ToList();
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            return GetVirtualWidgetsNames()
                .Select(
                    widgetName =>
                        new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName))
                .ToList();
        }
        
        /// <summary>
        /// A null name throws, and a name with the wrong shape or prefix returns null. The part
        /// after '#' becomes the handler's widget name.
        /// </summary>
        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null)
            {
                throw new ArgumentNullException("widgetName");
            }
            var nameParts = widgetName.Split('#');
            if (nameParts.Length != 2 || nameParts[0] != GetType().Name)
            {
                return null;
            }
            return new ByAccountKpiVirtualWidgetHandler(nameParts[1],
                                                        BASE_WIDGET_HANDLER_NAME,
                                                        HANDLER_SUFFIX);
        }

    }

    public class ByAccountKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkGlResult, long>
    {
        /// <summary>
        /// Holds the account code once AccountCode has looked it up.
        /// </summary>
        private string _accountCode;

        public ByAccountKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        { }

        /// <summary>
        /// long.Parse is handed to the base as the parser for the long account key.
        /// </summary>
        public ByAccountKpiVirtualWidgetHandler(string WidgetName, string BaseWidgetHandlerName, string HandlerSuffix)
            : base(WidgetName, BaseWidgetHandlerName, 
                    HandlerSuffix, long.Parse) { }

        /// <summary>
        /// The KPI is the number of results whose Account.Id equals KPIBy. ClickUrl is built from
        /// the same Account.Id property path.
        /// </summary>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters,UrlHelper urlHelper)
        {
            return new KpiChildWidgetModel
                    {
                        Header = WidgetGroupDisplayName,
                        KPIs = new List<string> 
                               {
                                   IocContainer.Get<IRepository<RcnBnkGlResult, long>>().Queryable
                                    .Count(res => res.Account.Id == KPIBy).ToStringInvariant()
                               },
                        Footer = AccountCode,
                        ClickUrl = GetUrl(result => result.Account.Id)
                    };
        }

        /// <summary>
        /// Looks up the master code of the Account2Rec row whose master id equals KPIBy and caches
        /// it. First throws when no row matches. A null code isn't cached, so the query runs again
        /// on the next read.
        /// </summary>
        protected string AccountCode
        {
            get
            {
                return _accountCode ?? 
                       (_accountCode = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable
                        .Where(acc => acc.Master.Id == KPIBy)
                        .Select(acc => acc.Master.Code).First());
            }
        }

        /// <summary>
        /// Reading the display name triggers the AccountCode lookup.
        /// </summary>
        public override string DisplayName
        {
            get { return string.Format(Cult.Inv(),ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, AccountCode); }
        }
        public override string Description { get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; } }

        public override string WidgetGroupDisplayName { get { return SR.ReconciliationByAccount; } }

        public override bool NeededRightsGranted
        {
            get
            {
                var rightsUsed = new List<string>();

                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccountRights>(typeof(ReadRight)));
                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkGlResultRights>(typeof(ReadRight)));

                // Granted only when both the account and result read rights raise no violation.
                var requireAllPolicy = new RequireAllFunctionalRightPolicy(rightsUsed);
                var virValidation = requireAllPolicy.Enforce(null, null);
                return virValidation.ViolationOccured == false;
            }
        }
    }
}

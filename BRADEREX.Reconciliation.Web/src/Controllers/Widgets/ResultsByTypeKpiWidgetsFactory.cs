/*
 * Builds dashboard KPI tiles, one for each RcnType value. The factory turns every enum value into
 * a tile name, and GetVirtualWidget turns such a name back into a handler, so names must keep the
 * "factory#RcnResultsByType<value>Handler" shape in both directions. FastEnum.Parse<RcnType> is
 * handed to the handler's base constructor, which is how KPIBy becomes an RcnType. Each handler
 * counts results of its type and all results, then shows the count, its share as a percentage and
 * a link to the list filtered by ResTp. A tile is offered only when both account and result read
 * rights are granted.
 */
namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.Data;
    using MiroLin.BL;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;
    using MiroLin.Web.Widgets;
    using FastEnumUtility;
    using Cult = MiroLin.Tools.Cult;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using SR = BRADEREX.Reconciliation.Web.SR;
    

    /// <summary>
    /// Creates one virtual widget per RcnType value, named "&lt;factory type
    /// name&gt;#RcnResultsByType&lt;value&gt;Handler".
    /// </summary>
    public class ResultsByTypeKpiWidgetsFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        private const string BASE_WIDGET_HANDLER_NAME = "RcnResultsByType";
        private const string HANDLER_SUFFIX = "Handler";

        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            // Adding a value to RcnType adds a tile automatically; the name uses ToStringEnum and
            // is parsed back with FastEnum.Parse, so the two must round-trip.
            return FastEnum.GetValues<RcnType>()
                .Select(rcType => GetType().Name + "#"
                                            + BASE_WIDGET_HANDLER_NAME + rcType.ToStringEnum() + HANDLER_SUFFIX).ToList();
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            // Each name is fed back through GetVirtualWidget, so every pair holds a freshly built
            // handler for that name, and the list keeps the order FastEnum.GetValues returns.
            return GetVirtualWidgetsNames()
                .Select(
                    widgetName =>
                        new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName))
                .ToList();
        }
        
        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null)
            {
                throw new ArgumentNullException("widgetName");
            }
            // A name such as "ResultsByTypeKpiWidgetsFactory#RcnResultsByTypeXHandler" splits into
            // two parts; a name with a second '#' gives three parts and is rejected below.
            var nameParts = widgetName.Split('#');
            // Names not meant for this factory return null.
            if (nameParts.Length != 2 || nameParts[0] != GetType().Name)
            {
                return null;
            }
            // The part after '#' goes along with the same base name and suffix that
            // GetVirtualWidgetsNames used to build it.
            return new ResultsByTypeKpiVirtualWidgetHandler(nameParts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
        }
    }

    /// <summary>
    /// Tile showing how many results have one result type and their share of all results; KPIBy is
    /// the parsed RcnType.
    /// </summary>
    public class ResultsByTypeKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<RcnBnkGlResult, RcnType>
    {
        /// <summary>
        /// Passes nulls to the base, so this instance gets no widget name and no parser for KPIBy.
        /// </summary>
        public ResultsByTypeKpiVirtualWidgetHandler()
            : base(null, null, null, null) { }

        public ResultsByTypeKpiVirtualWidgetHandler(string widgetName,
                                                    string baseWidgetHandlerName,
                                                    string handlerSuffix)
            : base(widgetName, baseWidgetHandlerName, handlerSuffix, FastEnum.Parse<RcnType>) { }

        /// <summary>
        /// Both counts select only Id before counting, and the first keeps only results whose ResTp
        /// equals this tile's type.
        /// </summary>
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters,
                                                            UrlHelper urlHelper)
        {
            // Two separate queries, so a result written between them can shift the share slightly.
            var count = IocContainer.Get<IRepository<RcnBnkGlResult, long>>().Queryable
                                    .Where(result => result.ResTp == KPIBy).Select(result => result.Id).Count();

            var total = IocContainer.Get<IRepository<RcnBnkGlResult, long>>().Queryable
                                    .Select(result => result.Id).Count();


            // The share is truncated, not rounded: with 3 matching results out of 7, 3/7*100 is
            // 42.857, shown as "42%". When there are no results at all, "0%" is shown instead of
            // dividing by zero.
            return new KpiChildWidgetModel
                   {
                       Header = WidgetGroupDisplayName,
                       KPIs = new List<string>
                              {
                                  count.ToStringInvariant(),
                                  (total == 0 ? 0 : (int)(((double)count / total) * 100)).ToStringInvariant() + "%"
                              },
                       Footer = KPIByStr,
                       ClickUrl = GetUrl(result => result.ResTp)
                   };
        }

        public override string DisplayName
        {
            // The template is filled with the group name and KPIByStr, the text form of the result
            // type, so tiles differ only in that second value.
            get { return string.Format(Cult.Inv(),ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, KPIByStr); }
        }
        public override string Description { get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; } }

        public override string WidgetGroupDisplayName
        {
            get { return SR.ReconsiliationByResultType; }
        }

        public override bool NeededRightsGranted
        {
            get
            {
                // The list is rebuilt on every read of this property, so the rights are checked
                // anew each time the tile's visibility is asked for.
                var rightsUsed = new List<string>();

                // Account and result read rights are both required.
                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccountRights>(typeof(ReadRight)));
                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<RcnBnkGlResultRights>(typeof(ReadRight)));

                var requireAllPolicy = new RequireAllFunctionalRightPolicy(rightsUsed);
                var virValidation = requireAllPolicy.Enforce(null, null);
                return virValidation.ViolationOccured == false;
            }
        }
    }
}

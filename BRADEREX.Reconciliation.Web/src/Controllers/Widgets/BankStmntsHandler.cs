/*
 * Supplies one dashboard KPI tile that counts the bank statements imported today. The factory
 * offers a single virtual widget name of the form "<factory type name>#BankStmntsHandler". Given
 * that name back, it creates the handler and passes it the part after '#'. The handler counts
 * today's imported statements through the BnkStatement repository. It also builds a click-through
 * URL to the statement list, filtered on today's creation date and the Imported origin. Only the
 * bank statement read right is required.
 */
namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.Data;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tech.BL.Security.RightPolicy;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Widgets;
    using SR = BRADEREX.Reconciliation.Web.SR;

    using Cult = MiroLin.Tools.Cult;

    public class BankStmntsKpiVirtualWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        private const string BASE_WIDGET_HANDLER_NAME = "BankStmnts";
        private const string HANDLER_SUFFIX = "Handler";

        /// <summary>
        /// A null name throws. A name that doesn't split into exactly two parts, or whose first
        /// part isn't this runtime type's name, returns null. For example,
        /// "BankStmntsKpiVirtualWidgetFactory#BankStmntsHandler" yields a handler named
        /// "BankStmntsHandler".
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
            return new BankStmntsKpiVirtualWidgetHandler(nameParts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
        }

        /// <summary>
        /// Each name is fed back through GetVirtualWidget, so every listed handler is built by the
        /// same parsing rule as a single lookup.
        /// </summary>
        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            return GetVirtualWidgetsNames()
                .Select(
                    widgetName => 
                        new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
        }

        /// <summary>
        /// The only name offered; it has the exact two-part shape that GetVirtualWidget accepts.
        /// </summary>
        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            return new List<string>
                   {
                       GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + HANDLER_SUFFIX
                   };
        }
    }

    public class BankStmntsKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<BnkStatement, long>
    {
        public BankStmntsKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        {}

        /// <summary>
        /// long.Parse is handed to the base as the parser for the long key type.
        /// </summary>
        public BankStmntsKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix)
            : base(widgetName, daseWidgetHandlerName, handlerSuffix, long.Parse) 
            { }
        

        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper )
        {
            // The day window runs from UTC midnight to one tick before the next midnight.
            DateTime now = DateTimeHelper.UtcToday;
            DateTime endOfTheDay = now.AddDays(1).AddTicks(-1);

            string url = ControllerTools.GetListTaskLink(typeof(BnkStatement).FullName, "/",null);

            // These filters shape only the click-through URL; the number shown comes from the
            // separate count below. Dates are written with
            // BaseLocalizationHelper.CSharpDateFormat, and the origin id is formatted invariantly.
            var filterInfo = new FilterInfo[]
            {
                new FilterInfo
                { PPI = PropertyPathInfo.Create((BnkStatement b) => b.CreationDateTime), Operator = FilterOperator.GreaterThan, Value = now.ToString(BaseLocalizationHelper.CSharpDateFormat)},
                new FilterInfo
                { PPI = PropertyPathInfo.Create((BnkStatement b) => b.CreationDateTime), Operator = FilterOperator.LessThan, Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateFormat)},
                new FilterInfo
                { PPI = PropertyPathInfo.Create((BnkStatement b) => b.Origin.Id), Operator = FilterOperator.Equal, Value = StatementOriginRec.Imported.Id.ToStringInvariant()},
            };

            // Counts statements created inside today's window, with both ends inclusive, whose
            // origin is Imported.
            var result = IocContainer.Get<IRepository<BnkStatement, long>>().Queryable
                .Count(b => b.CreationDateTime >= now && b.CreationDateTime <= endOfTheDay && b.Origin.Id == StatementOriginRec.Imported.Id);

            // The count is placed in the KPI list as a single invariant-formatted string.
            return new KpiChildWidgetModel()
            {
                Header = WidgetGroupDisplayName,
                KPIs = new List<string>{result.ToStringInvariant()},
                Footer = SR.BankStatementsImportedGlobally,
                ClickUrl = GetUrl(url, filterInfo)
            };
        }

        public override string DisplayName
        {
            get { return string.Format(Cult.Inv(),ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName,KPIByStr); }
        }
        public override string Description { get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; } }

        public override string WidgetGroupDisplayName { get { return SR.BankStatementsImportedToday; } }

        public override bool NeededRightsGranted
        {
            get
            {
                var rightsUsed = new List<string>();

                rightsUsed.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BnkStatementRights>(typeof(ReadRight)));
                
                // Granted only when the bank statement read right raises no violation.
                var requireAllPolicy = new RequireAllFunctionalRightPolicy(rightsUsed);
                var virValidation = requireAllPolicy.Enforce(null, null);
                return virValidation.ViolationOccured == false;
            }
        }
    }
}

/*
 * Offers the four bank statement KPI widgets as virtual widgets and rebuilds a handler from a
 * widget name. Each name has the form factory type name, '#', then CashBnkStatement, the state
 * text and Handler, with one name per covered BankFileState. GetVirtualWidget accepts only a name
 * with exactly one '#' whose left part is this factory's type name. It passes the right part,
 * together with the same prefix and suffix constants, to a new
 * BnkStatementByStatusKpiVirtualWidgetHandler. An extension on audit queries adds an OR over a
 * list of import states.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using FastEnumUtility;
using NHibernate.Envers.Query;
using NHibernate.Envers.Query.Criteria;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    public class CashBnkStatementKpiWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        /// <summary>
        /// The prefix and suffix build the names here and are also passed to every handler, so the
        /// two uses must stay in step.
        /// </summary>
        public const string BASE_WIDGET_HANDLER_NAME = "CashBnkStatement";
        public const string HANDLER_SUFFIX = "Handler";
        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            return new List<string>
            {
                GetType().Name + $"#{BASE_WIDGET_HANDLER_NAME}" + BankFileState.RejectedStatementsToday.ToStringEnum() + $"{HANDLER_SUFFIX}",
                GetType().Name + $"#{BASE_WIDGET_HANDLER_NAME}" + BankFileState.PostedEntriesToday.ToStringEnum() + $"{HANDLER_SUFFIX}",
                GetType().Name + $"#{BASE_WIDGET_HANDLER_NAME}" + BankFileState.RejectedEntriesToday.ToStringEnum() + $"{HANDLER_SUFFIX}",
                GetType().Name + $"#{BASE_WIDGET_HANDLER_NAME}" + BankFileState.PostedStatementsToday.ToStringEnum() + $"{HANDLER_SUFFIX}",
            };
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            // Every name in the list passes the check in GetVirtualWidget, so every pair gets a
            // non-null handler.
            return GetVirtualWidgetsNames().Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
        }
		/// <inheritdoc />
		public IWidgetHandler GetVirtualWidget(string widgetName)
        {

            if (widgetName == null) throw new ArgumentNullException(nameof(widgetName));

            var q = widgetName.Split('#');
            // A name from another provider, or one with extra '#' characters, returns null rather
            // than throwing. Only a null name throws.
            if (q.Length != 2 || q[0] != GetType().Name)
            {
                return null;
            }
            return new BnkStatementByStatusKpiVirtualWidgetHandler(q[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
        }
    }

    #region NHIbernateExtender
    public static class IAuditQueryExtender
    {
        /// <summary>
        /// Adds one equality test per state on the named property and joins them in a single
        /// disjunction, so the query matches any of the given states. For example, Imported and
        /// PartlyImported become State = Imported OR State = PartlyImported.
        /// </summary>
        public static IAuditQuery EqualToStates(this IAuditQuery prop, string propState, IReadOnlyCollection<FileStatementImportState> states)
        {
            if (prop == null) throw new ArgumentNullException(nameof(prop));
            if (states == null) throw new ArgumentNullException(nameof(states));
            var disjunction = AuditEntity.Disjunction();
            foreach (var state in states)
            {
                disjunction.Add(AuditEntity.Property(propState).Eq(state));
            }
            return prop.Add(disjunction);
        }
    }
    #endregion NHIbernateExtender
}

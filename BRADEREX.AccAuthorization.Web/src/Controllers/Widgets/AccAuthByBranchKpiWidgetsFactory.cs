/*
 * Provides one virtual KPI widget per bank branch. Each name is the factory's type name, then '#',
 * then the base name, the branch id and the suffix. GetVirtualWidget splits a name on '#' and
 * creates the branch handler from the second part. GetVirtualWidgets pairs every generated name
 * with the handler built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Widgets;

namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    public class AccAuthByBranchKpiWidgetsFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        // ReSharper disable InconsistentNaming
        private const string BaseWidgetHandlerName = "AccAuthByBranch";
        private const string HandlerSuffix = "Handler";
        // ReSharper restore InconsistentNaming

        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            // One name per branch row, built on every call. For example, branch 7 gives
            // "AccAuthByBranchKpiWidgetsFactory#AccAuthByBranch7Handler".
            return MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<BankBranch, int>>().Queryable.Select(branch =>
                GetType().Name + "#" + BaseWidgetHandlerName + branch.Id.ToStringInvariant() + HandlerSuffix).ToList();
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            return GetVirtualWidgetsNames().Select(widgetName=> new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
        }

        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null) { throw new ArgumentNullException(nameof(widgetName)); }

            var widgetToken = widgetName.Split('#');
            // A name without exactly one '#', or whose first part is another type's name, yields
            // null rather than an exception. Otherwise the handler receives a part like
            // "AccAuthByBranch7Handler" together with the base name and suffix.
            return widgetToken.Length != 2 || widgetToken[0] != GetType().Name ? null : new AccAuthByBranchKpiVirtualWidgetHandler(widgetToken[1], BaseWidgetHandlerName, HandlerSuffix);
        }
    }
}

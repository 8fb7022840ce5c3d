/*
 * Provides one virtual KPI widget per company. Each name is the factory's type name, then '#',
 * then the base name, the company id and the suffix. GetVirtualWidget splits a name on '#' and
 * builds an AccAuthByCompanyKpiVirtualWidgetHandler from the second part. GetVirtualWidgets pairs
 * every generated name with its handler.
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
    public class AccAuthByCompanyKpiWidgetsFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        // ReSharper disable InconsistentNaming
        private const string BaseWidgetHandlerName = "AccAuthByCompany";
        private const string HandlerSuffix = "Handler";
        // ReSharper restore InconsistentNaming

        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            // One name per company row, built on every call. For example, company 3 gives
            // "AccAuthByCompanyKpiWidgetsFactory#AccAuthByCompany3Handler".
            return MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<Company, int>>().Queryable.Select(company =>
                GetType().Name + "#" + BaseWidgetHandlerName + company.Id.ToStringInvariant() + HandlerSuffix).ToList();
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            return GetVirtualWidgetsNames().Select(widgetName=> new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
        }

        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null) { throw new ArgumentNullException(nameof(widgetName)); }

            var widgetToken = widgetName.Split('#');
            // A name without exactly one '#', or with a different type-name prefix, returns null.
            // A name produced by the branch factory is therefore rejected here.
            return widgetToken.Length != 2 || widgetToken[0] != GetType().Name ? null : new AccAuthByCompanyKpiVirtualWidgetHandler(widgetToken[1], BaseWidgetHandlerName, HandlerSuffix);
        }
    }
}

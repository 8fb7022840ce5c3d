/*
 * Generic KPI widget that shows the single count returned by
 * LetterGenerator.AccAuthWithNoLettersCnt, with its header, footer, display name and description
 * all taken from resources. The count is fetched again each time the model is built.
 * NeededRightsGranted requires read rights on both account authorisations and account
 * authorisation letters.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    public class NoLetKPIHandler : BaseKpiChildWidgetHandler
    {
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // ClickUrl is left unset here, unlike in the per-company widget.
            return new KpiChildWidgetModel
            {
                Header = SR.NoLetKPIHandlerHeader,
                KPIs = new List<string>()
                {
                    LetterGenerator.AccAuthWithNoLettersCnt().ToStringInvariant()
                },
                Footer = SR.NoLetKPIHandlerFooter
            };
        }

        public override string DisplayName
        {
            get
            {
                return SR.NoLetKPIHandlerDisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return SR.NoLetKPIHandlerDescription;
            }
        }

        public override bool NeededRightsGranted
        {
            get
            {
                var rights = new List<string>();
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(typeof(ReadRight)));
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthLetterRights>(typeof(ReadRight)));
                // Every collected read right must be held. If either one is missing,
                // NeededRightsGranted is false.
                return !new RequireAllFunctionalRightPolicy(rights).Enforce(null, null).ViolationOccured;
            }
        }

        public override WidgetTypeEnum WidgetType { get { return WidgetTypeEnum.Generic; } }
    }
}

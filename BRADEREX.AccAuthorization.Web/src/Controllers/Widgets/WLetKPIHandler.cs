/*
 * Supplies a dashboard KPI that shows one number, the count from
 * LetterGenerator.AccAuthWithLettersCnt. GetKpiModel builds the header, value and footer from
 * resource strings, while NeededRightsGranted decides whether the widget is offered at all. The
 * class keeps no state of its own.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;
using BRADEREX.AccAuthorization.BL;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Web.FunctionalRights;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    /// <summary>
    /// Dashboard KPI that shows how many account authorizations do have letters; the counterpart of
    /// NoLetKPIHandler.
    /// </summary>
    public class WLetKPIHandler : BaseKpiChildWidgetHandler
    {
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // The count is fetched again each time the model is built, and the parameters and
            // urlHelper arguments are not read.
            return new KpiChildWidgetModel
            {
                Header = SR.WLetKPIHandlerHeader,
                KPIs = new List<string>()
                {
                    LetterGenerator.AccAuthWithLettersCnt().ToStringInvariant()
                },
                Footer = SR.WLetKPIHandlerFooter
            };
        }

        /// <summary>
        /// The display name and description come straight from resources, so changing them means
        /// editing the resource strings.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return SR.WLetKPIHandlerDisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return SR.WLetKPIHandlerDescription;
            }
        }

        /// <summary>
        /// Needs read rights on both authorizations and letters, the same as NoLetKPIHandler.
        /// </summary>
        public override bool NeededRightsGranted
        {
            get
            {
                // Ids for both right sets go into one list, so one policy requires all of them and
                // lacking either read right makes ViolationOccured true.
                var rights = new List<string>();
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(typeof(ReadRight)));
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthLetterRights>(typeof(ReadRight)));
                return !new RequireAllFunctionalRightPolicy(rights).Enforce(null, null).ViolationOccured;
            }
        }

        public override WidgetTypeEnum WidgetType { get { return WidgetTypeEnum.Generic; } }
    }
}

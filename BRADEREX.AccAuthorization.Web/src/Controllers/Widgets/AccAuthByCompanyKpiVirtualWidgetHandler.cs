/*
 * KPI widget for one company that counts account authorisations whose account master's owner id
 * equals KPIBy. The name-based constructor passes the name pieces and int.Parse to the base class.
 * The model combines the count, the company's code as footer and a click URL keyed on the owner
 * id. The company code is fetched once and reused by DisplayName and the footer.
 * NeededRightsGranted requires read rights on both account authorisations and companies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web.Widgets;
using BRADEREX.AccAuthorization.BL.Delegation;
using System.Web.Mvc;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.FunctionalRights;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
    public class AccAuthByCompanyKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<AccAuth, int>
    {
        /// <summary>
        /// The parameterless form passes null for every argument, including the parser.
        /// </summary>
        public AccAuthByCompanyKpiVirtualWidgetHandler()
            : base(null, null, null, null)
        {
        }

        public AccAuthByCompanyKpiVirtualWidgetHandler(string WidgetName, string BaseWidgetHandlerName, string HandlerSuffix) :
            base(WidgetName, BaseWidgetHandlerName, HandlerSuffix, int.Parse)
        {

        }

        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // The count runs as a query over the repository rather than loading rows. A company
            // with no authorisations gives "0".
            var accAuthItemCount = IocContainer.Get<IRepository<AccAuth, long>>().Queryable.Count(a => a.Account.Master.AccOwner.Id == KPIBy);

            // ClickUrl uses the same owner-id path that the count filters on.
            return new KpiChildWidgetModel
            {
                Header = WidgetGroupDisplayName,
                KPIs = new List<string>() { accAuthItemCount.ToStringInvariant() },
                Footer = CompanyCode,
                ClickUrl = GetUrl(accauth => accauth.Account.Master.AccOwner.Id)
            };
        }

        /// <summary>
        /// Holds the cached company code. Because the check is for null, a null Code is queried
        /// again on each read. First throws if no company has id KPIBy.
        /// </summary>
        private string _companyCode;
        private string CompanyCode => 
            _companyCode ?? (_companyCode= IocContainer.Get<IRepository<Company, int>>().Queryable.Where(company => company.Id == KPIBy).Select(company => company.Code).First());

        public override string DisplayName
        {
            get
            {
                // Formatted with the invariant culture. The first read may query the database
                // through CompanyCode.
                return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, CompanyCode);
            }
        }

        public override string Description
        {
            get
            {
                return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;
            }
        }

        public override string WidgetGroupDisplayName
        {
            get
            {
                return SR.DelegationsByCompany;
            }
        }

        public override bool NeededRightsGranted
        {
            get
            {
                var rights = new List<string>();
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(typeof(ReadRight)));
                rights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<CompanyRights>(typeof(ReadRight)));
                // Enforce is called with null arguments. The result is true only when no violation
                // occurs, meaning every listed read right is held.
                return !new RequireAllFunctionalRightPolicy(rights).Enforce(null, null).ViolationOccured;
            }
        }
    }
}

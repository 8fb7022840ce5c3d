/*
 * Serves five delegation reports, each through two actions: one opens a filter card and one
 * renders the report file. The filter actions all call GetReportingFilter, passing a view-model
 * configurator type and a callback that sets the page title; that method redirects GET requests
 * and otherwise builds the card from the incoming filter string and ids. The Show actions rebuild
 * entity filter parameters from the posted FilterId and Ids, load the matching AccAuth records
 * from the repository, and hand them to a report-specific helper that writes a stream in the
 * requested output format. ConfigSecurity gives every report action the same rights as the
 * repository's GetAll.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using BRADEREX.AccAuthorization.Web.Models.Reports;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReportModel;
using BRADEREX.AccAuthorization.BL.Reporting;
using MiroLin.Web.Controllers;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    [DisplayEntityName("Delegations", typeof(SR))]
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class AccAuthReportController
        : BaseEditController<AccAuth, AccAuth, long, AccAuthIndexModel, AccAuthCardModel, AccAuthRights>
    {
        /// <summary>
        /// Only the Show actions use it, to load the records that match the posted filter.
        /// </summary>
        public IAccAuthRepository AccAuthRepository { get; }

        /// <summary>
        /// The base class receives the edit-controller helper as a Lazy, so the helper is created
        /// only when first used; the repository is stored as given.
        /// </summary>
        public AccAuthReportController(
            Lazy<IBaseEditControllerHelper<AccAuth, AccAuth, long>> controllerHelper,
            IAccAuthRepository accAuthRepository)
            : base(controllerHelper)
        {
            this.AccAuthRepository = accAuthRepository;
        }

        #region Actions

        #region Reports


        #region ReportByOpeartionType

        /// <summary>
        /// ReportByOpeartionType
        /// </summary>
        [DisplayEntityName("ReportByOperationType", typeof(SR))]
        public ActionResult ReportByOpeartionType(string filter, long[] ids = null)
        {
            // The title lambda is not run here; it is passed to CardActionBuilder as the
            // initialize callback, and the configurator type chooses which filter form this report
            // gets.
            return this.GetReportingFilter(filter, ids, typeof(AccByOperationTypeReportFilterVmConfigurator),
                () => { ViewData["Title"] = SR.Reports + " - " + SR.ReportByOperationType; });
        }

        [DisplayEntityName("ReportByCompany", typeof(SR))]
        public ActionResult ReportByCompany(string filter, long[] ids = null)
        {
            // Same pattern as the operation-type report; only the configurator type and the title
            // differ.
            return this.GetReportingFilter(filter, ids, typeof(AccByCompanyReportFilterVmConfigurator),
                () => { ViewData["Title"] = SR.Reports + " - " + SR.ReportByCompany; });
        }

        [DisplayEntityName("ReportByAccount", typeof(SR))]
        public ActionResult ReportByAccount(string filter, long[] ids = null)
        {
            return this.GetReportingFilter(filter, ids, typeof(AccByAccReportFilterVmConfigurator),
                () => { ViewData["Title"] = SR.Reports + " - " + SR.ReportByAccount; });
        }

        [DisplayEntityName("ReportByDelegatee", typeof(SR))]
        public ActionResult ReportByDelegatee(string filter, long[] ids = null)
        {
            return this.GetReportingFilter(filter, ids, typeof(AccByDelegateeReportFilterVmConfigurator),
                () => { ViewData["Title"] = SR.Reports + " - " + SR.ReportByDelegatee; });
        }

        [DisplayEntityName("ReportByDelegation", typeof(SR))]
        public ActionResult ReportByBankSignatureDelegation(string filter, long[] ids = null)
        {
            // The action name says bank signature delegation, while the display name and title use
            // the ReportByDelegation resource.
            return this.GetReportingFilter(filter, ids, typeof(AccByBankSignatureDelegationReportFilterVmConfigurator),
                () => { ViewData["Title"] = SR.Reports + " - " + SR.ReportByDelegation; });
        }

        #endregion
        
        #region ShowReportByOperationType

        /// <summary>
        /// ShowReportByOpeartionType
        /// </summary>
        [HttpPost]
        [DisplayEntityName("ReportByOperationType", typeof(SR))]
        public ActionResult ShowReportByOpeartionType(SingleDateReportsFilterModel model)
        {
            // The model comes from form binding, so an empty post fails here instead of producing
            // an empty report.
            if (model == null)
                throw new ArgumentNullException("model");

            // FilterId and Ids from the filter card are resolved against the base grid helper, so
            // the report covers the same records the user selected or filtered in the grid.
            EntityFilterParameters entityFilterParameters =
                ReportsFilterCardBuilderHelper.GetEntityFilterParameters(base.GridControllerHelper,
                    model.FilterId, model.Ids);

            // The helper takes the filtered records, the string names the report layout, and
            // OutputFormat decides how the stream is rendered.
            var stream = new AccAuthRptModelHelperByOperationType(
               AccAuthRepository.GetByFilter(entityFilterParameters))
               .GetReportStream("AccAuthReportByOperationType", model.OutputFormat);

            // The descriptor is looked up from the same OutputFormat as the stream, so the
            // response headers match the rendered content.
            OutputFormatDescriptor outputFormat = OutputFormatTypesHelper.GetDescriptor(model.OutputFormat);

            // The localized report title goes to the file response together with the stream and
            // the descriptor.
            return FileHelper.GetFileWithHeadersResponse(stream, outputFormat, SR.ReportByOperationType, true);
        }

        [HttpPost]
        [DisplayEntityName("ReportByCompany", typeof(SR))]
        public ActionResult ShowReportByCompany(SingleDateReportsFilterModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            EntityFilterParameters entityFilterParameters =
                ReportsFilterCardBuilderHelper.GetEntityFilterParameters(base.GridControllerHelper,
                    model.FilterId, model.Ids);

            // Differs from the operation-type report only in the helper class, the layout key and
            // the title.
            var stream = new AccAuthRptModelHelperByCompany(
               AccAuthRepository.GetByFilter(entityFilterParameters))
               .GetReportStream("AccAuthReportByCompany", model.OutputFormat);

            OutputFormatDescriptor outputFormat = OutputFormatTypesHelper.GetDescriptor(model.OutputFormat);

            return FileHelper.GetFileWithHeadersResponse(stream, outputFormat, SR.ReportByCompany, true);
        }

        [HttpPost]
        [DisplayEntityName("ReportByAccount", typeof(SR))]
        public ActionResult ShowReportByAccount(SingleDateReportsFilterModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            EntityFilterParameters entityFilterParameters =
                ReportsFilterCardBuilderHelper.GetEntityFilterParameters(base.GridControllerHelper,
                    model.FilterId, model.Ids);

            // The layout key and the helper class must stay paired, because the key picks the
            // layout for the rows this helper builds.
            var stream = new AccAuthRptModelHelperByAccount(
               AccAuthRepository.GetByFilter(entityFilterParameters))
               .GetReportStream("AccAuthReportByAccount", model.OutputFormat);

            OutputFormatDescriptor outputFormat = OutputFormatTypesHelper.GetDescriptor(model.OutputFormat);

            return FileHelper.GetFileWithHeadersResponse(stream, outputFormat, SR.ReportByAccount, true);
        }

        [HttpPost]
        [DisplayEntityName("ReportByDelegatee", typeof(SR))]
        public ActionResult ShowReportByDelegatee(SingleDateReportsFilterModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            EntityFilterParameters entityFilterParameters =
                ReportsFilterCardBuilderHelper.GetEntityFilterParameters(base.GridControllerHelper,
                    model.FilterId, model.Ids);

            var stream = new AccAuthRptModelHelperByDelegatee(
               AccAuthRepository.GetByFilter(entityFilterParameters))
               .GetReportStream("AccAuthReportByDelegatee", model.OutputFormat);

            OutputFormatDescriptor outputFormat = OutputFormatTypesHelper.GetDescriptor(model.OutputFormat);

            return FileHelper.GetFileWithHeadersResponse(stream, outputFormat, SR.ReportByDelegatee, true);
        }

        [HttpPost]
        [DisplayEntityName("ReportByDelegation", typeof(SR))]
        public ActionResult ShowReportByBankSignatureDelegation(SingleDateReportsFilterModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            EntityFilterParameters entityFilterParameters =
                ReportsFilterCardBuilderHelper.GetEntityFilterParameters(base.GridControllerHelper,
                    model.FilterId, model.Ids);

            // The helper is named for bank delegation, while the layout key uses the full
            // bank-signature-delegation name.
            var stream = new AccAuthRptModelHelperByBankDelegation(
               AccAuthRepository.GetByFilter(entityFilterParameters))
               .GetReportStream("AccAuthReportByBankSignatureDelegation", model.OutputFormat);

            OutputFormatDescriptor outputFormat = OutputFormatTypesHelper.GetDescriptor(model.OutputFormat);

            return FileHelper.GetFileWithHeadersResponse(stream, outputFormat, SR.ReportByDelegation, true);
        }

        #endregion
        #endregion
        #endregion

        #region private, protected

        /// <summary>
        /// Shared body of all five filter actions; vmConfigurType and initialize are the only parts
        /// that vary between reports.
        /// </summary>
        private ActionResult GetReportingFilter(string filter, long[] ids, Type vmConfigurType,
            Action initialize)
        {
            // GET requests never get the card and are redirected to GetRedirect's target. The
            // method name is upper-cased with the invariant culture before the comparison, so
            // "get" also matches.
            if (
                this.Request.HttpMethod.ToUpperInvariant()
                    .Equals("GET", StringComparison.InvariantCulture))
                return this.RedirectTo(this.GetRedirect());
            // The helper keeps the filter string and ids, and its GetReportsFilterEntity method
            // becomes the factory that supplies the card's entity.
            var filterHelper = new ReportsFilterCardBuilderHelper(filter, ids);
            // Called here, GetCurrentMethod returns GetReportingFilter itself, not the public
            // action that called it, and that is the method CardActionBuilder receives.
            MethodBase method = MethodBase.GetCurrentMethod();
            // Passes id 0 and false, and renders the card with the "AccReportsFilter" view.
            return this.CardActionBuilder<long>(method, initialize,
                filterHelper.GetReportsFilterEntity, 0, false, vmConfigurType, "AccReportsFilter");
        }

        #endregion

        #region Other

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new ArgumentNullException("configurator");

            // The base rules are configured first, and the per-action rules below are added to
            // them.
            base.ConfigSecurity(configurator);

            // The lambdas only identify the action methods for FluentSecurity and are never
            // invoked, so the null arguments are placeholders. Each new report action must be
            // added here to get a rule.
            var expressions = new List<Expression<Func<AccAuthReportController, object>>>
                              {
                                  x => x.ReportByAccount(null, null),
                                       x => x.ReportByCompany(null, null),
                                  x => x.ReportByOpeartionType(null, null),      
                                  x => x.ReportByDelegatee(null, null),
                                  x => x.ReportByBankSignatureDelegation(null, null),
                                  x => x.ShowReportByAccount(null), 
                                      x => x.ShowReportByCompany(null), 
                                  x => x.ShowReportByOpeartionType(null),
                                  x => x.ShowReportByDelegatee(null),
                                  x => x.ShowReportByBankSignatureDelegation(null)
                              };
            // Every listed action is granted exactly when the user holds the rights for GetAll on
            // the AccAuth repository, so anyone who can read all delegations can run any report.
            foreach (Expression<Func<AccAuthReportController, object>> expression in expressions)
                configurator.For(expression)
                    .TheSameAsRepositoryMethod<IRepository<AccAuth, long>>(x => x.GetAll());
        }

        #endregion
    }
}

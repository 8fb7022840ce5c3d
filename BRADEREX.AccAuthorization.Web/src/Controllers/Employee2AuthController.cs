/*
 * Read-only grid controller for Employee2Auth entities, keyed by int, that adds a PDF
 * employee-list report. FillActions places the report in a Reports submenu for multiple selected
 * rows and sends it by POST. The report action turns the grid filter string and the selected ids
 * into filter parameters, loads the matching entities from the repository and has the report
 * helper render them into a stream. That stream is returned as a PDF file. ConfigSecurity gives
 * the report the same access rule as the repository's GetAll.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Reporting;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Models.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Employee;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReportModel;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    public class Employee2AuthController :
        BaseReadOnlyWithExtentionsController<Employee2Auth, int, Employee2AuthIndexModel,
            ConfiguredCardModel<EmployeeViewModelConfigurator>, EmployeeRights>
    {
        public Employee2AuthController(Lazy<IBaseGridControllerHelper<Employee2Auth, int>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }



        protected override void FillActions(UserActionsModel model)
        {
            // Checked before the base call, so a null model fails here instead of inside the base
            // class.
            if (model == null) throw new ArgumentNullException(nameof(model));

            base.FillActions(model);

            // The null arguments only name the action. SetUsePostMethod matches the HttpPost
            // attribute on ReportListOfEmployees, which refuses GET requests.
            model.AddSubmenuAction(() => ReportListOfEmployees(null, null), ActionSelectionType.Multiple, SR.Reports).SetUsePostMethod();
        }


        [HttpPost]
        [DisplayEntityName("ListOfEmployees", typeof(SR))]
        [ActionTypeActivityLog(ActionType.ModelDependent)]
        public ActionResult ReportListOfEmployees(string filter, int[] ids = null)
        {
            // Logs the report name together with a link to the referring page.
            Logger.LogCreateMessage(SR.ListOfEmployees + " on " + GetAHrefForReferer());
            // Both filter and ids may arrive null. How an empty selection narrows the query is
            // left to the helper.
            EntityFilterParameters param = ReportsFilterCardBuilderHelper.GetEntityFilterParameters(GridControllerHelper, filter, ids);
            // The matching entities are rendered with the report's template code, and the
            // resulting stream is handed to File and written out as the PDF response.
            var mem = new EmployeesRptModelHelper(IocContainer.Get<IRepositoryExtended<Employee2Auth, int>>().GetByFilter(param)).GetReportStream(EmployeesRptModel.REPORT_CODE_TEMPLATE);

            return File(mem, "application/pdf");
        }

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null) throw new ArgumentNullException(nameof(configurator));

            base.ConfigSecurity(configurator);

            // Anyone allowed to call GetAll on the Employee2Auth repository may run the report, so
            // report access follows list access.
            configurator
                .For<Employee2AuthController>(x => x.ReportListOfEmployees(null, null))
                .TheSameAsRepositoryMethod<IRepository<Employee2Auth, int>>(x => x.GetAll());
        }

    }
}

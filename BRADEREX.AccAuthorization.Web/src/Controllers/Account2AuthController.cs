/*
 * Read-only grid controller for Account2Auth records that adds a PDF account report. FillActions
 * puts the report into a submenu that works on several selected rows. ReportListOfAccounts
 * rebuilds the grid's filter, loads the matching records and streams them as a PDF. ConfigSecurity
 * grants the report to the same users who may call GetAll on the repository.
 */
using System;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.Models;
using MiroLin.Web.FunctionalRights;
using FluentSecurity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReportModel;
using MiroLin.Web.Logging;
using MiroLin.BL;
using MiroLin.Tech.BL;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.AccAuthorization.Web.Models.Setup;
using BRADEREX.GeneralSetup.Web.Models.Account;
using BRADEREX.AccAuthorization.BL.Reporting;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// The generic arguments set the entity, its long key, the index model, the card model and the
    /// rights class used for this grid.
    /// </summary>
    public class Account2AuthController : BaseReadOnlyWithExtentionsController<Account2Auth, long, Account2AuthIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<SimpleAccountViewModelConfigurator>, AccountRights>
	{
		public Account2AuthController(Lazy<IBaseGridControllerHelper<Account2Auth, long>> gridControllerHelper) : base(gridControllerHelper)
		{
            
		}

		protected override void FillActions(UserActionsModel model)
		{
		    if (model == null)
		    { 
		        throw new ArgumentNullException("model");   
		    }

			// The base actions are added first, and the report submenu entry is appended after
			// them.
			base.FillActions(model);
            
            // Multiple selection lets the action receive the ids of the checked rows.
            // SetUsePostMethod matches the HttpPost restriction on ReportListOfAccounts.
            model.AddSubmenuAction(() => ReportListOfAccounts(null, null), ActionSelectionType.Multiple, SR.Reports).SetUsePostMethod();            
		}

        [DisplayEntityName("AccountsReport", typeof(SR))]
        [ActionTypeActivityLog(ActionType.ExportReport)]
        [HttpPost]
        public ActionResult ReportListOfAccounts(string filter, long[] ids = null)
        {
            // The log entry pairs the report name with a link built from the referring page.
            Logger.LogCreateMessage(SR.AccountsReport + " on " + GetAHrefForReferer());
            // The grid filter string and the optional selected ids become one filter object, so
            // the report matches what the grid selected.
            EntityFilterParameters filterParameters = ReportsFilterCardBuilderHelper.GetEntityFilterParameters<Account2Auth, long>(GridControllerHelper, filter, ids);
            // The repository is resolved from the container on each request rather than injected.
            var repository = IocContainer.Get<IRepositoryExtended<Account2Auth, long>>();
            // The filtered records are rendered with the fixed report template code into PDF
            // output.
            var retStream = new AccountRptModelHelper(repository.GetByFilter(filterParameters)).GetReportStream(AccountRptModel.REPORT_CODE_TEMPLATE, OutputFormat.Pdf);
            return File(retStream, "application/pdf");
        }

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }
            base.ConfigSecurity(configurator);
            // Maps the report action's permission onto the repository's GetAll permission, so
            // access follows read access to all accounts.
            configurator.For<Account2AuthController>(x => x.ReportListOfAccounts(null, null)).TheSameAsRepositoryMethod<IRepository<Account2Auth, long>>(x => x.GetAll());
        }
    }
}

/*
 * Serves the bank accounts pool edit card and answers its requests for interco routes.
 * InitializeScriptsForEdit writes the URL of GetIntercoRoutes into a client-side object. The
 * browser then calls that action with chart and account ids, and the action replies with JSON
 * built by the injected settings helper.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    public class BankAccountsPoolController :
        BaseEditController<BankAccountsPool, BankAccountsPoolVM, long, BankAccountsPoolIndexModel,
            ConfiguredCardModel<BankAccountsPoolViewModelConfigurator>, BankAccountsPoolRights>
    {
        /// <summary>
        /// Held as Lazy, so the helper is resolved only when IntercoHelper is first read, which in
        /// this class happens only inside GetIntercoRoutes.
        /// </summary>
        private readonly Lazy<IZBASettingsHelper> _zbaSettingsHelper;

        protected IZBASettingsHelper IntercoHelper
        {
            get { return _zbaSettingsHelper.Value; }
        }

        public BankAccountsPoolController(
            Lazy<IBaseEditControllerHelper<BankAccountsPool, BankAccountsPoolVM, long>> controllerHelper,
            Lazy<IZBASettingsHelper> zbaSettingsHelper) : base(controllerHelper)
        {
            _zbaSettingsHelper = zbaSettingsHelper;
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            // Produces "window.poolCard= {getIntercoRoutesUrl: ...};". The URL comes from
            // nameof(GetIntercoRoutes), so renaming the action keeps the client link in step.
            var js = PooledStringBuilder.Get(512)
                .Append("window.poolCard= {")
                .AddJsProperty("getIntercoRoutesUrl", ControllerTools
                    .GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetIntercoRoutes)))
                .Append("};");

            JavascriptHelper.AddCustomCardScript(ViewData, "poolCard", js.GetStringAndRelease());
            JavascriptHelper.AddCardScript(ViewData, "bankAccountsPoolCard");
        }

        /// <summary>
        /// Passes the three ids to the helper unchanged and serializes the returned pair DTOs as
        /// the JSON response.
        /// </summary>
        public ActionResult GetIntercoRoutes(long chartId, long pivotAccId, long cptAccId)
        {
            return Json(IntercoHelper.GetPairsDTOs(chartId, pivotAccId, cptAccId));
        }
    }
}

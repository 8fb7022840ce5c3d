/*
 * Handles editing of Btc2GlCorrespondence records through a generic edit controller, with the
 * entity itself as the edit model and Btc2GlCorrespondenceRights as the rights type; its only
 * addition is an extra card script registered after the base edit scripts.
 */
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Models.CardModel;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Authorize requires an authenticated user for every action of this controller.
    /// </summary>
    [Authorize]
    public class Btc2GlCorrespondenceController : BaseEditController<Btc2GlCorrespondence, Btc2GlCorrespondence, long, Btc2GlCorrespondenceIndexModel, ConfiguredCardModel<Btc2GlCorrespondenceViewModelConfigurator>, Btc2GlCorrespondenceRights>
    {
        public Btc2GlCorrespondenceController(Lazy<IBaseEditControllerHelper<Btc2GlCorrespondence, Btc2GlCorrespondence, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            // Calling the base first keeps whatever scripts it registers, and the card script is
            // then added after them.
            base.InitializeScriptsForEdit();

            JavascriptHelper.AddCardScript(ViewData, "btc2GlCorrespondence");
        }
 
    }
}

/*
 * Read-only grid over auto reconciliation engine statistics, built on BaseReadOnlyController with
 * the default view model configurator and its own rights type.
 */
using System;
using System.Web;
using System.Web.Mvc;

using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers {
    /// <summary>
    /// Read-only statistics of the auto reconciliation engine.
    /// </summary>
    public class CashRcnEngineStatController : BaseReadOnlyController<CashRcnEngineStat, long, CashRcnEngineStatIndexModel, ConfiguredCardModel<ViewModelConfigurator<CashRcnEngineStat, long>>, CashRcnEngineStatRights> {
        public CashRcnEngineStatController(Lazy<IBaseGridControllerHelper<CashRcnEngineStat, long>> controllerHelper) : base(controllerHelper) { }

        /// <summary>
        /// Returning true makes the task start in filter mode instead of the base behaviour.
        /// </summary>
        protected override bool StartTaskInFilterMode() {
            return true;
        }
    }
}

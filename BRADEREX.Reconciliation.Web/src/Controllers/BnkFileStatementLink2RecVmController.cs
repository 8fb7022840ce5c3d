/*
 * Serves BnkFileStatementLink2RecVm records keyed by long through the same kind of generic base
 * controller, but its card model uses the dedicated BnkFileStatementLink2RecVmConfigurator; rights
 * come from BnkFileStatementRights, and the class only forwards its lazy grid helper to the base.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class BnkFileStatementLink2RecVmController : BaseReadOnlyWithExtentionsController<BnkFileStatementLink2RecVm, long, BnkFileStatementLink2RecVmIndexModel, ConfiguredCardModel<BnkFileStatementLink2RecVmConfigurator>, BnkFileStatementRights>
    {
        public BnkFileStatementLink2RecVmController(Lazy<IBaseGridControllerHelper<BnkFileStatementLink2RecVm, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}

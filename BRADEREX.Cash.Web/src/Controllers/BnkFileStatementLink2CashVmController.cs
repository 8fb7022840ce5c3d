/*
 * Exposes bank file statements linked to cash as a read-only grid and card configured by their
 * view model configurator, with only a constructor of its own. It is registered under the hidden
 * task category for all entity usages and uses the bank file statement rights.
 */
using System;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.Modularity;
using MiroLin.Web.Controllers;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Models.CardModel;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
    public class BnkFileStatementLink2CashVmController : BaseReadOnlyWithExtentionsController
        <BnkFileStatementLink2CashVm, long, BnkFileStatementLink2CashVmIndexModel, ConfiguredCardModel<BnkFileStatementLink2CashVmConfigurator>, BnkFileStatementRights>
    {
        public BnkFileStatementLink2CashVmController(Lazy<IBaseGridControllerHelper<BnkFileStatementLink2CashVm, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}

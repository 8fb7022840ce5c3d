/*
 * Shows statement-level import errors for bank files linked to cash as a read-only grid and card,
 * keyed by long and configured through the generic view model configurator instead of a dedicated
 * one.
 */
using System;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.Modularity;
using MiroLin.Web.Controllers;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Hidden from the task menu like the other import error lists; it shares the bank file
    /// statement rights.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
    public class BnkFileStatementLink2CashImportErrorController :
        BaseReadOnlyWithExtentionsController
        <BnkFileStatementLink2CashImportError, long, BnkFileStatementLink2CashImportErrorIndexModel,
			ConfiguredCardModel<ViewModelConfigurator<BnkFileStatementLink2CashImportError, long>>, BnkFileStatementRights>
    {
        /// <summary>
        /// All grid work goes to the Lazy helper handed to the base class, which resolves it only
        /// on first use; this controller adds no state or actions of its own.
        /// </summary>
        public BnkFileStatementLink2CashImportErrorController(Lazy<IBaseGridControllerHelper<BnkFileStatementLink2CashImportError, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}

/*
 * Serves BnkFileStatementLink2RecImportError records keyed by long through a generic base
 * controller, supplying its index model, a card model on the generic ViewModelConfigurator for
 * that entity, and BnkFileStatementRights; the class adds no logic of its own.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class BnkFileStatementLink2RecImportErrorController : BaseReadOnlyWithExtentionsController<BnkFileStatementLink2RecImportError, long, BnkFileStatementLink2RecImportErrorIndexModel,
        ConfiguredCardModel<ViewModelConfigurator<BnkFileStatementLink2RecImportError, long>>, BnkFileStatementRights>
    {
        /// <summary>
        /// The helper stays wrapped in Lazy, so it is created only when its Value is first read.
        /// </summary>
        public BnkFileStatementLink2RecImportErrorController(Lazy<IBaseGridControllerHelper<BnkFileStatementLink2RecImportError, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }
    }
}

/*
 * Hidden bank-statement grid controller for the entry search page. It only binds the shared
 * bank-statement base to EsBnkStatementIndexModel and the combined ESBnkGlStatement type and adds
 * no logic of its own.
 */
using System;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;

namespace BRADEREX.Reconciliation.Web.Controllers.ManualRcn
{
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class EsBnkStatementController : BaseRcnBnkStatementController<EsBnkStatementIndexModel, ESBnkGlStatement>
    {
        public EsBnkStatementController(Lazy<IBaseEditControllerHelper<BnkStatement, BnkStatement, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}

/*
 * Hidden GL-statement grid controller for the manual reconciliation page. It binds the shared GL
 * base to MnlRcnGlStatementIndexModel and ManualRcnBnkGlStatement, so filter reloads use that
 * type's shared helper.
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
    public class MnlRcnGlStatementController : BaseRcnGlStatementController<MnlRcnGlStatementIndexModel, ManualRcnBnkGlStatement>
    {
        public MnlRcnGlStatementController(Lazy<IBaseEditControllerHelper<GlStatement, GlStatement, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}

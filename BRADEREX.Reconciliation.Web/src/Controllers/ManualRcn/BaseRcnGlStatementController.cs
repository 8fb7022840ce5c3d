/*
 * Abstract base for the GL statement grid controllers used inside the manual reconciliation pages.
 * It fixes the entity and view types to GlStatement and lets each subclass choose its index model
 * and the combined bank/GL statement type TBnkGLBaseStatement. When the grid is reloaded by
 * filter, the shared statement helper for that combined type rewrites the incoming filter in
 * place. Only then does the base reload run, using the rewritten filter.
 */
using System;
using MiroLin.BL;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Web.Logging;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;

namespace BRADEREX.Reconciliation.Web.Controllers.ManualRcn
{
    public abstract class BaseRcnGlStatementController<TIndexModel, TBnkGLBaseStatement> : BaseGlStatementController<GlStatement, GlStatement, TIndexModel>
        where TIndexModel : GlStatementIndexModel<GlStatement>
        where TBnkGLBaseStatement : BnkGLBaseStatement
    {
        #region Constructors
        protected BaseRcnGlStatementController(Lazy<IBaseEditControllerHelper<GlStatement, GlStatement, long>> controllerHelper) : base(controllerHelper)
        {
        }
        #endregion

        /// <summary>
        /// Returns true unconditionally, so every subclass starts its task in filter mode.
        /// </summary>
        protected override bool StartTaskInFilterMode()
        {
            return true;
        }

        /// <summary>
        /// The grid reload is accepted only by POST and is logged as a Search activity.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post), ActionTypeActivityLog(ActionType.Search)]
        public override ActionResult ReloadGridByFilter(
            GridFilterModel filterModel,
            string viewId,
            string filterId)
        {
            // The helper is resolved by TBnkGLBaseStatement, so entry-search and
            // manual-reconciliation subclasses each get their own helper. It must run before the
            // base call because it changes the same filterModel instance that the base then reads.
            IocContainer.Get<IReconciliationSharedStatementHelper<TBnkGLBaseStatement, long>>().ReConfigureGridBFilter(filterModel);
            return base.ReloadGridByFilter(filterModel, viewId, filterId);
        }
    }
}

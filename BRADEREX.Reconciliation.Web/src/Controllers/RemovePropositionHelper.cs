/*
 * Removes one statement from a reconciliation proposition result and reports the outcome to the
 * browser as JSON. It also hosts the read-only controllers for the link, rule, job, parameter and
 * engine statistics entities. RemoveProp first checks the parent's version against the one the
 * page holds, then asks the repository to remove the statement, rereads the version and serializes
 * a result object. The bank and GL link controllers resolve the statement behind a link row. They
 * then either redirect to its details page or pass it to RemoveProp, the bank one as the first id
 * and the GL one as the second.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult;
using MiroLin.BL.Serialization;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	internal static class RemovePropositionHelper
	{
        /// <summary>
        /// If the stored parent version differs from parentVer, nothing is removed, and the reply
        /// carries result "failed", the version-changed message and no ver field. For example, the
        /// page holds version 4 while the store already has 5.
        /// </summary>
        internal static string RemoveProp(long parentId, int parentVer, long? ent1Id = null, long? ent2Id = null)
		{
            var r = IocContainer.Get<IRcnRcnResultBaseRepository>();
		    if (r.Get(parentId, EagerLoadingMode.None).Ver != parentVer)
		    {
		        return JSON.SerializeObject(new
		        {
		            result = "failed",
		            description = MiroLin.Tech.BL.SR.EntityVerHasChanged
                }, 
                new StringEnumConverter());
		    }
			string failedMessage = null;
			// The repository reports success as a bool and may fill failedMessage through the ref
			// parameter. Each caller in this file sets just one of id1 and id2.
			var res = r.RemoveStatementsFromPropositionResult(
				parentId, 
				id1: ent1Id,
				id2: ent2Id,
				message: ref failedMessage);
            // The version is read again after the removal so the page can send it with its next
            // request. The value is -1 when the parent can no longer be loaded.
            var newVersion = r.Get(parentId, EagerLoadingMode.None)?.Ver ?? -1;
			// Both branches are cast to object so the conditional has a single type. On failure,
			// the repository's message is preferred, and the generic OperationFailed text is the
			// fallback.
			var resultObj =
				res 
					? new 
					{
					    result = "succeed",
					    ver = newVersion,
						description = ALRIMEX.Web.Main.SR.StatementRemovedSuccessfully
					} as object
					: new
					{
					    result = "failed",
					    ver = newVersion,
						description = failedMessage ?? ALRIMEX.Web.Main.SR.OperationFailed
					};
			
			
			return JSON.SerializeObject(resultObj, new StringEnumConverter());
		}
	}

    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
	public class RcnBnkGl2BnkController
        : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<RcnBnkGl2Bnk, long, RcnBnkGl2BnkIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnBnkGl2Bnk, long>>, AllRights>
	{
        public RcnBnkGl2BnkController(Lazy<IBaseGridControllerHelper<RcnBnkGl2Bnk, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        /// <summary>
        /// The id is the link row's id. The user is redirected to the details page of the bank
        /// statement it points to, with the controller name resolved from the BnkStatement type.
        /// </summary>
        public override ActionResult Details(long id)
        {
            var statementId = IocContainer.Get<IRepository<RcnBnkGl2Bnk, long>>().Get(id, EagerLoadingMode.None).Ent.Id;
            return RedirectToAction("Details", ControllerTools.GetEntityControllerName(typeof(BnkStatement)), new { id = statementId });
        }

        /// <summary>
        /// The id names the link row, while parentId and parentVer name the proposition result and
        /// the version the page expects. The bank statement's id is passed as ent1Id.
        /// </summary>
        public ActionResult DeleteDetail(long parentId, long id, int parentVer)
        {
            var statementId = IocContainer.Get<IRepository<RcnBnkGl2Bnk, long>>().Get(id, EagerLoadingMode.None).Ent.Id;
            var result = RemovePropositionHelper.RemoveProp(parentId, parentVer, ent1Id: statementId);
            return Content(result, "application/json");
        }
	}

    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
	public class RcnBnkGl2GlController
        : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<RcnBnkGl2Gl, long, RcnBnkGl2GlIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnBnkGl2Gl, long>>, AllRights>
	{
        public RcnBnkGl2GlController(Lazy<IBaseGridControllerHelper<RcnBnkGl2Gl, long>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        public override ActionResult Details(long id)
        {
            var statementId = IocContainer.Get<IRepository<RcnBnkGl2Gl, long>>().Get(id, EagerLoadingMode.None).Ent.Id;
            return RedirectToAction("Details", ControllerTools.GetEntityControllerName(typeof(GlStatement)), new { id = statementId });
        }

        /// <summary>
        /// Works like the bank variant, except that the GL statement's id is passed as ent2Id.
        /// </summary>
        public ActionResult DeleteDetail(long parentId, long id, int parentVer)
        {
            var statementId = IocContainer.Get<IRepository<RcnBnkGl2Gl, long>>().Get(id, EagerLoadingMode.None).Ent.Id;
            var result = RemovePropositionHelper.RemoveProp(parentId, parentVer, ent2Id: statementId);
            return Content(result, "application/json");
        }
	}

	[ControllerTaskCategory(typeof (MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    public class RcnProcess2RuleController
  		: ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<RcnProcess2Rule, long, RcnProcess2RuleIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnProcess2Rule, long>>, AllRights>
  	{
  		public RcnProcess2RuleController(Lazy<IBaseGridControllerHelper<RcnProcess2Rule, long>> gridControllerHelper)
  			:base(gridControllerHelper)
  	    {
	    }

  	}

    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    public class RcnProcess2JobController
       : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<RcnProcess2Job, long, RcnProcess2JobIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnProcess2Job, long>>, AllRights>
    {
        public RcnProcess2JobController(Lazy<IBaseGridControllerHelper<RcnProcess2Job, long>> controllerHelper)
            :base(controllerHelper)
        {
        }
    }

    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    public class RcnProcess2ParamsController
       : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<RcnProcess2Params, long, RcnProcess2ParamsIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnProcess2Params, long>>, AllRights>
    {
        public RcnProcess2ParamsController(Lazy<IBaseGridControllerHelper<RcnProcess2Params, long>> controllerHelper)
            :base(controllerHelper)
        {
        }
    }

    /// <summary>
    /// Unlike the controllers above, it has no task category attribute and uses RcnEngineStatRights
    /// instead of AllRights.
    /// </summary>
    public class RcnEngineStatController
        : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<RcnEngineStat, long, RcnEngineStatIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<ViewModelConfigurator<RcnEngineStat, long>>, RcnEngineStatRights>
    {
        public RcnEngineStatController(Lazy<IBaseGridControllerHelper<RcnEngineStat, long>> controllerHelper)
            :base(controllerHelper)
        {
        }

        /// <summary>
        /// Returning true tells the base controller to start this task in filter mode.
        /// </summary>
        protected override bool StartTaskInFilterMode()
        {
            return true;
        }
    }
}

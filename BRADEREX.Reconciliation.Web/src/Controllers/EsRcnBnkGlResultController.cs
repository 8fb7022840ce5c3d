/*
 * Handles a hidden-category variant of bank/GL reconciliation results, building on
 * BaseRcnBnkGlResultController. Deleting a result loads it with its extenders, rejects a missing
 * id or a stale version, and then deletes it under the UnRec operation context. It also maps
 * filters from the ESBnkGlStatement index model onto result properties. It reports no result ids
 * for any job.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Represents the ES bank / GL reconciliation result controller.
    /// </summary>
    [ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None, false, null, "*", 100)]
    public class EsRcnBnkGlResultController :
        BaseRcnBnkGlResultController
    {
        #region Constructor

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="controllerHelper"></param>
        /// <param name="rcnResultRepo"></param>
        /// <param name="rcnResultHelper"></param>
        public EsRcnBnkGlResultController(
            Lazy<IBaseEditControllerHelper<
                RcnBnkGlResult, RcnBnkGlResultVM, long>> controllerHelper,
            IRcnRcnResultBaseRepository rcnResultRepo,
            Lazy<IRcnABResultControllerHelper<
                RcnBnkGlResult,
                BnkStatement, long,
                RcnBnkGl2Bnk,
                GlStatement, long,
                RcnBnkGl2Gl,
                RcnRule,
                RcnProcess>> rcnResultHelper)
            : base(controllerHelper, rcnResultRepo, rcnResultHelper)
        {
        }

        #endregion Constructor

        #region CRUD

        #region Edit

        /// <summary>
        /// Delete rec result implementation.
        /// </summary>
        /// <param name="resultId"></param>
        /// <param name="ver"></param>
        /// <returns></returns>
        protected override IdStatusMessage DeleteRcnResultImpl(long resultId, int ver)
        {
            // The result is loaded with cascade details and first-level relations before anything
            // is deleted; a null return is treated as a missing result.
            var extRcnResult = ControllerHelper.GetDBEntityWithExtenders(
                        resultId, MiroLin.BL.EagerLoadingMode.CascadeDetails | MiroLin.BL.EagerLoadingMode.FirstLevelRelations);

            if (extRcnResult == null)
            {
                return new IdStatusMessage(resultId, false, ALRIMEX.Web.Main.SR.EntityNotExist);
            }

            // This is an optimistic-concurrency check. If the caller sends version 3 but the
            // stored row is at 4, the call fails and nothing is deleted.
            if (ver != extRcnResult.Entity.Ver)
            {
                return new IdStatusMessage(resultId, false,
                   MiroLin.Tech.BL.SR.EntityVerHasChanged);
            }

            // The UnRec context lasts only as long as the using block, so it is active while
            // DeleteEntity runs and not after.
            using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec))
            {
                DeleteEntity(extRcnResult);
            }

            // Success returns an empty message, while both failures above return localized
            // resource text.
            return new IdStatusMessage(resultId, true, "");
        }
        
        #endregion

        #endregion

        #region For BaseTwoGridRcnResultController

        /// <summary>
        /// Each key is an ESBnkGlStatement property path and each value is the matching
        /// RcnBnkGlResult path, so index-model filters can be translated onto results.
        /// </summary>
        protected override Dictionary<string, string> GetPPIsFilterMapFromIndexModel2RcnResult()
        {
            var map = new Dictionary<string, string>();
            map.Add(PropertyPathInfo.Create<ESBnkGlStatement, long>(x => x.Account.Id),
                    PropertyPathInfo.Create<RcnBnkGlResult, long>(x => x.Account.Id));
            // The transaction date maps to the result's ReconciliationDate, not to a property with
            // the same name.
            map.Add(PropertyPathInfo.Create<ESBnkGlStatement, DateTime>(x => x.TrnDate),
                    PropertyPathInfo.Create<RcnBnkGlResult, DateTime>(x => x.ReconciliationDate));
            // The two sides use different enums: RcnTypeExtended on the statement and RcnType on
            // the result.
            map.Add(PropertyPathInfo.Create<ESBnkGlStatement, RcnTypeExtended>(x => x.ResTp),
                    PropertyPathInfo.Create<RcnBnkGlResult, RcnType>(x => x.ResTp));
            return map;
        }

        /// <summary>No job grid here (AccountsOfRcnJobGrid stays the base's empty result), so no job's ids are read.</summary>
        protected override List<long> GetRecResultsIdsOfRcnJob(long jobId) => new List<long>();
        
        #endregion
    }
}

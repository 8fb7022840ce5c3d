/*
 * Serves the main bank/GL reconciliation result grid, building on BaseRcnBnkGlResultController.
 * IndexByFilters turns an optional account id and date into grid filters before showing the index.
 * AccountsOfRcnJobGrid and _ListScrollableAllDataGrid work as a pair: the first sends the job id
 * as additionalFilterValue, and the second uses it to recompute the id list. Both get that list
 * from GetRecResultsIdsOfRcnJob, which keeps one result per account. Pre-filters restrict results
 * to reconciliations and cancellations, and the "Create" action is removed.
 */
using BRADEREX.Reconciliation.BL.Setup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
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
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Bank / GL reconciliation result controller.
    /// </summary>
    [PrincipalEntityController()]
    [ControllerTaskCategory(typeof(MainDataCategoryRec), MiroLin.BL.EntityUsage.EntityUsage.None, false, null, "*", 30)]
    public class RcnBnkGlResultController :
        BaseRcnBnkGlResultController
    {
        #region Constructor

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="controllerHelper"></param>
        /// <param name="rcnResultRepo"></param>
        /// <param name="rcnResultHelper"></param>
        public RcnBnkGlResultController(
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
        
        #region Index

        /// <summary>
        /// Grid for Index View.
        /// </summary>
        /// <param name="filterModel"></param>
        /// <returns></returns>
        [ActionTypeActivityLog(
            MiroLin.Tech.BL.Logging.UserActivity.ActionType.IndexActivity)]
        public ActionResult IndexByFilters(string accountId, string recDateTime,
            GridFilterModel filterModel)
        {
            // Only filterModel is required; a null or unusable accountId or recDateTime just
            // leaves out its filter.
            if(filterModel == null) {
                throw new ArgumentNullException("filterModel");
            }
            
            // Both paths point at RcnBnkGlResult properties, so the added filters apply to the
            // result entity itself.
            PropertyPathInfo ppiRcnBnkGlResultAccount =
                PropertyPathInfo.New<RcnBnkGlResult>(prop => prop.Account.Id);

            PropertyPathInfo ppiRcnBnkGlResultReconciliationDate =
                PropertyPathInfo.New<RcnBnkGlResult>(t => t.ReconciliationDate);

            //Filter Init
            if (filterModel.Filters == null)
            {
                // The list is created when it is missing so that the filters below can be appended
                // to it; filters the caller already set are kept.
                filterModel.Filters = new List<ConfigurationFilterItem>();
            }

            //Add Account Value Filter
            if (!string.IsNullOrEmpty(accountId))
            {
                // No operator is passed for the account filter, unlike the date filter, which asks
                // for Equal explicitly.
                var filter = GridControllerHelper.GetIndexFilterParameter(accountId, ppiRcnBnkGlResultAccount, null);
                filterModel.Filters.Add(filter);
            }

            //Add Date Value Filter
            if (DateTime.TryParse(recDateTime, out var dt))
            {
                // TryParse uses the current culture, and the parsed value is written back in the
                // fixed CSharpDateTimeFormat so that the filter value does not depend on how the
                // user typed the date. Text that cannot be parsed adds no date filter and raises
                // no error.
                var filter = GridControllerHelper.GetIndexFilterParameter(
                    dt.ToString(BaseLocalizationHelper.CSharpDateTimeFormat),
                    ppiRcnBnkGlResultReconciliationDate,
                    FilterOperator.Equal.ToStringEnum());
                filterModel.Filters.Add(filter);
            }

            // The filled filterModel is passed as the last argument, so the index grid opens
            // already filtered.
            return Index(null, null, GridShowMode.Grid, 1, -1, null, null, null, false, filterModel);
        }

        #region AccountsOfRcnJobGrid

        /// <summary>
        /// AccountsOfRcnJobGrid
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="viewId"></param>
        /// <param name="filterId"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionTypeActivityLog(MiroLin.Tech.BL.Logging.UserActivity.ActionType.IndexActivity)]
        [IgnoreActivityLog(MiroLin.Tech.BL.Logging.UserActivity.IgnoreLogLevel.IgnoreShowing)]
        public override ActionResult AccountsOfRcnJobGrid(long jobId, string viewId, string filterId, string tag)
        {
            // An empty list means the job has no results, and the grid is not rendered at all.
            List<long> recResultsId = GetRecResultsIdsOfRcnJob(jobId);

            if (recResultsId.Count == 0)
            {
                return new EmptyResult();
            }

            // The grid is filtered on result Id, using an In condition over the ids collected
            // above.
            PropertyPathInfo ppiRcnResult = PropertyPathInfo.New<RcnBnkGlResult>(prop => prop.Id);

            string filterRootEntity = ppiRcnResult.RootEntityType.AssemblyQualifiedName;
            string filterPropertyPath = ppiRcnResult.PropertyPathFromRoot;
            string filterPropertyName = ppiRcnResult.PropertyName;
            string filterCondition = FilterOperator.In.ToStringEnum();
            // Ids are joined with commas, for example 5 and 9 become "5,9".
            string filterValues = string.Join(",", recResultsId);
            // The job id is sent with an invariant format so that _ListScrollableAllDataGrid can
            // parse it back and rebuild the id list itself.
            string additionalFilterValue = jobId.ToStringInvariant();

            return LoadScrollableAllDataGrid(
                filterId, viewId, filterRootEntity, filterPropertyPath, filterPropertyName, filterCondition,
                filterValues, additionalFilterValue, tag, null);
        }

        [MiroLin.Web.Modularity.GridActionAttribute(EnableCustomBinding = true)]
        [HttpPost]
        [IgnoreActivityLog(MiroLin.Tech.BL.Logging.UserActivity.IgnoreLogLevel.IgnoreShowing)]
        public override ContentResult _ListScrollableAllDataGrid(
            [DataSourceRequest]DataSourceRequest request,
            string filterId, string viewId,
            string filterRootEntity, string filterPropertyPath, string filterAddValue, string filterValue,
            string additionalFilterValue)
        {
            // The grid data is returned as JSON, whatever filter path is taken below.
            Response.ContentType = @"application/json";

            //if rcnJob exists than Rcns with jobId = additionalFilterValue are result. Otherwise following filterValues
            if (long.TryParse(additionalFilterValue, out long rcnJobId))
            {
                // Whenever the job id parses, the filterValue supplied by the client is replaced
                // by ids recomputed on the server. A job with no results produces an empty string.
                List<long> recResultsId = GetRecResultsIdsOfRcnJob(rcnJobId);
                filterValue = string.Join(",", recResultsId);
            }

            // The path is built as root type and property path joined by '#', with filterAddValue
            // as an optional third segment, for example "Type#Id" or "Type#Id#extra".
            string filterPath = $"{filterRootEntity}#{filterPropertyPath}";
            if (!string.IsNullOrEmpty(filterAddValue))
            {
                filterPath = $"{filterPath}#{filterAddValue}";
            }
            // The In operator is applied to whatever filterValue now holds, either the client's
            // values or the recomputed ids.
            ConfigurationFilterItem filter = GridControllerHelper.GetIndexFilterParameter(filterValue, filterPath, FilterOperator.In.ToStringEnum());

            // The single filter is wrapped in an array only when one was built; otherwise null is
            // passed, and no index filter is added.
            return GetEntitiesForGrid(request, filterId, viewId, GridShowMode.Grid, forceGridTotal: false, selectedIds: null,
                filters: filter != null ? new List<ConfigurationFilterItem> { filter }.ToArray() : null, isHistory: null, readEtrViaAssociatedSetups: false);
        }

        #endregion

        #endregion

        #region For BaseTwoGridRcnResultController

        /// <summary>
        /// Get recId  for specified jobId
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        protected override List<long> GetRecResultsIdsOfRcnJob(long jobId)
        {
            // Results of the job's runs are grouped by account, and each group keeps its lowest
            // id. For example, ids 5 and 7 on account A and id 9 on account B give [5, 9]. The
            // list order follows whatever the query returns.
            return IocContainer.Get<IRepository<RcnBnkGlResult, long>>().Queryable
                .Where(r => r.Run.Job.Id == jobId)
                .GroupBy(o => o.Account.Id)
                .Select(g => g.Min(x => x.Id))
                .ToList();
        }

        /// <summary>
        /// The null check runs before base.FillActions so that a missing model fails with this
        /// argument name.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // The base fills the action list first; the removal below depends on that list already
            // existing.
            base.FillActions(model);

            // Only the first action whose Url is exactly "Create" is removed, and a model without
            // one is left as it is.
            UserActionDescriptor uad = model.UserActionsList.FirstOrDefault(a => a.Url == "Create");
            if (uad != null)
            {
                model.UserActionsList.Remove(uad);
            }
        }

        /// <summary>
        /// Get pre filters.
        /// Retrieves rec results with manual / auto rectypes
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<ConfigurationFilterItem> GetPreFilters()
        {
            // This version's done results (reconciliations and cancellations, not propositions) are
            // joined with ';' as integer values for the In filter, unlike the comma-joined id list
            // used for the grid.
            var rcnTypeMan = string.Join(";", new [] { (int)RcnType.Reconciliation, (int)RcnType.Cancellation });
            // This type filter is not negated (the false flag) and is placed ahead of the base
            // filters.
            var retFil = new List<ConfigurationFilterItem>()
            {
                new ConfigurationFilterItem(
                    PropertyPathInfo.Create<RcnBnkGlResult, RcnType>(x => x.ResTp),
                    rcnTypeMan, FilterOperator.In, false)
            };

            IEnumerable<ConfigurationFilterItem> tmp = base.GetPreFilters();

            // Union returns this type filter first and then the base filters, leaving out any that
            // compare equal to one already returned.
            return retFil.Union(tmp);
        }

        /// <summary>
        /// This is the same mapping as for the ES statements, except that the index-model side is
        /// ManualRcnBnkGlStatement.
        /// </summary>
        protected override Dictionary<string, string> GetPPIsFilterMapFromIndexModel2RcnResult()
        {
            var map = new Dictionary<string, string>();
            map.Add(PropertyPathInfo.Create<ManualRcnBnkGlStatement, long>(x => x.Account.Id),
                    PropertyPathInfo.Create<RcnBnkGlResult, long>(x => x.Account.Id));
            map.Add(PropertyPathInfo.Create<ManualRcnBnkGlStatement, DateTime>(x => x.TrnDate),
                    PropertyPathInfo.Create<RcnBnkGlResult, DateTime>(x => x.ReconciliationDate));
            // The result-type pair converts RcnTypeExtended on the statement to RcnType on the
            // result.
            map.Add(PropertyPathInfo.Create<ManualRcnBnkGlStatement, RcnTypeExtended>(x => x.ResTp),
                    PropertyPathInfo.Create<RcnBnkGlResult, RcnType>(x => x.ResTp));
            return map;
        }

        #endregion
    }
}

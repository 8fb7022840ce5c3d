/*
 * Serves a dashboard portlet that shows a reconciliation summary grid, built on the shared
 * BasePortletController pipeline. Index renders the full ledger page and _Reload returns only the
 * grid content. Both turn the posted quick-filter model into a filter entity and pick a column
 * structure. They then keep the available columns that the structure lists, in the structure's
 * order, and load one page of rows through DataLoader unless loading is left to Ajax. GetGridModel
 * maps those rows into a tree-list grid model. GetBaseStructure supplies the default
 * fifteen-column layout, and _Items is deliberately unavailable.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.Web.Controllers.SimpleGridWidgets
{
    /// <summary>
    /// Widget controller <br />
    /// "RecSummaryPortlet"
    /// </summary>
    [DisplayEntityName("RecSummaryPortlet", typeof(BL.SR))]
    [ControllerTaskCategory(typeof(PortletCategoryRec), EntityUsage.AllPossible, false, null, "RecSummaryReport", 40)]
    public class RecSummaryPortletController : BasePortletController<BnkStatement, Int64, RecSummaryPortletDto, RecSummaryPortletModel,
        RecSummaryPortletFilter, RecSummaryPortletFilterModel, RecSummaryPortletStructure, RecSummaryPortletRights>

    {
        /// <summary>
        /// Receives every dependency lazily and passes them unchanged to the base portlet
        /// controller.
        /// </summary>
        public RecSummaryPortletController(Lazy<IBaseFilterControllerHelper<BnkStatement, long, RecSummaryPortletFilter, RecSummaryPortletFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<RecSummaryPortletStructure>> structureRepo,
            Lazy<IEntityProjectionSettingsRepository<RecSummaryPortletFilter>> filterRepo,
            Lazy<IBaseDataLoader<RecSummaryPortletFilter, RecSummaryPortletDto, RecSummaryPortletStructure>> dataLoader)
            : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        protected override void InitializeScriptForIndex()
        {
            base.InitializeScriptForIndex();
            // Adds the "recSummaryReport" grid script after the base scripts, so the Index page
            // has both.
            JavascriptHelper.AddGridScript(ViewData, "recSummaryReport");
        }

        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            // Offers two related links, to the list tasks of the structure controller and the
            // filter controller for this portlet.
            return new List<LedgerRelatedLink>
            {
                new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(), ControllerTools.GetListTaskLink(typeof(RecSummaryPortletStructureController), "/")),
                new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(RecSummaryPortletFilterController), "/"))
            };

        }

        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new RecSummaryPortletLedgerModel();
        }

        protected override RecSummaryPortletStructure GetBaseStructure()
        {

            // The counter starts at 1 and is pre-incremented, so Name gets order 1, Currency 2 and
            // so on up to TheoreticalCreditBalance at 15. Inserting a column in the middle shifts
            // the order of every column after it.
            int i = 1;
            var structure = new RecSummaryPortletStructure();
            structure.Columns.Add(EntityUnboundStructureField.Create(i, nameof(RecSummaryPortletDto.Name)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.Currency)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.TrxDate)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.ValDate)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.Description)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.Comments)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.Cheque)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.IsReconcilied)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.ReconciliationDate)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.DebitAmount)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.CreditAmount)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.DebitBalance)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.CreditBalance)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.TheoreticalDebitBalance)));
            structure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(RecSummaryPortletDto.TheoreticalCreditBalance)));
            return structure;
        }

        protected override BaseSimpleGridModel GetGridModel(BaseModelContext modelContext,
            IEnumerable<RecSummaryPortletDto> rows,
            IEnumerable<CustomCell> columns, int total, int pageSize, int pageNumber)
        {

            // The mapper comes from the IoC container and turns the DTO rows into an array of view
            // models.
            var mapper = IocContainer.Get<IMapperHelper>();
            var configName = SavedConfigSuffix;
            // The context is rebuilt from the current method's name, which is "GetGridModel",
            // rather than taken from the modelContext argument.
            var modelCtx = GetModelContext(MethodBase.GetCurrentMethod().Name);
            var models = mapper.GlobalMapper.Map<RecSummaryPortletModel[]>(rows.ToArray());
            // Uses SavedConfigSuffix as the saved-config name and takes the portlet name from the
            // parameterless GetGridModel overload. The paging values pass through unchanged.
            return new RecSummaryTreeListWithCustomCellsModel(configName, modelCtx, models, columns, GetGridModel().PortletName, total, pageSize, pageNumber);
        }

        public override ContentResult _Items(string filterId, string viewId, RecSummaryPortletFilterModel qf, int page = 1, int pageSize = 10)
        {
            // Paged item requests are rejected, so grid data is served only by Index and _Reload.
            throw new NotSupportedException();
        }

        [MenuEntry]
        public override ActionResult Index(string filterId, string viewId, RecSummaryPortletFilterModel qf, int page = 1, int pageSize = 10)
        {
            // Only NoFunctionalRightException is caught here; any other exception propagates.
            try
            {

                    InitializeScriptForIndex();

                    // The default filter may be null, and then widgetId is null too.
                    var f = GetDefaultFilter(filterId);
                    var qfModel = GetQFModel(f, qf);
                    var widgetId = f?.Id;


                    var overrideFilterDto = qfModel.GetFilterEntity();

                    // True only when viewId parses as a non-zero long. For example, "0", "abc" or
                    // null all give false.
                    var parsed = long.TryParse(viewId, out long layout) && layout != 0;
                    // Falls back to the filter's own layout when the filter asks for a specified
                    // default view and no explicit view was passed. For example, LayoutId 7 with
                    // viewId null loads structure "7".
                    var loadDefaultFilterPreview = f != null && f.LayoutId != 0 && f.DefaultView == DefaultViewType.Specified && !parsed;

                    var allColumns = GetAllColumns();
                    var sett = GetStructure(loadDefaultFilterPreview ? f.LayoutId.ToStringInvariant() : viewId, overrideFilterDto);

                    // The inner join drops any column whose Code has no matching PredefinedColCode
                    // in the structure. The rest are sorted by the structure's Order.
                    var allBaseColumns = allColumns.Join(sett.Columns, x => x.Code, x => x.PredefinedColCode, (t, y) => new { t, y }).OrderBy(t => t.y.Order).Select(t => t.t).ToList();

                    long dataCount = 0;
                    // ValidateFilter returns a pair: whether the filter is valid, and the message
                    // to show when it is not.
                    var validatedFilter = ValidateFilter(overrideFilterDto, "qfCheck");
                    var filterIsValid = validatedFilter.Item1;
                    var invalidMessage = validatedFilter.Item2;
                    List<RecSummaryPortletDto> data = new List<RecSummaryPortletDto>();
                    // Rows load only for a valid filter when loading is not deferred to Ajax.
                    // Otherwise data stays empty and dataCount stays 0. The dependencies of every
                    // selected column are passed so the loader fetches the fields they need.
                    if (filterIsValid && !LoadDataOnlyByAjax())
                        data = DataLoader.GetRows(overrideFilterDto, sett, allBaseColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out dataCount).ToList();

                    var gridModel = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), data,
                                                                            allBaseColumns, (int)dataCount, pageSize, page);


                    // An invalid filter hides the grid and shows the validation message. An empty
                    // result shows the no-records message, but only when rows were actually
                    // requested here.
                    if (!filterIsValid)
                    {
                        gridModel.IsVisible = false;
                        gridModel.ErrorMessage = invalidMessage;
                    }
                    else if (data.Count == 0 && !LoadDataOnlyByAjax())
                    {
                        gridModel.IsVisible = false;
                        gridModel.ErrorMessage = ALRIMEX.Web.Main.SR.ValidationNoRecordsAvailable;
                    }

                    var ledgerModel = GetLedgerModel(qfModel, gridModel, sett.Id, widgetId);

                    // Disables the layout button on this page.
                    ViewData["LayoutButtonDisabled"] = true;

                    return View("SimpleGridLedger", ledgerModel);

            }
            catch (NoFunctionalRightException)
            {
                // Renders the no-rights view inside the task-start layout, with the portlet name
                // as its model.
                return View("_WidgetNoRights", "~/Views/Shared/_TaskStartLayout.cshtml", GetGridModel().PortletName);
            }
        }

        [ReadOnlyContext]
        public override ActionResult _Reload(string filterId, string viewId, RecSummaryPortletFilterModel qf, int page = 1, int pageSize = 10)
        {
            // No default filter is passed, so only the posted quick filter applies. Unlike Index,
            // the filter is not validated here.
            var qfModel = GetQFModel(null, qf);
            var overrideFilterDto = qfModel.GetFilterEntity();
            var allColumns = GetAllColumns();

            // The structure comes straight from viewId, with no fallback to a filter's default
            // layout.
            var sett = GetStructure(viewId, overrideFilterDto, false);
            var allBaseColumns = allColumns.Join(sett.Columns, x => x.Code, x => x.PredefinedColCode, (t, y) => new { t, y }).OrderBy(t => t.y.Order).Select(t => t.t).ToList();
            long dataCount = 0;
            // When loading is deferred to Ajax, an empty list is used and dataCount stays 0.
            var data = LoadDataOnlyByAjax() ? new List<RecSummaryPortletDto>() : DataLoader.GetRows(overrideFilterDto, sett, allBaseColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out dataCount);


            var gridModel = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), data, allBaseColumns, (int)dataCount, pageSize, page);

            // No widget id is passed on reload.
            var ledgerModel = GetLedgerModel(qfModel, gridModel, sett.Id, null);
            // Returns only the grid content partial, so the page around the grid is not rendered
            // again.
            return PartialView("SimpleGridContent", ledgerModel);

        }

    }

}

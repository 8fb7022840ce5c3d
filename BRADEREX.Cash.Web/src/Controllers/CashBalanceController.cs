/*
 * Serves the cash balance chart portlet over ASP.NET MVC. Index renders the full ledger page,
 * LoadWidget renders the dashboard widget, _Reload returns a partial view, and _Items returns the
 * JSON rows. Each action turns the posted or saved filter into a CashGridFilter, picks a chart
 * structure, and keeps only the predefined cells that the structure names, in the structure's
 * column order. Because LoadDataOnlyByAjax returns true, the page, widget and partial are built
 * with no rows and a total of zero, and the chart then fetches its data from _Items. GetModel
 * hides the chart and sets an error message when the filter fails validation or IsChartVisible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Cash.Web.Controllers
{
    [DisplayEntityName("CashBalance", typeof(SR))]
    [ControllerTaskCategory(typeof(PortletCategoryCash),
        EntityUsage.AllPossible, false, null, "CASH_BALANCE_CHART", 3)]
    public class
      CashBalanceController : BasePortletController<CashFlow, long, CashBalanceChartDto,
        CashBalanceModel, CashGridFilter, CashBalanceFilterModel, CashBalanceChartStructure,
        CashBalancePortletRights>
    {
        /// <summary>
        /// Same code as the one passed to ControllerTaskCategory above, so the task category and
        /// any saved-config lookups that use this constant share one key.
        /// </summary>
        public const string SUFFIX = "CASH_BALANCE_CHART";

        public CashBalanceController(Lazy<IBaseFilterControllerHelper<CashFlow, long, CashGridFilter, CashBalanceFilterModel>>
              filterControllerHelper, Lazy<IEntityProjectionSettingsRepository<CashBalanceChartStructure>>
          structureRepo, Lazy<IEntityProjectionSettingsRepository<CashGridFilter>>
          filterRepo, Lazy<IBaseDataLoader<CashGridFilter, CashBalanceChartDto,
            CashBalanceChartStructure>> dataLoader)
          : base(filterControllerHelper, structureRepo, filterRepo, dataLoader) { }

        /// <summary>
        /// Left empty, so loading the widget adds no widget-specific script setup before the model
        /// is built.
        /// </summary>
        protected override void InitializeScriptForWidget()
        {
        }

        /// <summary>
        /// Returning true makes GetModel skip DataLoader and pass an empty row list with a total of
        /// zero, so the first render never queries data and rows arrive only through _Items.
        /// </summary>
        protected override bool LoadDataOnlyByAjax()
        {
            return true;
        }

        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new CashBalanceLedgerModel();
        }

        /// <summary>
        /// Ignores the incoming modelContext and builds its own from this method's name. The
        /// portlet name comes from the parameterless base grid model read as
        /// IPredefinedCustomCellGridConfig. Rows are mapped to CashBalanceModel before they are
        /// wrapped in a chart model together with the paging values.
        /// </summary>
        protected override BaseSimpleGridModel GetGridModel(BaseModelContext modelContext,
          IEnumerable<CashBalanceChartDto> rows, IEnumerable<CustomCell> columns, int total, int pageSize,
          int pageNumber)
        {
            var helper = IocContainer.Get<IMapperHelper>();
            var cfg = SavedConfigSuffix;
            var ctx = GetModelContext(MethodBase.GetCurrentMethod().Name);
            var mapped = helper.GlobalMapper.Map<CashBalanceModel[]>(rows.ToArray());

            return new ChartWithCustomCellsModel(cfg, ctx, mapped, columns, ((IPredefinedCustomCellGridConfig)base.GetGridModel()).PortletName, total, pageSize, pageNumber);
        }

        /// <summary>
        /// Default layout with two unbound columns, Balance at order 1 and Date at order 2. The
        /// pre-increment on the second call is what puts Date after Balance.
        /// </summary>
        protected override CashBalanceChartStructure GetBaseStructure()
        {
            var colOrder = 1;
            var structure = new CashBalanceChartStructure();
            structure.Columns.Add(EntityUnboundStructureField.Create(colOrder, "Balance", null));
            structure.Columns.Add(EntityUnboundStructureField.Create(++colOrder, "Date", null));
            return structure;
        }

        /// <summary>
        /// Links from the ledger to the structure list, the filter list and the cash grid, each
        /// built with "/" as the list task path.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<LedgerRelatedLink>
            {
              new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(),
              ControllerTools.GetListTaskLink(typeof(CashBalanceStructureController), "/")),
              new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(),
              ControllerTools.GetListTaskLink(typeof(CashBalanceFilterController), "/")),
              new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(CashGridController)),
              ControllerTools.GetListTaskLink(typeof(CashGridController), "/"))
            };
        }

        /// <summary>
        /// AJAX data source for the chart. The filter comes only from the posted qf, because no
        /// saved filter entity is passed in, and the result is a Kendo DataSourceResult serialized
        /// by hand into JSON.
        /// </summary>
        public override ContentResult _Items(string filterId, string viewId, CashBalanceFilterModel qf, int page = 1,
                  int pageSize = 10)
        {
            var qfModel = GetQFModel((CashGridFilter)null, qf, false);
            var filter = qfModel.GetFilterEntity();
            var allCells = GetAllColumns();
            var structure = GetStructure(viewId, filter, false);
            // The inner join keeps only predefined cells whose Code matches a structure column's
            // PredefinedColCode, ordered by that column's Order. Cells absent from the structure
            // are dropped, and a code listed twice in the structure yields the same cell twice.
            var selectedCells = allCells.Join(structure.Columns, t => t.Code, t => t.PredefinedColCode,
                  (t, y) => new { db = y, predef = t })
              .OrderBy(t => t.db.Order)
              .Select(t => t.predef).ToList();
            // Applies the chart type, the currency-based amount format and the decimal shortening
            // only to the selected cells before their dependencies are gathered for the loader.
            SetChartType(filter.ChartType, qfModel.GetAmountFormatByCurrency(), selectedCells, structure.ShortenDecimal);

            long totalRecords;
            var rows = DataLoader.GetRows(filter, structure,
                       selectedCells.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out totalRecords);
            // totalRecords is a long but is cast to int for Total, so counts above int.MaxValue
            // would not survive the cast.
            var mapped = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<CashBalanceModel[]>(rows.ToArray());
            var result = new DataSourceResult
            {
                Data = mapped,
                Total = (int)totalRecords
            };
            // An empty result still returns a well-formed payload, and the no-records message
            // travels in Errors for the client to show.
            if (totalRecords == 0)
            {
                result.Errors = new[] { ALRIMEX.Web.Main.SR.ValidationNoRecordsAvailable };
            }
            var json = JSON.SerializeObject(result);

            return Content(json, "application/json");
        }

        [OutputCache(NoStore = true, Duration = 0)]
        [ReadOnlyContext]
        public override ActionResult LoadWidget(string filterId, string viewId, string portletId)
        {
            try
            {
                InitializeScriptForWidget();

                var qf = GetDefaultFilter(filterId);
                var qfModel = GetQFModel(qf, (CashBalanceFilterModel)null, true);
                var filter = qfModel.GetFilterEntity();
                long lViewId;
                // An explicit view counts only when viewId parses as a long other than zero, so
                // null, text and "0" all defer to the saved filter.
                bool isViewIdDiffFromDefault = long.TryParse(viewId, out lViewId) && lViewId != 0L;
                // For example, with a saved filter whose DefaultView is Specified and LayoutId is
                // 42, viewId "0" loads layout 42, while viewId "17" loads layout 17.
                bool useDefaultViewId = qf != null && qf.LayoutId != 0 && qf.DefaultView == DefaultViewType.Specified && !isViewIdDiffFromDefault;
                var structure = GetStructure(useDefaultViewId ? qf.LayoutId.ToStringInvariant() : viewId, filter, false);
                // The widget always shows page 1 with a page size of 5, whatever paging the caller
                // uses elsewhere.
                var model = GetModel(filter, qfModel, structure, 1, 5);
                var gridLedgerModel = GetLedgerModel(qfModel, model, null, null);
                return View("_GridWithCustomCellsWidget", gridLedgerModel);
            }
            catch (NoFunctionalRightException)
            {
                // A missing functional right does not fail the dashboard; the widget renders the
                // no-rights view with this controller's localized name instead.
                return GetWidgetCompleteView("WidgetNoRights", new Dictionary<string, string>
                {
                    { "textToDisplay", this.GetControllerLocalizedName() }
                });
            }
        }

        public override ActionResult Index(string filterId, string viewId, CashBalanceFilterModel qf, int page = 1,
                                           int pageSize = 10)
        {
            InitializeScriptForIndex();

            var qfParam = GetDefaultFilter(filterId);
            // The saved filter's id, or null when filterId resolves to no filter, is later handed
            // to the ledger model alongside the structure id.
            var qfId = qfParam?.Id;
            var qfModel = GetQFModel(qfParam, qf, true);
            var qfLoad = qfModel.GetFilterEntity();

            long lViewId;
            bool isViewIdDiffFromDefault = long.TryParse(viewId, out lViewId) && lViewId != 0L;
            bool useDefaultViewId = qfParam != null && qfParam.LayoutId != 0 && qfParam.DefaultView == DefaultViewType.Specified && !isViewIdDiffFromDefault;
            var structure = GetStructure(useDefaultViewId ? qfParam.LayoutId.ToStringInvariant() : viewId, qfLoad, true);
            var model = GetModel(qfLoad, qfModel, structure, page, pageSize);
            var gridLedgerModel = GetLedgerModel(qfModel, model, structure?.Id, qfId);
            // Turns off the layout button on the full ledger page.
            ViewData["LayoutButtonDisabled"] = true;
            return View("SimpleGridLedger", gridLedgerModel);
        }

        private BaseSimpleGridModel GetModel(CashGridFilter filter, CashBalanceFilterModel qfModel,
          CashBalanceChartStructure structure, int page, int pageSize)
        {
            var cells = GetAllColumns();
            // Sets chart options on every predefined cell, not just the selected ones. The join
            // below projects those same cell objects, so the selected cells carry the settings
            // too.
            SetChartType(filter.ChartType, qfModel.GetAmountFormatByCurrency(), cells, structure.ShortenDecimal);
            var selectedCells = cells.Join(structure.Columns, t => t.Code, t => t.PredefinedColCode,
                  (t, y) => new { db = y, predef = t })
              .OrderBy(t => t.db.Order)
              .Select(t => t.predef).ToList();

            var totalRecords = 0L;
            var rows = LoadDataOnlyByAjax()
              ? (IReadOnlyCollection<CashBalanceChartDto>)new List<CashBalanceChartDto>()
              : DataLoader.GetRows(filter, structure, selectedCells.SelectMany(t => t.Dependencies).ToList(),
                    page, pageSize, out totalRecords);

            var model = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), rows, selectedCells,
              (int)totalRecords, pageSize, page);
            // Failures from ValidateFilter take precedence, and IsChartVisible runs only when the
            // filter passes. In either case the model stays built and is only hidden with the
            // message.
            var (isFilterValid, errorMessage) = ValidateFilter(filter, new[] { "qfCheck" });
            if (!isFilterValid)
            {
                model.IsVisible = false;
                model.ErrorMessage = errorMessage;
            }
            else if (!IsChartVisible(filter, qfModel, out errorMessage))
            {
                model.IsVisible = false;
                model.ErrorMessage = errorMessage;
            }
            return model;
        }

        public override ActionResult _Reload(string filterId, string viewId, CashBalanceFilterModel qf, int page = 1,
          int pageSize = 10)
        {
            // _Reload requires a posted filter model, because it rebuilds everything from qf and
            // has no saved filter to fall back on.
            if (qf == null)
            {
                throw new ArgumentNullException("qf");
            }

            var qfLoad = GetQFModel((CashGridFilter)null, qf, false).GetFilterEntity();
            var allCells = GetAllColumns();
            var structure = GetStructure(viewId, qfLoad, false);
            var model = GetModel(qfLoad, qf, structure, page, pageSize);
            return PartialView(model.ViewName, model);
        }

        /// <summary>
        /// The checks run in order and the first failure sets the message: no accounts, then no
        /// flow statuses, then currency settings. A filter with no currency passes after the first
        /// two checks.
        /// </summary>
        protected static bool IsChartVisible(CashGridFilter filter, CashBalanceFilterModel qf,
          out string errorMessage)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            if (qf == null)
            {
                throw new ArgumentNullException("qf");
            }

            var isVisible = true;
            errorMessage = string.Empty;

            if (!qf.HasAnyEntities())
            {
                isVisible = false;
                errorMessage = SR.ValidationErrNoAccounts;
            }
            else if (filter.GetFlowStatuses().Count == 0)
            {
                isVisible = false;
                errorMessage = SR.ValidationErrNoStatuses;
            }
            else if (filter.Ccy != null)
            {
                // With a currency set, both a quotation place and a reference currency are
                // required. If both are missing, the quotation place message is the one reported.
                if (filter.QuotationPlace == null || filter.RefCcy == null)
                {
                    isVisible = false;
                    errorMessage = filter.QuotationPlace == null ? SR.ValidationErrNoQP : SR.ValidationErrNoRefCcy;
                }
            }

            return isVisible;
        }

        /// <summary>
        /// Every cell must be a CustomChartCell, since the cast throws InvalidCastException for any
        /// other CustomCell. The settings change the cell objects in place, so the caller's list
        /// sees them.
        /// </summary>
        private static void SetChartType(CashBalanceChartType type, string format, IEnumerable<CustomCell<CashBalanceModel, CashBalanceChartDto>> cells, bool shortenDecimal)
        {
            foreach (var cell in cells)
            {
                var castCell = (CustomChartCell<CashBalanceModel, CashBalanceChartDto>)cell;

                castCell.ChartType = type;
                castCell.Format = format;
                castCell.ShortenDecimal = shortenDecimal;
            }
        }
    }
}

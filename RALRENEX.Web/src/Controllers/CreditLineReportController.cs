/*
 * Serves a credit line report portlet, either as a full page through Index or as a partial grid
 * refresh through _Reload. Both build a filter from the query model and pick a column structure.
 * They join that structure with the predefined columns, load rows through the data loader and wrap
 * them in a tree-list grid model inside a ledger. UpdateStructureByFilter keeps either the four
 * Serie columns for chart mode or the other columns for grid mode. Only Index validates the
 * filter, hides the grid with a message when validation fails or no rows come back, and handles
 * missing rights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Portlets;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Modularity;
using MiroLin.BL;

namespace RALRENEX.Web.Controllers
{
    /// <summary>
    /// The generic arguments bind the portlet to PaymentScheduleBase entities keyed by long,
    /// DiCreditLineDto rows shown as CreditLinesPortletModel, and this report's own filter,
    /// structure and rights types.
    /// </summary>
    [DisplayEntityName("CreditLineReport", typeof(SR))]
    [ControllerTaskCategory(typeof(PortletCategoryDI), EntityUsage.None, false, null, "DiCreditLinePortlet", 30)]
    public class CreditLineReportController : BasePortletController<PaymentScheduleBase, long, DiCreditLineDto, CreditLinesPortletModel, CreditLineReportFilter, CreditLineReportFilterModel, CreditLineReportStructure, DiCreditLineRights>
    {

        /// <summary>
        /// The lazily resolved helpers are handed straight to the base class; this class keeps no
        /// state of its own.
        /// </summary>
        public CreditLineReportController(Lazy<IBaseFilterControllerHelper<PaymentScheduleBase, long, CreditLineReportFilter, CreditLineReportFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<CreditLineReportStructure>> structureRepo, Lazy<IEntityProjectionSettingsRepository<CreditLineReportFilter>> filterRepo,
            Lazy<IBaseDataLoader<CreditLineReportFilter, DiCreditLineDto, CreditLineReportStructure>> dataLoader) : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        protected override void InitializeScriptForIndex()
        {
            // Base scripts are registered first, then the grid scripts the full page needs by
            // name, plus a custom script built from the interco-only configuration.
            base.InitializeScriptForIndex();
            JavascriptHelper.AddGridScript(ViewData, "listView");
            JavascriptHelper.AddGridScript(ViewData, "diPortletTreeList");
            JavascriptHelper.AddGridScript(ViewData, "diFinLinePortlet");
            JavascriptHelper.AddGridScript(ViewData, "diOutstandingFilter");
            JavascriptHelper.AddCustomGridScript(ViewData, "forInterco", DiOutstandingFilterHelper.GetUseIntercoOnlyConfigCustumScript());
        }

        /// <summary>
        /// The widget registers only the two grid scripts and does not call the base
        /// implementation.
        /// </summary>
        protected override void InitializeScriptForWidget()
        {
            JavascriptHelper.AddGridScript(ViewData, "diFinLinePortlet");
            JavascriptHelper.AddGridScript(ViewData, "diPortletTreeList");
        }

        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            // Links lead to the task lists for editing this report's structures and filters.
            return new List<LedgerRelatedLink>
                   {
                       new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(), ControllerTools.GetListTaskLink(typeof(CreditLineReportStructureController), "/")),
                       new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(CreditLineFilterReportController), "/"))
                   };
        }

        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new CreditLinesLedgerModel();
        }

        protected override BaseSimpleGridModel GetGridModel(BaseModelContext modelContext, IEnumerable<DiCreditLineDto> rows, IEnumerable<CustomCell> columns, int total, int pageSize, int pageNumber)
        {
            // Rows are mapped through the global mapper into portlet models before being handed to
            // the tree-list model, and the portlet name comes from the parameterless GetGridModel
            // overload.
            return new CreditLinesTreeListWithCustomCellsModel(SavedConfigSuffix, GetModelContext(MethodBase.GetCurrentMethod().Name),
                IocContainer.Get<IMapperHelper>().GlobalMapper.Map<CreditLinesPortletModel[]>(rows.ToArray()), columns, GetGridModel().PortletName, total, pageSize, pageNumber);
        }

        protected override CreditLineReportStructure GetBaseStructure()
        {
            // Because order starts at 1 and each later call pre-increments it, the sixteen columns
            // get orders 1 to 16, so the Serie columns take 13 to 16.
            int order = 1;
            CreditLineReportStructure s = new CreditLineReportStructure();
            s.Columns.Add(EntityUnboundStructureField.Create(order, "Credit Line Code", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Credit Line Description", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Sub Category", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Transaction Code", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Company", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Counterparty", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Validity Period from", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Validity Period to", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Currency", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Authorization", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Use", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "Available", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "SerieAuthorization", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "SerieUse", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "SerieAvailable", null));
            s.Columns.Add(EntityUnboundStructureField.Create(++order, "SerieGroup", null));
            return s;
        }

        [MenuEntry]
        public override ActionResult Index(string filterId, string viewId, CreditLineReportFilterModel qf, int page = 1, int pageSize = 10)
        {

            try
            {
                InitializeScriptForIndex();
                var filter = GetDefaultFilter(filterId);
                var filterModel = GetQFModel(filter, qf, true);
                var objectId = filter?.Id;
                var newFilter = filterModel.GetFilterEntity();
                // Only a viewId that parses as a non-zero long counts as an explicit view, so "0",
                // an empty string or "abc" all give false.
                var updateDefaultViewFromFilter = long.TryParse(viewId, out var viewIdFromDashboardLink) && viewIdFromDashboardLink != 0;
                // The filter's own layout wins only if the filter exists, has a layout, asks for a
                // specified default view, and no explicit view was passed.
                var purelyUseDefaultViewType = filter != null && filter.LayoutId != 0 && filter.DefaultView == DefaultViewType.Specified && !updateDefaultViewFromFilter;
                var finalColumns = GetAllColumns();
                // In that case the layout id is passed as an invariant-culture string in place of
                // viewId.
                var structure = GetStructure(purelyUseDefaultViewType ? filter.LayoutId.ToStringInvariant() : viewId, newFilter, true);
                // The inner join on Code equal to PredefinedColCode drops predefined columns
                // absent from the structure, orders the rest by the stored order, and gives hidden
                // columns without a localized name the stored display name; the assignment changes
                // the predefined column object itself.
                var customizedColumns = finalColumns.Join(structure.Columns, t => t.Code, t => t.PredefinedColCode, (t, y) => new { predef = t, db = y })
                    .OrderBy(t => t.db.Order).Select(t =>
                    {
                        var predef = t.predef;
                        if (t.predef.IsHiden && t.predef.LocalizedName() == null)
                            predef.LocalizedName = () => t.db.DisplayName;
                        return predef;
                    }).ToList();
                // totalRows stays 0 whenever no rows are loaded.
                var totalRows = 0L;
                // Validation returns a success flag and a message; the "qfCheck" key names which
                // checks to run.
                var (result, message) = ValidateFilter(newFilter, new[] { "qfCheck" });
                var rows = new List<DiCreditLineDto>();
                // Rows are fetched only for a valid filter when loading is not left to Ajax,
                // passing the flattened dependencies of every kept column.
                if (result && !LoadDataOnlyByAjax())
                    rows = DataLoader.GetRows(newFilter, structure, customizedColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out totalRows).ToList();
                var model = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), rows, customizedColumns, (int)totalRows, pageSize, page);
                // A failed validation hides the grid and shows its message; otherwise an empty
                // result hides it with the no-records message.
                if (!result)
                {
                    model.IsVisible = false;
                    model.ErrorMessage = message;
                }
                else if (rows.Count == 0)
                {
                    model.IsVisible = false;
                    model.ErrorMessage = ALRIMEX.Web.Main.SR.ValidationNoRecordsAvailable;
                }
                if (newFilter.SwitchToChart)
                {
                    // The cast holds because this class's GetGridModel override always returns
                    // CreditLinesTreeListWithCustomCellsModel.
                    var chartModel = (CreditLinesTreeListWithCustomCellsModel)model;
                    chartModel.UseChart = true;
                    var atdate = newFilter.ATDate;
                    // The filter's date is parsed and then formatted with the user's short date
                    // pattern and culture.
                    DateTime chartDate = DiDataLoaderHelper.ParseDateFromFilter(atdate);
                    var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
                    chartModel.Atdate = chartDate.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
                    // The caption joins the localized report name, the localized caption of the
                    // view type enum value and the report-at text, separated by spaces.
                    chartModel.ViewType = SR.CreditLines + " " + LocalizationHelper.GetEnumElementCaption(newFilter.ViewType) + " " + SR.ReportAt;

                }

                // The ledger gets the structure id and the default filter's id, which is null when
                // no default filter was found.
                var ledger = GetLedgerModel(filterModel, model, structure.Id, objectId);
                ViewData["LayoutButtonDisabled"] = true;
                return View("SimpleGridLedger", ledger);
            }
            catch (NoFunctionalRightException)
            {
                // A missing functional right at any step above renders the no-rights view inside
                // the task start layout, passing the portlet name as the model.
                return View("_WidgetNoRights", @"~/Views/Shared/_TaskStartLayout.cshtml", GetGridModel().PortletName);
            }
        }

        protected override CreditLineReportStructure UpdateStructureByFilter(CreditLineReportFilter filter, CreditLineReportStructure structure)
        {
            // Both arguments are required; a null filter or structure throws before any column is
            // touched.
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            if (structure == null)
                throw new ArgumentNullException(nameof(structure));

            // Columns is expected to be a HashSet so RemoveWhere can prune it in place; the same
            // structure instance is changed and returned.
            var columns = structure.Columns as HashSet<EntityUnboundStructureField>;

            string[] serieFields = new[] { "SerieAuthorization", "SerieAvailable", "SerieUse", "SerieGroup" };

            // With the base structure, chart mode keeps only the four Serie columns and grid mode
            // keeps the other twelve.
            if (filter.SwitchToChart)
            {
                columns.RemoveWhere(t => !serieFields.Contains(t.PredefinedColCode));
                return structure;
            }

            columns.RemoveWhere(t => serieFields.Contains(t.PredefinedColCode));

            return structure;
        }

        [ReadOnlyContext]
        public override ActionResult _Reload(string filterId, string viewId, CreditLineReportFilterModel qf, int page = 1, int pageSize = 10)
        {
            // Unlike Index, no default filter is looked up, so the filter comes only from the
            // posted query model.
            var filterModel = GetQFModel(null, qf, true);
            var newFilter = filterModel.GetFilterEntity();
            var finalColumns = GetAllColumns();
            // viewId is used as given, and false is passed where Index passes true.
            var structure = GetStructure(viewId, newFilter, false);
            // The same join as in Index decides which predefined columns are shown and in what
            // order.
            var customizedColumns = finalColumns.Join(structure.Columns, t => t.Code, t => t.PredefinedColCode, (t, y) => new { predef = t, db = y })
                .OrderBy(t => t.db.Order).Select(t =>
                {
                    var predef = t.predef;
                    if (t.predef.IsHiden && t.predef.LocalizedName() == null)
                        predef.LocalizedName = () => t.db.DisplayName;
                    return predef;
                }).ToList();
            var totalRows = 0L;
            IReadOnlyCollection<DiCreditLineDto> rows;
            // When loading is left to Ajax, an empty list is used and totalRows stays 0.
            if (LoadDataOnlyByAjax())
                rows = new List<DiCreditLineDto>();
            else
                rows = DataLoader.GetRows(newFilter, structure, customizedColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out totalRows);
            // No validation or empty-result check runs here, so the grid keeps its default
            // visibility.
            var model = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), rows, customizedColumns, (int)totalRows, pageSize, page);
            // The chart setup repeats the one in Index, relying on the same cast to the tree-list
            // model.
            if (newFilter.SwitchToChart)
            {
                var chartModel = (CreditLinesTreeListWithCustomCellsModel)model;
                chartModel.UseChart = true;
                var atdate = newFilter.ATDate;
                DateTime chartDate = DiDataLoaderHelper.ParseDateFromFilter(atdate);
                var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
                chartModel.Atdate = chartDate.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
                chartModel.ViewType = SR.CreditLines + " " + LocalizationHelper.GetEnumElementCaption(newFilter.ViewType) + " " + SR.ReportAt;
            }

            // No object id is passed and only the grid content partial is returned, leaving the
            // surrounding page as it is.
            var ledger = GetLedgerModel(filterModel, model, structure.Id, null);
            return PartialView("SimpleGridContent", ledger);
        }
    }
}

/*
 * Serves a treasury portlet over payment-schedule data, shown either as a grid or as a stacked
 * chart, on top of a generic portlet base controller. Index and LoadWidget pick a default filter
 * and a layout, build the column structure, and pass both to GetModel. GetModel validates the
 * filter, sets decimal places, loads rows and wraps them in a StackedChartWithCustomCellsModel.
 * _Reload and _Items rebuild the filter and structure from the quick-filter model alone, for
 * partial refreshes and JSON paging. The filter's SwitchToChart flag drives both
 * UpdateStructureByFilter, which chooses the column set, and GetModel, which adds the chart-only
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using Kendo.Mvc.UI;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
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
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Portlets;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace RALRENEX.Web.Controllers
{
    [DisplayEntityName("DiTreasury", typeof(SR))]
    [ControllerTaskCategory(typeof(PortletCategoryDI), EntityUsage.Portelt, false, null, nameof(SR.DiTreasuryPortler), 20)]

    public class DiTreasuryController : BasePortletController<PaymentScheduleBase, long, DiTreasuryDto, DiTreasuryModel,
        DiTreasuryFilter, DiTreasuryFilterModel, DiTreasuryStructure, DiTreasuryRights>
    {
        /// <summary>
        /// Every dependency is wrapped in Lazy, so it is resolved only on first use; all of them go
        /// unchanged to the base constructor.
        /// </summary>
        public DiTreasuryController(Lazy<IBaseFilterControllerHelper<PaymentScheduleBase, long, DiTreasuryFilter, DiTreasuryFilterModel>> filterControllerHelper, Lazy<IEntityProjectionSettingsRepository<DiTreasuryStructure>> structureRepo, Lazy<IEntityProjectionSettingsRepository<DiTreasuryFilter>> filterRepo, Lazy<IBaseDataLoader<DiTreasuryFilter, DiTreasuryDto, DiTreasuryStructure>> dataLoader) : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new DiTreasuryLedgerModel();
        }

        /// <summary>
        /// Gives the ledger two links, to the list tasks of the structure controller and the filter
        /// controller, with capitalised localized labels.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<LedgerRelatedLink>
            {
                new LedgerRelatedLink(
                    MiroLin.Web.SR.Structure.UpperFirst(),
                    ControllerTools.GetListTaskLink(typeof(DiTreasuryStructureController))),
                new LedgerRelatedLink(
                    MiroLin.Web.SR.Filter.UpperFirst(),
                    ControllerTools.GetListTaskLink(typeof(DiTreasuryFilterController)))
            };
        }

        protected override void InitializeScriptForIndex()
        {
	        // The base scripts are registered first, and then the grid script for this portlet is
	        // added to ViewData.
	        base.InitializeScriptForIndex();
	        JavascriptHelper.AddGridScript(ViewData, "diTreasuryPortlet");
        }

        protected override BaseSimpleGridModel GetGridModel(BaseModelContext modelContext,
            IEnumerable<DiTreasuryDto> rows, IEnumerable<CustomCell> columns, int total, int pageSize, int pageNumber)
        {
	        // The mapper is resolved from the container on each call; rows are materialised with
	        // ToArray and mapped one to one into DiTreasuryModel items.
	        IMapperHelper mapper = IocContainer.Get<IMapperHelper>();
            return new StackedChartWithCustomCellsModel(SavedConfigSuffix, GetModelContext(System.Reflection.MethodBase.GetCurrentMethod().Name), mapper.GlobalMapper.Map<DiTreasuryModel[]>(rows.ToArray()), columns, GetGridModel().PortletName,
                total, pageSize, pageNumber);
        }

        protected override DiTreasuryStructure UpdateStructureByFilter(DiTreasuryFilter filter, DiTreasuryStructure structure)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            if (structure == null)
            {
                throw new ArgumentNullException(nameof(structure));
            }

            // The cast requires Columns to be a HashSet, because the structure is trimmed in place
            // and the same instance is returned.
            HashSet<EntityUnboundStructureField> allFields = structure.Columns as HashSet<EntityUnboundStructureField>;
            // These three codes are the chart series columns; any column whose PredefinedColCode
            // is not among them counts as a grid column.
            string[] chartCustomCells = new[] {"BankAvailabilitySerie", "FinancingAndInvestmentAvaliabilitySerie", "IntercoAvaliabilitySerie"};
            // Chart mode keeps only the series columns. Grid mode removes them and keeps
            // everything else, so the two views never share a column.
            if (filter.SwitchToChart)
            {
                allFields.RemoveWhere(x=>!chartCustomCells.Contains(x.PredefinedColCode));
            }
            else
            {
                allFields.RemoveWhere(x=>chartCustomCells.Contains(x.PredefinedColCode));
            }

            return structure;
        }

        protected override DiTreasuryStructure GetBaseStructure()
        {
            // Order starts at 1 and every later column uses ++order, so Name gets 1,
            // OverdraftAuthority 2, and so on, up to INTERCOAVALIABILITYSERIE at 17. That order is
            // what _Items and GetModel later sort by.
            int order = 1;
            DiTreasuryStructure structureResult = new DiTreasuryStructure();
            structureResult.Columns.Add(EntityUnboundStructureField.Create(order, nameof(DiTreasuryModel.Name)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.OverdraftAuthority)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.BankAccountOverdraft)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.BankAvailability)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.CreditAuthorization)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.FinancingOutstranding)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.InvestmentOutstranding)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.FinancingAndInvestmentAvaliability)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.IntercoOverdraftAuthorization)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.IntercoAccountBalances)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.IntercoAvaliability)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.ImmeditateAvailability)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.TheoreticalAvailability)));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, nameof(DiTreasuryModel.RealAvailability)));
            // The three series columns follow the fourteen model-property columns. They are taken
            // from configuration constants rather than property names.
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, DiTreasuryCustomCellsConfiguration.BANKAVAILABILITYSERIE));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, DiTreasuryCustomCellsConfiguration.FINANCINGANDINVESTMENTAVALIABILITYSERIE));
            structureResult.Columns.Add(EntityUnboundStructureField.Create(++order, DiTreasuryCustomCellsConfiguration.INTERCOAVALIABILITYSERIE));
            return structureResult;
        }

        public override ActionResult Index(string filterId, string viewId, DiTreasuryFilterModel qf, int page = 1, int pageSize = 10)
        {
	        try
	        {
		        InitializeScriptForIndex();
		        DiTreasuryFilter defaultFilter = GetDefaultFilter(filterId);
		        DiTreasuryFilterModel filterModel = GetQFModel(defaultFilter, qf);
		        long? filterLayoutId = defaultFilter?.Id;
		        DiTreasuryFilter filter = filterModel.GetFilterEntity();
		        // A view id counts as set only if it parses as a non-zero long; "0" or a
		        // non-numeric value leaves it unset.
		        bool defaultViewIdSet = long.TryParse(viewId, out long userLayoutId) && userLayoutId != default;
		        // The default filter's own layout wins only when it has a layout id, its default
		        // view is Specified, and no explicit view id was given. Otherwise viewId is used
		        // as it stands.
		        bool useDefaultFilterLayout = defaultFilter?.LayoutId != default &&
		                                                                 defaultFilter?.DefaultView == DefaultViewType.Specified && !defaultViewIdSet;
		        DiTreasuryStructure structure = GetStructure(useDefaultFilterLayout ? defaultFilter?.LayoutId.ToStringInvariant() : viewId, filter);
		        BaseSimpleGridModel grid = GetModel(filter, structure, page, pageSize);
		        BaseSimpleGridLedgerModel ledger = GetLedgerModel(filterModel, grid, structure?.Id, filterLayoutId);
		        // The layout button is disabled for this portlet's ledger page.
		        ViewData["LayoutButtonDisabled"] = true;

		        return View("SimpleGridLedger", ledger);
	        }
	        catch (NoFunctionalRightException)
            {
	             // If the user lacks the functional right, the no-rights view is rendered inside
	             // the task start layout, with the portlet name as its model.
	             return View("_WidgetNoRights", "~/Views/Shared/_TaskStartLayout.cshtml", GetGridModel().PortletName);
            }
        }

        public override ActionResult _Reload(string filterId, string viewId, DiTreasuryFilterModel qf, int page = 1, int pageSize = 10)
        {
	        // No default filter is looked up here; the filter comes only from the posted
	        // quick-filter model.
	        DiTreasuryFilter filter = GetQFModel(null, qf, false).GetFilterEntity();
	        DiTreasuryStructure structure = GetStructure(viewId, filter, false);
	        BaseSimpleGridModel model = GetModel(filter, structure, page, pageSize);
	        // The partial view is chosen by the model itself, through ViewName.
	        return PartialView(model.ViewName, model);
        }

        public override ContentResult _Items(string filterId, string viewId, DiTreasuryFilterModel qf,
	        int page = 1, int pageSize = 10)
        {
	        DiTreasuryFilter filter = GetQFModel(null, qf, false).GetFilterEntity();
	        IReadOnlyCollection<CustomCell<DiTreasuryModel, DiTreasuryDto>> allColumnCells = GetAllColumns();
	        DiTreasuryStructure structure = GetStructure(viewId, filter, false);

	        // The inner join keeps only predefined cells whose Code matches a structure column's
	        // PredefinedColCode, sorted by that column's stored Order. A cell with no matching
	        // column is dropped, and a code that appears twice in the structure yields the cell
	        // twice.
	        List<CustomCell<DiTreasuryModel, DiTreasuryDto>> columns = allColumnCells
		        .Join(structure.Columns, c => c.Code, f => f.PredefinedColCode, (t, y) => new { predef = t, db = y })
		        .OrderBy(t => t.db.Order)
		        .Select(t => t.predef).ToList();
	        (bool isValid, string message) = ValidateFilter(filter, "qfCheck");
	        // When validation fails, Data and Total stay unset and only Errors carries the
	        // validation message.
	        DataSourceResult result = new DataSourceResult();
	        if (isValid)
	        {
		        AddDecimals(columns, filter);
		        // The dependencies of all chosen cells are flattened into one list, so the loader
		        // fetches every field those cells need.
		        IEnumerable<DiTreasuryDto> rows = DataLoader.GetRows(filter, structure, columns.SelectMany(t=>t.Dependencies).ToList(), page, pageSize, out long total);
                IMapperHelper mapper = IocContainer.Get<IMapperHelper>();
		        DiTreasuryModel[] models = mapper.GlobalMapper.Map<DiTreasuryModel[]>(rows.ToArray());
		        result.Data = models;
		        // The long total is narrowed to int for the grid data source.
		        result.Total = (int)total;
	        }
	        else
	        {
		        result.Errors = message;
	        }

	        // Enums are serialised as their names, not as numbers.
	        string json = JSON.SerializeObject(result, new JsonConverter[] { new Newtonsoft.Json.Converters.StringEnumConverter() });
	        return Content(json, "application/json");
        }

        private BaseSimpleGridModel GetModel(DiTreasuryFilter filter, DiTreasuryStructure structure, int page, int pageSize)
        {
	        // Uses the same join and ordering as _Items, so server-rendered columns and
	        // AJAX-loaded columns come out in the same order.
	        List<CustomCell<DiTreasuryModel, DiTreasuryDto>> columns = GetAllColumns()
		        .Join(structure.Columns, c => c.Code, f => f.PredefinedColCode, (t, y) => new { predef = t, db = y })
		        .OrderBy(t => t.db.Order)
		        .Select(t => t.predef).ToList();
	        (bool valid, string message) = ValidateFilter(filter, "qfCheck");
	        // If the filter is invalid, total stays 0 and rows stays empty, and the grid model is
	        // still built so that it can carry the error.
	        long total = default;
	        IEnumerable<DiTreasuryDto> rows = Enumerable.Empty<DiTreasuryDto>();
	        if (valid)
	        {
		        AddDecimals(columns, filter);
                // When data is loaded only by AJAX, an empty list is used here and the rows arrive
                // later through _Items.
                rows = LoadDataOnlyByAjax() ? new List<DiTreasuryDto>() : DataLoader.GetRows(filter, structure, columns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out total);
                
	        }

	        // The cast to StackedChartWithCustomCellsModel further down holds because the
	        // GetGridModel override always returns that type.
	        BaseSimpleGridModel model = GetGridModel(GetModelContext(System.Reflection.MethodBase.GetCurrentMethod().Name), rows, columns, (int)total, pageSize, page);
	        // Checks run in order: an invalid filter hides the model with its message; no rows
	        // hides it with the no-records text; only a valid, non-empty chart request gets chart
	        // settings.
	        if (!valid)
	        {
		        model.IsVisible = false;
		        model.ErrorMessage = message;
	        }
	        else if (!rows.Any())
	        {
		        model.IsVisible = false;
		        model.ErrorMessage = ALRIMEX.Web.Main.SR.ValidationNoRecordsAvailable;
	        }
	        else if (filter.SwitchToChart)
	        {
		        ((StackedChartWithCustomCellsModel)model).IsChartRequired = true;
		        // Dates are formatted with the user's date and number culture.
		        CultureInfo culture = UserCultureLocalizationHelper.GetDateNumberCulture();
		        string date = string.Empty;
		        // The date range is shown only when both ends are neither empty nor a single
		        // space. Otherwise AtDate stays an empty string.
		        if (!string.IsNullOrEmpty(filter.DateFrom) && filter.DateFrom != " " && !string.IsNullOrEmpty(filter.DateTo) && filter.DateTo != " ")
		        {
			        DateTime dateFrom = DiDataLoaderHelper.ParseDateFromFilter(filter.DateFrom);
			        string from = dateFrom.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
			        DateTime dateTo = DiDataLoaderHelper.ParseDateFromFilter(filter.DateTo);
			        string to = dateTo.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
			        // Both ends use the culture's short date pattern and are joined as "from -
			        // to".
			        date = from + " - " + to;
		        }

		        ((StackedChartWithCustomCellsModel)model).AtDate = date;
	        }

	        return model;
        }

        [ReadOnlyContext]
        [OutputCache(NoStore = true, Duration = 0)]
        public override ActionResult LoadWidget(string filterId, string viewId, string portletId)
        {
	        try
	        {
		        // The widget gets only the widget script, without the base index scripts.
		        InitializeScriptForWidget();
		        DiTreasuryFilter defaultFilter = GetDefaultFilter(filterId);
		        // No posted quick-filter model exists for a widget, so the filter is built from
		        // the default filter alone.
		        DiTreasuryFilterModel filterModel = GetQFModel(defaultFilter, null);		      
		        DiTreasuryFilter filter = filterModel.GetFilterEntity();
		        bool defaultViewIdSet = long.TryParse(viewId, out long userLayoutId) && userLayoutId != default;
		        bool useDefaultFilterLayout = defaultFilter?.LayoutId != default &&
		                                                  defaultFilter?.DefaultView == DefaultViewType.Specified && !defaultViewIdSet;
		        DiTreasuryStructure structure = GetStructure(useDefaultFilterLayout ? defaultFilter?.LayoutId.ToStringInvariant() : viewId, filter, false);
		        // A widget always shows the first page, with 5 rows.
		        BaseSimpleGridModel model = GetModel(filter, structure, 1, 5);

		        // The widget ledger gets no structure id and no filter layout id, unlike the one
		        // built in Index.
		        BaseSimpleGridLedgerModel ledger = GetLedgerModel(filterModel, model, null, null);
		        return View("_GridWithCustomCellsWidget", ledger);
	        }
	        catch (NoFunctionalRightException)
	        {
		        // If the user lacks rights, the widget shows the no-rights text with the
		        // controller's localized name.
		        return GetWidgetCompleteView("WidgetNoRights", new Dictionary<string, string>
		        {
			        { "textToDisplay", this.GetControllerLocalizedName() }
		        });
	        }
        }

        protected override void InitializeScriptForWidget()
        {
            JavascriptHelper.AddGridScript(ViewData, "diTreasuryPortlet");
        }

        /// <summary>
        /// Each cell passed in must be a StackedCustomChartCell, because the cast is unchecked and
        /// any other cell type throws.
        /// </summary>
        private static void AddDecimals(IEnumerable<CustomCell<DiTreasuryModel, DiTreasuryDto>> cells, DiTreasuryFilter filter)
        {
	        // Every cell gets the same decimal count, taken from the report currency, and
	        // AddDecimals runs before loading so that values are formatted with it.
	        byte decTreasury = filter.ReportCcy.DecimalsNumber;
	        foreach (CustomCell<DiTreasuryModel, DiTreasuryDto> cell in cells)
            {
	            ((StackedCustomChartCell<DiTreasuryModel, DiTreasuryDto>)cell).DecimalsCount = decTreasury;
            }
        }
    }
}

/*
 * Serves an outstanding-amounts portlet as a full page (Index), a partial refresh (_Reload) and a
 * dashboard widget (LoadWidget). Each action turns the request into a DiOutstandingFilter, picks a
 * layout, and gets a column structure that UpdateStructureByFilter reshapes for that filter.
 * GetModel then loads rows through the base DataLoader and wraps them in a tree-list model via
 * GetGridModel. In chart mode the structure keeps only the series columns and the model carries a
 * formatted as-at date; otherwise dimension and currency columns are added or removed to match the
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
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
using RALRENEX.BL.Data.Portlets.Outstanding;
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
    [DisplayEntityName("OutstandingController", typeof(SR))]
    [ControllerTaskCategory(typeof(PortletCategoryDI), EntityUsage.Portelt, false, null, "OutstandingPortler")]
    public class DiOutstandingController : BasePortletController<PaymentScheduleBase, long, DiOutstandingDto,
        DiOutstandingModel, DiOutstandingFilter, DiOustandingFilterModel, DiOutstandingStructure, DiOutstandingRights>
    {
        /// <summary>
        /// Links each filter dimension to the column code it shows or hides in
        /// UpdateStructureByFilter. The strings are compared exactly with PredefinedColCode, so
        /// they must match the codes written in GetBaseStructure character for character. A
        /// dimension that is not a key here never changes the columns.
        /// </summary>
        private Dictionary<DiOutstandingDimension, string> Dimension2Column { get; } =
            new Dictionary<DiOutstandingDimension, string>
            {
                { DiOutstandingDimension.Company, "CompanyCode" },
                { DiOutstandingDimension.CounterParty, "ConterPartyCode" },
                { DiOutstandingDimension.Portfolio, "PortfolioCode" },
                { DiOutstandingDimension.Intermediary, "IntermediaryCode" }
            };

        /// <summary>
        /// Passes every lazy dependency to the base controller unchanged; this class keeps no extra
        /// state besides Dimension2Column.
        /// </summary>
        public DiOutstandingController(
            Lazy<IBaseFilterControllerHelper<PaymentScheduleBase, long, DiOutstandingFilter, DiOustandingFilterModel>>
                filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<DiOutstandingStructure>> structureRepo,
            Lazy<IEntityProjectionSettingsRepository<DiOutstandingFilter>> filterRepo,
            Lazy<IBaseDataLoader<DiOutstandingFilter, DiOutstandingDto, DiOutstandingStructure>> dataLoader)
            : base(
                filterControllerHelper: filterControllerHelper,
                structureRepo: structureRepo,
                filterRepo: filterRepo,
                dataLoader: dataLoader)
        {
        }

        /// <summary>
        /// Supplies the ledger model type that the base builds the page around.
        /// </summary>
        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new DiOustandingLedgerModel();
        }

        /// <summary>
        /// Adds two related links on the ledger page, one to the structure list task and one to the
        /// filter list task, with labels in upper-first case.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<LedgerRelatedLink>
            {
                new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(),
                    ControllerTools.GetListTaskLink(typeof(DiOutstandingStructureController))),
                new LedgerRelatedLink(
                    MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(DiOutstandingFilterController)))
            };
        }

        protected override void InitializeScriptForIndex()
        {
            // Base scripts are registered first, then the tree-list and filter grid scripts, then
            // the interco-only custom script from the filter helper.
            base.InitializeScriptForIndex();
            JavascriptHelper.AddGridScript(ViewData, "diPortletTreeList");
            JavascriptHelper.AddGridScript(ViewData, "diOutstandingFilter");

            JavascriptHelper.AddCustomGridScript(ViewData, "forInterco",
                DiOutstandingFilterHelper.GetUseIntercoOnlyConfigCustumScript());
        }

        /// <summary>
        /// Default layout with 20 columns. The counter starts at 1 and is pre-incremented before
        /// each later add, so Name gets Order 1 and SerieAverageRAte gets Order 20.
        /// </summary>
        protected override DiOutstandingStructure GetBaseStructure()
        {
            int orderCounter = 1;
            var columns = new DiOutstandingStructure();
            columns.Columns.Add(EntityUnboundStructureField.Create(orderCounter, "Name"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "CompanyCode"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "ConterPartyCode"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "IntermediaryCode"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "PortfolioCode"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "FolderCode"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "Code"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "StartDate"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "FinalDate"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "RatePerc"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "InterestToPay"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "OutstandingAt"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "TrxCurrency"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "TrnAmount"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "AverageRate"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "ReportCurrency"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "AmountPerc"));

            // Series columns are only for the chart; UpdateStructureByFilter keeps them alone in
            // chart mode and strips them otherwise.
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "SerieOutsranding"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "SerieTrnAmount"));
            columns.Columns.Add(EntityUnboundStructureField.Create(++orderCounter, "SerieAverageRAte"));
            return columns;
        }

        /// <summary>
        /// Changes structure.Columns in place and returns the same structure instance, so callers
        /// and the base see the edited set.
        /// </summary>
        protected override DiOutstandingStructure UpdateStructureByFilter(
            DiOutstandingFilter filter, DiOutstandingStructure structure)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            if (structure == null)
            {
                throw new ArgumentNullException(nameof(structure));
            }

            // Edits go straight into the structure's own column set. Max throws on an empty set,
            // so the structure must hold at least one column when it arrives here.
            var tempStructure = structure.Columns as HashSet<EntityUnboundStructureField>;
            // New columns are placed after the current highest order. For the default structure
            // the highest order is 20, so this starts at 21.
            int positionToEnd = tempStructure.Max(x => x.Order) + 1;
            var serieFields = new[]
            {
                "SerieOutsranding",
                "SerieTrnAmount",
                "SerieAverageRAte"
            };

            // Chart mode drops every non-series column and returns early, skipping the dimension,
            // Name and currency steps below.
            if (filter.SwitchToChart)
            {
                tempStructure.RemoveWhere(t => !serieFields.Contains(t.PredefinedColCode));
                return structure;
            }

            // Table mode removes the series columns before any others are adjusted.
            tempStructure.RemoveWhere(t => serieFields.Contains(t.PredefinedColCode));

            var dimensions = filter.Dimension;
            var dictionary2ParseDimension = Dimension2Column;

            // Adds a column for each selected, mapped dimension that the structure lacks, each one
            // at the next free order. If two such columns are missing, they take 21 and 22 and
            // positionToEnd ends at 23.
            foreach (DiOutstandingDimension additionedCollumn in dimensions.Intersect(dictionary2ParseDimension.Keys))
            {
                var predefinedCodeForIteration = dictionary2ParseDimension[additionedCollumn];
                if (tempStructure.All(x => x.PredefinedColCode != predefinedCodeForIteration))
                {
                    tempStructure.Add(EntityUnboundStructureField.Create(positionToEnd++, predefinedCodeForIteration));
                }
            }

            // Removes the column of every mapped dimension that is not selected. An empty
            // Dimension list therefore removes all four dimension columns.
            foreach (DiOutstandingDimension additionalCollumnToDelete in dictionary2ParseDimension.Keys
                                                                                                  .Except(dimensions))
            {
                tempStructure.RemoveWhere(t =>
                    t.PredefinedColCode == dictionary2ParseDimension[additionalCollumnToDelete]);
            }

            // Name is forced to Order -1, which puts it ahead of all other columns because
            // GetModel sorts by Order.
            if (tempStructure.All(x => x.PredefinedColCode != "Name"))
            {
                tempStructure.Add(EntityUnboundStructureField.Create(-1, "Name"));
            }
            else
            {
                tempStructure.First(x => x.PredefinedColCode == "Name").Order = -1;
            }

            // With a report currency set, AmountPerc takes positionToEnd and ReportCurrency takes
            // the next value, and the transaction currency column is removed. Continuing the
            // example above: AmountPerc gets 23 and ReportCurrency gets 24.
            if (filter.ReportCcy != null)
            {
                if (tempStructure.All(x => x.PredefinedColCode != "AmountPerc"))
                {
                    tempStructure.Add(EntityUnboundStructureField.Create(positionToEnd, "AmountPerc"));
                }

                if (tempStructure.All(x => x.PredefinedColCode != "ReportCurrency"))
                {
                    tempStructure.Add(EntityUnboundStructureField.Create(++positionToEnd, "ReportCurrency"));
                }

                tempStructure.RemoveWhere(t => t.PredefinedColCode == "TrxCurrency");
            }
            else
            {
                if (tempStructure.All(x => x.PredefinedColCode != "TrxCurrency"))
                {
                    tempStructure.Add(EntityUnboundStructureField.Create(positionToEnd, "TrxCurrency"));
                }

                tempStructure.RemoveWhere(t => t.PredefinedColCode == "ReportCurrency");
                tempStructure.RemoveWhere(t => t.PredefinedColCode == "AmountPerc");
            }

            return structure;
        }

        /// <summary>
        /// Maps the DTO rows to DiOutstandingModel through the global mapper. The portlet name
        /// comes from the parameterless GetGridModel overload, and the model context is rebuilt
        /// from this method's name rather than taken from the modelContext parameter.
        /// </summary>
        protected override BaseSimpleGridModel GetGridModel(
            BaseModelContext modelContext, IEnumerable<DiOutstandingDto> rows, IEnumerable<CustomCell> columns,
            int total, int pageSize, int pageNumber)
        {
            var mapper = IocContainer.Get<IMapperHelper>();
            var prefix = this.SavedConfigSuffix;
            var modelInstance = GetModelContext(MethodInfo.GetCurrentMethod().Name);
            var models = mapper.GlobalMapper.Map<DiOutstandingModel[]>(rows.ToArray());

            return new DiOutstandingTreeListWithCustomCellsModel(
                entityPathSuffix: prefix,
                modelContext: modelInstance,
                data: models,
                columns: columns,
                portletName: GetGridModel().PortletName,
                total: total,
                pageSize: pageSize,
                pageNumber: pageNumber);
        }

        /// <summary>
        /// Full-page entry point. It merges the saved default filter with the query filter,
        /// resolves the layout, builds the grid through GetModel and renders the SimpleGridLedger
        /// view.
        /// </summary>
        public override ActionResult Index(string filterId, string viewId, DiOustandingFilterModel qf, int page = 1,
            int pageSize = 10)
        {
            try
            {
                this.InitializeScriptForIndex();

                var customFilter = this.GetDefaultFilter(filterId);
                var filter = this.GetQFModel(filter: customFilter, qf: qf);
                var isDefaultFilter = customFilter?.Id;

                DiOutstandingFilter filterEntity = filter.GetFilterEntity(null);

                // Only a viewId that parses to a non-zero number counts as an explicit view
                // request; a null, non-numeric or "0" viewId does not.
                bool loadSpecificView = long.TryParse(viewId, out var requestedViewId) && requestedViewId != 0;
                // The saved filter's layout wins only when it names a non-zero layout, has
                // DefaultView Specified and no explicit view was requested. For example, LayoutId
                // 7 with viewId "0" gives "7", while viewId "12" gives "12".
                var isSavedView = customFilter is
                {
                    LayoutId: not 0,
                    DefaultView: DefaultViewType.Specified
                };

                var layoutId = isSavedView && !loadSpecificView
                    ? customFilter.LayoutId.ToStringInvariant()
                    : viewId;

                var structure = this.GetStructure(viewId: layoutId, filter: filterEntity);

                var modelContext = this.GetModel(filter: filterEntity, structure: structure, page: page, pageSize: pageSize);
                // The ledger marks the structure that was actually resolved and the saved filter's
                // id, which is null when there is no saved filter.
                var ledgerContext = this.GetLedgerModel(qfModel: filter, gridModel: modelContext, selectedStruct: structure?.Id, selectedFilter: isDefaultFilter);

                ViewData["LayoutButtonDisabled"] = true;

                return View(viewName: "SimpleGridLedger", model: ledgerContext);
            }
            catch (NoFunctionalRightException)
            {
                return View(
                    "_WidgetNoRights",
                    "~/Views/Shared/_TaskStartLayout.cshtml",
                    GetGridModel().PortletName);
            }
        }

        /// <summary>
        /// Partial refresh that builds the filter from the posted query model alone, with no saved
        /// filter, and marks it dirty. The viewId is passed straight to GetStructure without the
        /// saved-layout check that Index and LoadWidget apply.
        /// </summary>
        public override ActionResult _Reload(string filterId, string viewId, DiOustandingFilterModel qf,
            int page = 1, int pageSize = 10)
        {
            var filterModel = this.GetQFModel(filter: null, qf: qf, false);
            filterModel.SetFilterModelAsDirty();
            DiOutstandingFilter filter = filterModel.GetFilterEntity(null);
            DiOutstandingStructure structure = this.GetStructure(viewId: viewId, filter: filter);
            BaseSimpleGridModel modelContext = this.GetModel(filter, structure, page, pageSize);

            return PartialView(viewName: modelContext.ViewName, model: modelContext);
        }

        private BaseSimpleGridModel GetModel(
            DiOutstandingFilter filter, DiOutstandingStructure structure, int page, int pageSize)
        {
            // The inner join keeps only predefined columns whose Code matches a structure column,
            // ordered by that column's Order. Structure entries without a matching predefined
            // column are dropped.
            var columns = this.GetAllColumns()
                              .Join(
                                  structure.Columns,
                                  t => t.Code,
                                  t => t.PredefinedColCode,
                                  (t, y) => new
                                  {
                                      predef = t,
                                      db = y
                                  }).OrderBy(t => t.db.Order).Select(t => t.predef).ToList();

            long total = 0;
            IEnumerable<DiOutstandingDto> rows = Enumerable.Empty<DiOutstandingDto>();
            (bool valid, string message) = ValidateFilter(filter, new[] { "qfCheck" });
            if (valid)
            {
                // The dependencies of all displayed columns are flattened and handed to the loader
                // together with the structure.
                var dependencies = columns.SelectMany(t => t.Dependencies).ToList();
                // When data is loaded only by ajax, the rows stay empty here, which leads to the
                // no-records branch below.
                rows = LoadDataOnlyByAjax() ? new List<DiOutstandingDto>() :
                    this.DataLoader.GetRows(filter, structure, dependencies, page, pageSize, out total);
            }

            var context = this.GetModelContext(MethodInfo.GetCurrentMethod().Name);

            var result = this.GetGridModel(context, rows, columns, (int)total, pageSize, page);
            // An invalid filter hides the grid and shows the validation message. A valid filter
            // with no rows hides it and shows the no-records text instead.
            if (!valid)
            {
                result.IsVisible = false;
                result.ErrorMessage = message;
            }
            else if (!rows.Any())
            {
                result.IsVisible = false;
                result.ErrorMessage = ALRIMEX.Web.Main.SR.ValidationNoRecordsAvailable;
            }

            // Chart settings are applied whatever the validity outcome. The cast relies on
            // GetGridModel returning DiOutstandingTreeListWithCustomCellsModel, and the ATDate
            // text is re-rendered with the user's short date pattern and culture.
            if (filter.SwitchToChart)
            {
                ((DiOutstandingTreeListWithCustomCellsModel)result).UseChart = true;
                string atDateRaw = filter.ATDate;
                DateTime atDateParsed = DiDataLoaderHelper.ParseDateFromFilter(atDateRaw);
                var numberCulture = UserCultureLocalizationHelper.GetDateNumberCulture();
                string atDateFormatter = atDateParsed.ToString(numberCulture.DateTimeFormat.ShortDatePattern,
                    numberCulture);
                ((DiOutstandingTreeListWithCustomCellsModel)result).AtDate = atDateFormatter;
            }

            return result;
        }

        /// <summary>
        /// Widget entry point, never cached. It resolves the filter and layout the same way Index
        /// does but takes no query model, and it passes no selected structure or filter to the
        /// ledger.
        /// </summary>
        [OutputCache(Duration = 0, NoStore = true)]
        [ReadOnlyContext]
        public override ActionResult LoadWidget(string filterId, string viewId, string portletId)
        {
            try
            {
                InitializeScriptForWidget();

                var customFilter = this.GetDefaultFilter(filterId);
                var filter = this.GetQFModel(filter: customFilter, qf: null);
                var isDefaultFilter = customFilter?.Id;

                DiOutstandingFilter filterEntity = filter.GetFilterEntity(null);

                bool loadSpecificView = long.TryParse(viewId, out var requestedViewId) && requestedViewId != 0;
                var isSavedView = customFilter is
                {
                    LayoutId: not 0,
                    DefaultView: DefaultViewType.Specified
                };

                var layoutId = isSavedView && !loadSpecificView
                    ? customFilter.LayoutId.ToStringInvariant()
                    : viewId;

                var structure = this.GetStructure(viewId: layoutId, filter: filterEntity);

                // The widget always requests the first page of five rows, whatever the caller's
                // paging.
                var modelContext = this.GetModel(filter: filterEntity, structure: structure, page: 1, pageSize: 5);
                var ledgerContext = this.GetLedgerModel(qfModel: filter, gridModel: modelContext, selectedStruct: null, selectedFilter: null);

                return this.View("_GridWithCustomCellsWidget", ledgerContext);
            }
            catch (NoFunctionalRightException)
            {
                // Without functional rights, the widget shows the no-rights view with the
                // controller's localized name as the text.
                return GetWidgetCompleteView("WidgetNoRights",
                    new Dictionary<string, string>
                    {
                        ["textToDisplay"] = this.GetControllerLocalizedName()
                    });
            }
        }

        /// <summary>
        /// Item loading is not offered by this portlet; every call throws NotSupportedException.
        /// </summary>
        public override ContentResult _Items(string filterId, string viewId, DiOustandingFilterModel qf, int page = 1,
            int pageSize = 10)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Serves a cash-flow grid page whose rows come from a saved filter and whose layout comes from a
 * saved grid structure. Every request resolves these two, builds the quick-filter model from the
 * saved filter plus any posted values, and passes both to a fresh grid model. That grid model then
 * renders the ledger page, reloads the grid partial or returns one cell's data as JSON. The export
 * actions take spreadsheet JSON posted by the client, stamp a caption header, and return a PDF or
 * XLSX file. FillActions registers the toolbar buttons that drive these actions, and
 * ConfigSecurityRepo grants read rights on the data and export actions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Spreadsheet;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using BRADEREX.Cash.Web.Models.CashGrid;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.DashboardModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// The new() constraints let each action build its filter, ledger and grid models itself, so
    /// nothing is shared between requests.
    /// </summary>
    public class BaseCashGridController<TFilterModel, TLedgerModel, TGridModel> :
        BasePortletFilterController<CashFlow, long, CashGridFilter, TFilterModel, CashGridRights>
        where TFilterModel : CashQFModel, new()
        where TLedgerModel : CashLedgerModel, new()
        where TGridModel : CashGridModel, new()
    {
        /// <summary>
        /// Starts from CreateNewFilterModel and initializes it from the saved filter. When a
        /// quick-filter model was posted, it then extends the result with it; a null qf leaves only
        /// the saved filter's values.
        /// </summary>
        protected TFilterModel GetQFModel(CashGridFilter filter, TFilterModel qf, CashGridStructure structure, bool isNew = true)
        {
            var model = CreateNewFilterModel();
            model.Init(filter, isNew);

            if (qf != null)
                model.Extend(qf);

            return model;
        }

        /// <summary>
        /// Falls back in two steps. For example, viewId "42" gives the user's structure with Id 42
        /// if one exists. A viewId of "0", null, non-numeric text or an unknown id takes the
        /// structure flagged IsDefault instead, since descending order puts true first, and
        /// otherwise takes the first one listed. The result is never null.
        /// </summary>
        protected CashGridStructure GetDefaultStructure(string viewId)
        {
            long structId;
            // Only the current user's structures for CashFlow under this controller's
            // SavedConfigSuffix are searched.
            var cashGridStructures = IocContainer.Get<IEntityProjectionSettingsRepository<CashGridStructure>>().GetSettingsForCurrentUser(typeof(CashFlow), SavedConfigSuffix);
            CashGridStructure gridStructure = null;

            // Id 0 counts as no choice, so it goes straight to the default lookup.
            if (long.TryParse(viewId, out structId) && (structId != 0))
                gridStructure = cashGridStructures.FirstOrDefault(s => s.Id == structId);
            if (gridStructure == null)
                gridStructure = cashGridStructures.OrderByDescending(x => x.IsDefault).FirstOrDefault();

            // None saved (a new database): the built-in layout the structures' list offers as DEFVIEW (id 0),
            // a structure with its defaults.
            return gridStructure ?? new CashGridStructure();
        }

        /// <summary>
        /// AllowGet is needed because MVC refuses to return JSON to a GET request without it.
        /// </summary>
        public override JsonResult LayoutConfigurationList(long viewId)
        {
            return Json(FilterHelper.GetSavedConfigurations<CashGridStructure>(ControllerContext, viewId, "DEFVIEW"), JsonRequestBehavior.AllowGet);
        }

        public BaseCashGridController(Lazy<IBaseFilterControllerHelper<CashFlow, long, CashGridFilter, TFilterModel>> filterConfiguration,
            Lazy<IEntityProjectionSettingsRepository<CashGridFilter>> filterRepo) : base(filterConfiguration, filterRepo)
        {
        }

        /// <summary>
        /// A filter whose DefaultView is Specified and whose LayoutId is non-zero forces that
        /// layout over a numeric viewId. For example, LayoutId 7 with viewId "5" loads structure 7.
        /// A non-empty Guid viewId bypasses that rule, but since structure ids are longs,
        /// GetDefaultStructure then falls back to the user's default structure.
        /// </summary>
        [MenuEntry]
        public override ActionResult Index(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10)
        {
            var filter = GetDefaultFilter(filterId);
            Guid viewIdGuid;
            var isViewIdLayoutId = Guid.TryParse(viewId, out viewIdGuid) && viewIdGuid != default(Guid);
            var structure = filter != null && filter.LayoutId != 0 && filter.DefaultView == DefaultViewType.Specified && !isViewIdLayoutId
                ? GetDefaultStructure(filter.LayoutId.ToStringInvariant())
                : GetDefaultStructure(viewId);

            var model = GetQFModel(filter, qf, structure);
            var modelGrid = new TGridModel();
            // Editability comes from the virtual hook, so derived controllers decide it without
            // overriding Index.
            modelGrid.Init(structure, model, IsGridDataEditable());

            // IsHidden is set when the quick-filter model yields no accounts.
            var modelMain = new TLedgerModel
            {
                EntityPathSuffix = SavedConfigSuffix,
                QFModel = model,
                UserActionsModel = GetUserActionsModel(),
                GridModel = modelGrid,
                StructuresList = FilterHelper.GetSavedConfigurations<CashGridStructure>(
                    ControllerContext, structure?.Id ?? 0, "DEFVIEW"),
                FiltersList = FilterHelper.GetFiltersForList(ControllerContext, filter?.Id ?? 0, GetRequiredFilters()),
                RelatedLinks = GetRelatedLinks(),
                IsHidden = model.GetAccounts().Count == 0,
                TransfersGridModel = new BalancingTransferGridModel()
            };

            InitializeScriptsForIndex();
            ViewData["LayoutButtonDisabled"] = true;
            return View("CashLedger", modelMain);
        }

        /// <summary>
        /// Index and _Reload use this hook; _Items always builds a read-only grid regardless.
        /// </summary>
        protected virtual bool IsGridDataEditable()
        {
            return false;
        }


        /// <summary>
        /// Unlike Index, the layout comes straight from viewId here, so a filter's specified layout
        /// is not applied on reload.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Post)]
        public override ActionResult _Reload(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10)
        {
            var modelGrid = new TGridModel();

            var structure = GetDefaultStructure(viewId);
            modelGrid.Init(structure, GetQFModel(GetDefaultFilter(filterId), qf, structure), IsGridDataEditable());

            return PartialView("_CashGrid", modelGrid);
        }

        /// <summary>
        /// Returns the JSON for one cell, identified by key and column, with enums written as names
        /// by StringEnumConverter. An empty key returns null, which MVC turns into an empty
        /// response.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public virtual ContentResult _Items(string filterId, string viewId, TFilterModel qf, string key, int col)
        {
            // Setting the type on Response is what marks the reply as JSON, because Content(text)
            // is called without a content type.
            Response.ContentType = "application/json";
            if (String.IsNullOrEmpty(key))
                return null;

            var modelGrid = new TGridModel();
            var structure = GetDefaultStructure(viewId);
            modelGrid.Init(structure, GetQFModel(GetDefaultFilter(filterId), qf, structure), false);

            var text = JSON.SerializeObject(modelGrid.GetData(key, col), new StringEnumConverter());
            return Content(text);
        }

        /// <summary>
        /// Accepts both GET and POST; ConfigSecurityRepo gives it read rights.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [DisplayEntityName("LoadFlowsGrid", typeof(SR))]
        public virtual ActionResult LoadFlowsGrid(string filterId, string viewId, TFilterModel qf, string key, int col, int dateCol, CashFlowModel[] flows)
        {
            ActionResult result = null;

            if (!String.IsNullOrEmpty(key))
            {
                var modelGrid = new TGridModel();
                modelGrid.Init(GetDefaultStructure(viewId), GetQFModel(GetDefaultFilter(filterId), qf), false);
                var list = modelGrid.GetIds(key, col, dateCol);

                // The flow list was rendered by CashFlowController.LoadCardPropertyGrid(null, null, null, ids),
                // which this version's CashFlowController does not have (under any name): no list is rendered.
            }

            return result;
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public virtual ActionResult UpdateGridNewFlow()
        {
            return new EmptyResult();
        }

        /// <summary>
        /// A null pageSettings returns nothing. Otherwise the settings are normalized before any
        /// margin or orientation is read, so the page setup only receives normalized values.
        /// </summary>
        [HttpPost]
        [DisplayEntityName("GetGridPdf", typeof(ALRIMEX.Web.Main.SR))]
        public ActionResult GetGridPdf(string data, MiroLin.Tech.BL.ExportImport.PDF.PdfPageSettings pageSettings)
        {
            if (pageSettings == null)
                return null;

            pageSettings.NormalizeSettings();

            var caption = WebLocalizationHelper.GetControllerCaption(GetType());
            // The client sends the grid as Telerik spreadsheet JSON, which is converted to a
            // document model before page setup can be applied.
            var workbook = Telerik.Web.Spreadsheet.Workbook.FromJson(data);
            PrepareWorkbookToExport(workbook, caption);
            var document = workbook.ToDocument();

            // Every worksheet gets the same orientation, margins, A4 paper and fit-to-page
            // scaling, although the export settings below write only the active sheet.
            foreach (var sheet in document.Worksheets)
            {
                var sheetPageSetup = sheet.WorksheetPageSetup;
                sheetPageSetup.PageOrientation = FilterHelper.GetTelerikPageOrientationFromCustom(pageSettings.PageOrientation);
                sheetPageSetup.Margins = new Telerik.Windows.Documents.Spreadsheet.Model.Printing.PageMargins(pageSettings.LeftMargin,
                    pageSettings.TopMargin, pageSettings.RightMargin, pageSettings.BottomMargin);
                sheetPageSetup.PaperType = Telerik.Windows.Documents.Model.PaperTypes.A4;
                sheetPageSetup.FitToPages = true;
            }

            // ToArray copies the bytes before the stream is disposed; the download is named after
            // the localized controller caption.
            using (var stream = new MemoryStream())
            {
                new Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.PdfFormatProvider
                {
                    ExportSettings = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.Export.PdfExportSettings(Telerik.Windows.Documents.Spreadsheet.FormatProviders.ExportWhat.ActiveSheet, false)
                }.Export(document, stream);

                var contentType = MimeMapping.GetMimeMapping(".pdf");
                return File(stream.ToArray(), contentType, WebLocalizationHelper.GetControllerCaption(GetType()) + ".pdf");
            }
        }

        /// <summary>
        /// Shares the caption preparation with the PDF export; Workbook.Save chooses the XLSX
        /// format from the extension passed on.
        /// </summary>
        [HttpPost]
        [DisplayEntityName("GetGridExcel", typeof(ALRIMEX.Web.Main.SR))]
        public ActionResult GetGridExcel(string data)
        {
            var caption = WebLocalizationHelper.GetControllerCaption(GetType());
            var workbook = Telerik.Web.Spreadsheet.Workbook.FromJson(data);
            PrepareWorkbookToExport(workbook, caption);
            string contentType = MimeMapping.GetMimeMapping(".xlsx");

            return File(ExportWorkbook(workbook, ".xlsx"),
                contentType, caption + ".xlsx");
        }

        /// <summary>
        /// Indexes Rows[0], Rows[1] and Rows[0].Cells[0] directly, so every sheet in the posted
        /// JSON needs them or the indexing throws. Hidden is set to null to clear any hidden flag
        /// on the two header rows, which get heights of 30 and 20. The caption overwrites the first
        /// cell.
        /// </summary>
        protected virtual void PrepareWorkbookToExport(Workbook workbook, string caption)
        {
            if (workbook == null)
                throw new ArgumentNullException("workbook");

            foreach (var sheet in workbook.Sheets)
            {
                sheet.Rows[0].Hidden = null;
                sheet.Rows[0].Height = 30;
                sheet.Rows[0].Cells[0].Value = caption;

                sheet.Rows[1].Hidden = null;
                sheet.Rows[1].Height = 20;
            }
        }

        /// <summary>
        /// Virtual so derived controllers can change serialization; the extension passed in decides
        /// the file format.
        /// </summary>
        protected virtual byte[] ExportWorkbook(Workbook workbook, string extension)
        {
            if (workbook == null)
                throw new ArgumentNullException("workbook");
            using (MemoryStream stream = new MemoryStream())
            {
                workbook.Save(stream, extension);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Parses transactionDate strictly with the user's short date pattern, so any other shape
        /// throws a FormatException. A flow code or account code with no match passes a null id to
        /// GetValueDate. The result is returned in the same pattern, formatted with the invariant
        /// culture.
        /// </summary>
        [HttpPost]
        public JsonResult GetValueDate(string transactionDate, string flowCode, string account)
        {
            var account2CashRep = IocContainer.Get<IRepository<Account2Cash, long>>();
            var flowCodeRep = IocContainer.Get<IRepository<FlowCode, int>>();
            var acvl = IocContainer.Get<IAvailabilityConditionRepository>();
            var iDate = DateTime.ParseExact(transactionDate, UserCultureLocalizationHelper.ShortDateFormat, null);
            var valueDate = acvl.GetValueDate(iDate, flowCodeRep.Queryable.FirstOrDefault(x => x.Code == flowCode)?.Id,
                account2CashRep.Queryable.FirstOrDefault(x => x.Master.Code == account)?.Id).ToString(UserCultureLocalizationHelper.ShortDateFormat, CultureInfo.InvariantCulture);

            return Json(new { Date = valueDate }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds six Filter toolbar buttons and two submenu entries, each bound to a client-side
        /// function under braderex.moduleData. The lambda given to each builder names a controller
        /// action: NoAction for buttons that only run script, or SaveFilterConfiguration,
        /// GetGridPdf and GetGridExcel where a server action is named.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            base.FillActions(model);
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // The display text is raw HTML, an icon span, rather than a localized string.
            model.AddToolBarAction(() => NoAction(), toolbarButtonType: ButtonType.Primary)
                .SetSubGroupName(() => MiroLin.Web.SR.Filter)
                .SetActionHtmlId("action-auto-apply-configuration")
                .SetDisplayText(() => "<span class=\"glyphicon glyphicon-transfer filterAutoSyncDisplay\" />")
                .SetClientFunction("braderex.moduleData[\"braderex.configuration\"].instance.onAutoApplyButtonClick")
                .SetTitleText(() => MiroLin.Web.SR.AutoApplyHelp)
                .SetActionHtmlAttributes(new Dictionary<string, string> { { "data-button-class", "grid-auto-refresh-button" } });

            model.AddToolBarAction(() => NoAction(), toolbarButtonType: ButtonType.Primary)
                .SetSubGroupName(() => MiroLin.Web.SR.Filter)
                .SetActionHtmlId("action-apply-configuration")
                .SetDisplayText(() => MiroLin.Web.SR.Apply)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.onApplyClicked");

            // Starts with the hidden class, so it stays out of view until client script changes
            // its classes.
            model.AddToolBarAction(() => SaveFilterConfiguration(null), toolbarButtonType: ButtonType.Primary)
                .SetSubGroupName(() => SR.Filter)
                .SetActionHtmlClasses("hidden save-portlet-filter")
                .SetDisplayText(() => ALRIMEX.Web.Main.SR.Save)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.saveFilter");

            // The last argument names SaveFilterConfiguration for the Save As entry, while the
            // button itself runs saveAsFilterAction on the client.
            model.AddToolBarAction(() => NoAction(), ActionSelectionType.None, false, null, null, ButtonType.Primary, null, false, true,
                    int.MinValue + 1, int.MinValue + 4, null, () => SaveFilterConfiguration(null))
                .SetSubGroupName(() => ALRIMEX.Web.Main.SR.Filter)
                .SetActionHtmlClasses("btn-save-as")
                .SetDisplayText(() => ALRIMEX.Web.Main.SR.SaveAs)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].saveAsFilterAction");

            model.AddToolBarAction(() => NoAction())
                .SetSubGroupName(() => SR.Filter)
                .SetActionHtmlClasses("hidden cancel-portlet-save-as")
                .SetDisplayText(() => ALRIMEX.Web.Main.SR.Cancel)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.cancelSaveAs");

            model.AddToolBarAction(() => NoAction())
                .SetSubGroupName(() => SR.Filter)
                .SetActionHtmlClasses("close-portlet-filter")
                .SetDisplayText(() => ALRIMEX.Web.Main.SR.Close)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.toggleFilterConfig");

            // Both submenu entries use the Print caption; only their client functions, saveAsPDF
            // and saveAsExcel, tell them apart.
            model.AddSubmenuAction(() => GetGridPdf(null, null), ActionSelectionType.None, null,
                    actionZIndex: 2147482637, actionCaption: ALRIMEX.Web.Main.SR.Print)
                .SetClientFunction("braderex.moduleData[\"braderex.cashGrid\"].saveAsPDF")
                .SetPlacement(ActionPlacement.InSubMenu)
                .SetSubGroupName(() => SR.ContentManagement);

            model.AddSubmenuAction(() => GetGridExcel(null), ActionSelectionType.None, null,
                    actionZIndex: 2147482638, actionCaption: ALRIMEX.Web.Main.SR.Print)
                .SetClientFunction("braderex.moduleData[\"braderex.cashGrid\"].saveAsExcel")
                .SetPlacement(ActionPlacement.InSubMenu)
                .SetSubGroupName(() => SR.ContentManagement);
        }

        /// <summary>
        /// The expressions only identify actions and are never invoked, so their null and zero
        /// arguments are placeholders. Rights are registered against GetType(), the concrete
        /// derived controller, so each subclass gets read access to these four actions.
        /// </summary>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            base.ConfigSecurityRepo(configurator);

            if (configurator == null)
                throw new ArgumentNullException("configurator");

            var routes = new Expression<Func<BaseCashGridController<TFilterModel, TLedgerModel, TGridModel>, object>>[]
            {
                x => x._Items(null, null, null, null, 0),
                x => x.LoadFlowsGrid(null, null, null, null, 0, 0, null),
                x => x.GetGridPdf(null, null),
                x => x.GetGridExcel(null)
            };

            foreach (var route in routes)
            {
                ConfigureReadRights(configurator.For(GetType(), route));
            }
        }

        /// <summary>
        /// Builds TaskId-to-name maps of saved structures and filters with no current selection (id
        /// 0). ToDictionary throws if two entries share a TaskId.
        /// </summary>
        public override GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id)
        {
            return new GridPortletConfigModel(EntityType,
                SavedConfigSuffix, id, 
                FilterHelper.GetSavedConfigurations<CashGridStructure>(ControllerContext, 0, "DEFVIEW").ToDictionary(e => e.TaskId, e => e.ConfigurationName),
                FilterHelper.GetFiltersForList(ControllerContext, 0, GetRequiredFilters()).ToDictionary(e => e.TaskId, e => e.ConfigurationName)
                );
        }
    }
}

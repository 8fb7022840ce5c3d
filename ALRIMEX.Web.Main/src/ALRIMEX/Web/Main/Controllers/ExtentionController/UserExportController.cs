/*
 * Serves a grid's records as downloadable files: an Excel workbook of chosen ids or of the current
 * filter and view, a PDF of the grid, and PDF print forms filled from a chosen template. GetExcel
 * and GetGridExcel both go through GetExcelModel and differ only in where the filter comes from.
 * GetGridPdf builds a URL back to the grid page and hands it, with the caller's auth and session
 * cookies, to PdfExporter. FillPrintActions puts these actions into the Print submenu, and
 * ConfigSecurityRepo makes each of them require both the read and the print right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using FluentSecurity;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.PDF;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Request;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using MiroLin.Web.Controllers.BaseController;
using System.IO;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using JetBrains.Annotations;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using static MiroLin.Web.Models.UserActionDescriptorExtender;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    /// <summary>
    /// Экспорт. 
    /// </summary>
    public class UserExportController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, IUserExportController<TId>, IUserExportControllerBase<TId>
        where TEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights, IPrintRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        #region Ctor

        public UserExportController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }

        #endregion

        #region Действия

        /// <summary>
        /// Получить Excel файл со всеми записями.
        /// </summary>
        /// <param name="entitiesIds">Записи, для которых выгружать.</param>
        /// <param name="excelSettings">Настройки Excel файла.</param>
        [ActionTypeActivityLog(ActionType.Export)]
        [ReadOnlyContext]
        public virtual FileContentResult GetExcel([NotNull] TId[] entitiesIds, [NotNull] ExcelSettings excelSettings)
        {
            // Both guards run before any logging, so a rejected call leaves no export entry in the
            // log.
            if (entitiesIds == null)
                throw new ArgumentNullException(nameof(entitiesIds));
            if (excelSettings == null)
                throw new ArgumentNullException(nameof(excelSettings));

            Logger.LogMessage($"Export to Excel on {GetAHrefForReferer()}");
            // The ids are joined into one "In" filter on Id; for example, ids 5, 7 and 9 become
            // the value "5,7,9". No grid request is passed, and filter and view codes "0" are
            // used, so the selection comes only from this filter. The resolved view and filter
            // come back through the out parameters.
            GridExcelModel<TId> excelModel = GetExcelModel(null,
                new GridFilterModel
                {
                    Filters = new List<ConfigurationFilterItem>
                    {
                        GridControllerHelper.GetIndexFilterParameter(string.Join(",", entitiesIds),
                            (string)PropertyPathInfo.New<TEntity>(e => e.Id), FilterOperator.In.ToStringEnum())
                    }
                },
                "0", "0",
                out EntityViewParameters entityView, out EntityFilterParameters entityFilter,
                excelSettings);
            // The codes logged here are those resolved by GetExcelModel, not the "0" codes passed
            // in.
            Logger.LogFilter(entityFilter.Code);
            Logger.LogView(entityView.Code);
            // With no ExcelName the file is named from the entity caption in the user's culture
            // plus the view and filter codes, such as "Orders_Main_All.xlsx"; otherwise ".xlsx" is
            // appended to the given name.
            string excelFileName = string.IsNullOrEmpty(excelSettings.ExcelName)
                ? $"{LocalizationHelper.GetEntityCaptionForCult(EntityType, LocalizationHelper.CurrentUserCultureInfo)}_{entityView.Code}_{entityFilter.Code}.xlsx"
                : $"{excelSettings.ExcelName}.xlsx";

            // A pivot grid is exported through its own pivot-table path; every other grid type
            // uses the plain GetFile output.
            return File(entityView.GridType == GridControlType.PivotGrid ? excelModel.GetExportedFileForPivotTable() : excelModel.GetFile(),
                       "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", excelFileName);
        }

        /// <summary>
        /// Вывод всех записей в Excel.
        /// </summary>
        /// <param name="request">Request DataSource.</param>
        /// <param name="filterModel">Модель фильтра.</param>
        /// <param name="filterId">Код фильтра.</param>
        /// <param name="viewId">Код представления.</param>
        /// <param name="excelSettings">Настройки Excel файла.</param>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [DisplayEntityName(nameof(SR.GetGridExcel), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Export)]
        [ReadOnlyContext]
        public virtual ActionResult GetGridExcel([DataSourceRequest] DataSourceRequest request, [NotNull] GridFilterModel filterModel, string filterId, string viewId, [NotNull] ExcelSettings excelSettings)
        {
            // All three arguments must be present, and these checks run before any logging or
            // export work starts.
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            if (filterModel == null)
                throw new ArgumentNullException(nameof(filterModel));
            if (excelSettings == null)
                throw new ArgumentNullException(nameof(excelSettings));

            Logger.LogMessage("Export to Excel on " + GetAHrefForReferer());
            // Unlike GetExcel, the caller's data source request, filter model and filter and view
            // ids shape the rows that are exported.
            GridExcelModel<TId> excelModel = GetExcelModel(request, filterModel, filterId, viewId, out EntityViewParameters entityView, out EntityFilterParameters entityFilter, excelSettings);
            Logger.LogFilter(entityFilter.Code);
            Logger.LogView(entityView.Code);
            // The naming rule matches GetExcel, and so does the pivot-grid choice below.
            string excelFileName = string.IsNullOrEmpty(excelSettings.ExcelName)
                ? LocalizationHelper.GetEntityCaptionForCult(EntityType, LocalizationHelper.CurrentUserCultureInfo) + "_" + entityView.Code + "_" + entityFilter.Code + ".xlsx"
                : excelSettings.ExcelName + ".xlsx";
            return File(entityView.GridType == GridControlType.PivotGrid ? excelModel.GetExportedFileForPivotTable() : excelModel.GetFile(),
                       "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", excelFileName);
        }

        /// <summary>
        /// Экспорт в PDF.
        /// </summary>
        /// <param name="pageSettings">Настройки страницы.</param>
        [HttpGet]
        [DisplayEntityName(nameof(SR.GetGridPdf), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Export)]
        [ReadOnlyContext]
        public virtual ActionResult GetGridPdf(PdfPageSettings pageSettings = null)
        {
            Logger.LogMessage($"Export to PDF on {GetAHrefForReferer()}");
            // Gives "True", the flag value used by both query parameters added below.
            string value = true.ToString();
            // The internal site URL joined to this request's path and query is the base from which
            // the grid page URL is rebuilt.
            string referer = RequestHelper.GetSXAInternalUrl() + Request.Url.PathAndQuery;
            // Removes the "/getgridpdf" segment so the URL points back at the grid page, then
            // appends "&renderPdf=True". For example, "…/orders/getgridpdf?f=1" becomes
            // "…/orders?f=1&renderPdf=True".
            string url = PooledStringBuilder.GetStringAndRelease(PooledStringBuilder.Get(512)
                .Append(referer.Replace("/" + nameof(GetGridPdf).ToLowerInvariant(), ""))
                .Append('&').Append("renderPdf").Append('=').Append(value));
            // The exporter gets two URLs, the second being the first plus "&allData=True",
            // together with the entity's class id and the optional page settings.
            PdfExporter exporter = new PdfExporter(
                PooledStringBuilder.GetStringAndRelease(
                    PooledStringBuilder.Get(512).Append(url).Append('&').Append("allData").Append('=').Append(value)),
                url, ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(EntityType), pageSettings);
            // Each cookie is copied into the exporter's request cookies only when the incoming
            // request carries it; otherwise it is left out.
            if (Request.Cookies[FormsAuthentication.FormsCookieName] != null)
            {
                exporter.HttpRequestCookies.Add(FormsAuthentication.FormsCookieName, Request.Cookies[FormsAuthentication.FormsCookieName].Value);
            }
            //internal session id
            if (Request.Cookies["ASP.NET_SessionId"] != null)
            {
                exporter.HttpRequestCookies.Add("ASP.NET_SessionId", Request.Cookies["ASP.NET_SessionId"].Value);
            }

            // The PDF name uses the entity caption from GetEntityCaption, not the culture-specific
            // caption used for Excel names.
            string pdfFileName = LocalizationHelper.GetEntityCaption(typeof(TEntity)) + "_Filtered_Export.pdf";
            return File(exporter.GenerateGridPdf(), "application/pdf", pdfFileName);
        }

        /// <summary>
        /// Действие генерации печатной формы по выбранным элементам почтовым/внешним шаблоном Word.
        /// </summary>
        /// <param name="ids">Идентификаторы выбранных элементов.</param>
        /// <param name="filterId">Id фильтра.</param>
        /// <param name="viewId">Id представления.</param>
        /// <param name="templateId">Id шаблона.</param>
        /// <param name="pageSettings">Настройки страницы.</param>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.Export)]
        [ReadOnlyContext]
        public virtual FileContentResult GenerateTicketForGroups(IEnumerable<TId> ids, string filterId, string viewId, long? templateId = null, PdfPageSettings pageSettings = null)
            => GenerateTicketImpl(ids, filterId, viewId, templateId, pageSettings);

        /// <summary>
        /// Действие генерации печатной формы по выбранным элементам почтовым/внешним шаблоном Word.
        /// </summary>
        /// <param name="ids">Идентификаторы выбранных элементов.</param>
        /// <param name="filterId">Id фильтра.</param>
        /// <param name="viewId">Id представления.</param>
        /// <param name="templateId">Id шаблона.</param>
        /// <param name="pageSettings">Настройки страницы.</param>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.Export)]
        [ReadOnlyContext]
        public virtual FileContentResult GenerateTicket(IEnumerable<TId> ids, string filterId, string viewId, long? templateId = null, PdfPageSettings pageSettings = null)
            => GenerateTicketImpl(ids, filterId, viewId, templateId, pageSettings);

        /// <summary>
        /// Shared by both ticket actions, so GenerateTicket and GenerateTicketForGroups behave the
        /// same here. A null ids sequence makes the Select below throw ArgumentNullException.
        /// </summary>
        private FileContentResult GenerateTicketImpl(IEnumerable<TId> ids, string filterId, string viewId, long? templateId = null, PdfPageSettings pageSettings = null)
        {
            // A null templateId makes this cast throw InvalidOperationException. Both actions
            // declare it optional, but a template is required here. The screen's entity type (its business entity on a
            // screen built on a view model) is handed on, as a template for any type names none.
            TicketGenerator generator = new TicketGenerator(EntityType, TicketMode.Empty, (long)templateId);
            // The filter description for this filter and view is stored for the current request
            // before generation, so the generator can use it while building the form.
            TicketGenerator.SaveFilterDescriptionPerRequest(MasterController.FilterExpressionString(filterId, viewId));
            string name = LocalizationHelper.GetEntityCaption(typeof(TEntity));
            // Ids are converted to strings with ToString. The entity caption goes in as the name,
            // and the second output of the generator is discarded.
            byte[] bResult = generator.GeneratePdfForEntities(ids.Select(x => x.ToString()), name, pageSettings, out _);

            // No download file name is given, unlike the Excel and grid PDF actions.
            return File(bResult, "application/pdf");
        }

        /// <summary>
        /// Заполнить выпадающие списком кнопки действия с печатью.
        /// </summary>
        /// <param name="model">Модель для позиционирования кнопок.</param>
        /// <param name="btnType">Тип кнопки.</param>
        protected void FillPrintActions(UserActionsModel model, ButtonType btnType)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // The lambda's default arguments are never used as inputs; the call only names the
            // action that the menu item targets. The Excel and grid PDF items use single
            // selection, while both ticket items use multiple selection.
            model
            .AddSubmenuAction(() => GetGridExcel(default(DataSourceRequest), default(GridFilterModel), default(string), default(string), default(ExcelSettings)), ActionSelectionType.Single, SR.Print, false, false, dialogTitleFunc: null, true, 2147482637, -2147483647, -2147483648, null, ControllerNamespace, ControllerName, btnType, null, null, false)
            .SetClientFunction("braderex.moduleData[\"braderex.actions\"].onExportToExcel")
            .SetSubGroupName(() => SR.CurrentFilterView)
            .SetDisplayText(() => SR.PrintAllExcel)
            .SetUsePostMethod(true, false);
            // Unlike the Excel and ticket items, this item does not call SetUsePostMethod.
            model
            .AddSubmenuAction(() => GetGridPdf(default(PdfPageSettings)), ActionSelectionType.Single, SR.Print, false, false, dialogTitleFunc: null, true, 2147482638, -2147483647, -2147483648, null, ControllerNamespace, ControllerName, btnType, null, null, false)
            .SetClientFunction("braderex.moduleData[\"braderex.actions\"].generatePDFWithTemplateForType")
            .SetSubGroupName(() => SR.CurrentFilterView)
            .SetDisplayText(() => SR.PrintAllPdf);
            // The two ticket items differ only in target action, client function and display text,
            // and these two are the only items shown in the action bar.
            model
            .AddSubmenuAction(() => GenerateTicket(default(IEnumerable<TId>), default(string), default(string), default(long?), default(PdfPageSettings)), ActionSelectionType.Multiple, SR.Print, false, false, dialogTitleFunc: null, true, 2147482639, -2147483647, -2147483648, null, ControllerNamespace, ControllerName, btnType, null, null, false)
            .SetClientFunction("braderex.moduleData[\"braderex.actions\"].generatePDFWithTemplateForSelected")
            .SetSubGroupName(() => SR.CurrentFilterView)
            .SetDisplayText(() => MiroLin.Tech.BL.SR.GenerateTemplate)
            .SetShowInActionBar(true)
            .SetUsePostMethod(true, true);
            model
            .AddSubmenuAction(() => GenerateTicketForGroups(default(IEnumerable<TId>), default(string), default(string), default(long?), default(PdfPageSettings)), ActionSelectionType.Multiple, SR.Print, false, false, dialogTitleFunc: null, true, 2147482639, -2147483647, -2147483648, null, ControllerNamespace, ControllerName, btnType, null, null, false)
            .SetClientFunction("braderex.moduleData[\"braderex.actions\"].generatePDFWithTemplateForGroupSelected")
            .SetSubGroupName(() => SR.CurrentFilterView)
            .SetDisplayText(() => MiroLin.Tech.BL.SR.GenerateTemplate + " (" + MiroLin.Tech.BL.SR.Grouping + ")")
            .SetShowInActionBar(true)
            .SetUsePostMethod(true, true);
        }

        /// <summary>
        /// The base actions are added first, and the print submenu is appended after them with the
        /// tertiary button type.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            base.FillActions(model);

            FillPrintActions(model, ButtonType.Tetriary);
        }

        #endregion //Действия

        /// <summary>
        /// Gives every export action the same requirement: both ReadRight and PrintRight from
        /// TFRContainer.
        /// </summary>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new ArgumentNullException(nameof(configurator));

            // The expressions are only inspected to pick out each action method, so the null
            // arguments are never passed to a call.
            IEnumerable<Expression<Func<UserExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, object>>> exportControllers =
                new Expression<Func<UserExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, object>>[]
                {
                    x => x.GetExcel(null, null),
                    x => x.GetGridExcel(null, null, null, null, null),
                    x => x.GetGridPdf(null),
                    x => x.GenerateTicket(null, null, null, null, null),
                    x => x.GenerateTicketForGroups(null, null, null, null, null)
                };

            foreach (var exportCtl in exportControllers)
            {
                // GetType() registers the policy on the runtime controller type, so concrete
                // subclasses get it rather than this generic base.
                configurator.For(GetType(), exportCtl)
                    .RequireFunctionalRight<TFRContainer>(new[] { typeof(ReadRight), typeof(PrintRight) });
            }

            // The base configuration is applied after these export rules are added.
            base.ConfigSecurityRepo(configurator);
        }
    }
}

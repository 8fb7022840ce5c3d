/*
 * Serves read-only entity pages: it opens entity cards, adds grid toolbar and submenu actions, and
 * saves the current grid, chart, report or card to a user's dashboard or favorites. FillActions
 * builds the index page's actions by chaining the base actions, the configuration and batch-task
 * entries, and the dashboard dialogs whose Save buttons lead to the Save* actions. Card actions
 * such as Details go through the CardActionBuilder family, often wrapped in
 * DoActionWithExceptionsHandling, which turns validation, concurrency, not-found and other
 * failures into a re-rendered card through ProcessCardError and GetValidatedView. Per-entity
 * action checks read an availability value with GetActionsAvailability and filter it through
 * IsCardActionAvaible before running the supplied delegate. ConfigSecurityRepo binds the portlet
 * configuration, Details and the five dashboard and favorites actions to TFRContainer read rights,
 * and the last five also to dashboard-management rights.
 */
using FluentSecurity;
using FluentSecurity.Configuration;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Extensions;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.Security;
using MiroLin.BL.ShadowCopy;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportExport;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Licenses;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.SignalR;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using ALRIMEX.Web.Main.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{    
    /// <summary>
    /// Базовый класс для контроллеров, отвечающих за доступ к данным только для чтения.
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности базы данных, к данным которой предоставляет доступ контроллер.</typeparam>
    /// <typeparam name="TId">Тип ключа сущности.</typeparam>
    /// <typeparam name="TModel">Тип модели, содержащей данные, поступающие с представления.</typeparam>
    /// <typeparam name="TRepo">Тип апи по работе с хранилищем данных.</typeparam>
    [Authorize]
    public partial class BaseReadOnlyController<TEntity, TId, TModel, TCardModel, TFRContainer>
        : BaseGridController<TEntity, TId, TModel, TFRContainer>, IBaseReadOnlyController<TId>, IDashboardModelController, IControllerWithAdditionalEntityCode
        where TEntity : class, IEntity<TId>, new()
        where TId : IEquatable<TId>
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
        where TFRContainer : FunctionalRightsContainer, IReadRights
    {
        /// <summary>
        /// Request parameter name that IsAction reads. When its value parses as true, AJAX card
        /// requests get the full card view instead of the partial task-item view.
        /// </summary>
        protected const string isCardAction = "isAction";

        /// <summary>
        /// Single-element argument array holding default(TId). The create builders pass it as the
        /// action's id parameters, so a create card is built with the default id.
        /// </summary>
        protected static readonly object[] _defIdArray = { default(TId) };

        /// <summary>
        /// Filled lazily by CardActionModel on first use and then reused for the rest of this
        /// controller instance.
        /// </summary>
        private UserCardActionsModel _cardActionModel;

        /// <summary>
        /// Only forwards the lazily resolved grid helper to BaseGridController. This class adds no
        /// constructor state of its own.
        /// </summary>
        public BaseReadOnlyController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
            : base(gridControllerHelper)
        {
        }


        public EntityWithExtenders<TEntity, TId> CreateNewTemplateWithExtenders(bool isWoExtendersInitialization = false)
        {
            // Closes the base generic method over this controller's TEntity and TId. The
            // isWoExtendersInitialization flag is passed through unchanged.
            return base.CreateNewTemplateWithExtenders<TEntity, TId>(isWoExtendersInitialization);
        }

        public EntityWithExtenders<TViewModel, TId> CreateNewTemplateWithExtenders<TViewModel>(EntityWithExtenders<TEntity, TId> entity) where TViewModel : class, IViewModel<TEntity>, IEntity<TId>
        {
            // Re-wraps an existing entity-with-extenders as TViewModel by delegating to the base
            // generic overload, with TEntity and TId fixed to this controller's types.
            return base.CreateNewTemplateWithExtenders<TEntity, TId, TViewModel>(entity);
        }

        /// <summary>
        /// Сохранение текущей страницы с таблицей как портлет на дашборде.
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="dashboardId">Id Дашборда</param>
        /// <param name="filterId">Id Фильтра</param>
        /// <param name="viewId">Id Вида</param>
        /// <param name="filterName">Название фильтра</param>
        /// <param name="viewName">Название вида</param>
        /// <param name="columnNum">номер колонки</param>
        /// <returns>Результат сохранения</returns>
        [ActionTypeActivityLog(ActionType.Modify)]
        [AcceptVerbs(HttpVerbs.Post)]
        public virtual ActionResult SaveGridAsPortlet(long dashboardId = 0, long filterId = 0, long viewId = 0, string filterName = "DEFFLTR", string viewName = "DEFVIEW", int columnNum = 1)
        {
            // The referring page link, the filter name and the view name are logged before any
            // work starts, so they are recorded even when the save later fails.
            Logger.LogMessage("Save " + GetAHrefForReferer() + " as portlet");
            Logger.LogFilter(filterName);
            Logger.LogView(viewName);

            // The string the lambda returns is handed back by DoActionWithJsonStatus and sent as
            // the JSON body, so each exit of the lambda decides what the client receives.
            string answer = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                // Task metadata of this controller's index action supplies the area, controller
                // and entity type names. They set the new dashboard's module and the portlet's
                // reference id.
                EntityControllerActionMd model = CacheOfTaskItems.GetNotSecureTask<EntityControllerActionMd>(GetType(), "index");
                Dashboard dashboard;
                // A dashboardId of zero means no dashboard was chosen. A new default dashboard is
                // then built on the current user's private profile, with columnNum columns, no
                // widget bar and the index task's area as its module.
                if (dashboardId == 0)
                {
                    dashboard = new Dashboard
                    {
                        Columns = columnNum,
                        Name = SR.NewDashboard,
                        Portlets = new HashSet<Portlet>(),
                        IsDefault = true,
                        HasWidgetsBar = false,
                        ModuleName = model.AreaName,
                        Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile
                    };

                    // The user's cached task items are cleared after a new dashboard is built
                    // here. The widget path in SaveChartAsWidget builds a dashboard without
                    // clearing them.
                    CacheOfTaskItems.ClearUserTasks();
                }
                else
                {
                    // An existing dashboard is loaded by id from the dashboard repository. The new
                    // portlet is then added to that dashboard's own set.
                    dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Get(dashboardId);
                    if (dashboard == null)
                    {
                        // For an unknown dashboard id the lambda returns an empty string. Nothing
                        // is saved, and the response body is empty instead of a succeed status.
                        return string.Empty;
                    }
                }

                // The modification-rights check runs on new and loaded dashboards alike, and it
                // runs before the portlet is built or added, so nothing is changed unless the
                // check passes.
                IocContainer.Get<IDashboardHelper>().CheckDashboardModificationRights(dashboard);

                // The grid portlet refers to the index task as area/controller#entityType. It
                // stores filterId and viewId as Base64 of their invariant text. For example,
                // filterId 42 becomes the text "42", which is stored as "NDI=".
                Portlet portlet = new Portlet
                {
                    Column = columnNum,
                    Name = model.Localization.GetLocalizedName("lk:Portlet"),
                    Position = GetPosition(dashboard, columnNum),
                    IsMimimised = false,
                    ReferenceTaskId = model.AreaName + "/" + model.ControllerName + "#" + model.EntityTypeName,
                    Owner = dashboard,
                    Type = PortletType.Grid,
                    Params =
                    {
                        new ParameterP
                        {
                            Name = "filterId",
                            Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(filterId.ToStringInvariant()))
                        },
                        new ParameterP
                        {
                            Name = "viewId",
                            Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(viewId.ToStringInvariant()))
                        }
                    }
                }.With(p =>
                {
                    // Each parameter's Owner is set after construction, because the object
                    // initializer cannot refer to the portlet it is still building.
                    foreach (ParameterP itm in p.Params)
                    {
                        itm.Owner = p;
                    }
                });

                // The portlet joins the dashboard's set, and the whole dashboard is then passed to
                // the repository's Update. This holds whether the dashboard was just built or
                // loaded.
                dashboard.Portlets.Add(portlet);

                IocContainer.Get<IRepository<Dashboard, long>>().Update(dashboard);
                DashboardModel.ClearDashboardHelper();

                // The succeed message fills the shared job-done template with the grid-to-portlet
                // text. StringEnumConverter writes any enum values as their names.
                return MiroLin.BL.Serialization.JSON.SerializeObject(
                    new { status = "succeed", message = string.Format(Cult.Inv(), MiroLin.Web.SR.NotifJobDoneMsgTemplate, SR.SaveGridToPortlet) },
                    new StringEnumConverter());
            });

            return Content(answer, "application/json");
        }

        [ActionTypeActivityLog(ActionType.Modify)]
        [AcceptVerbs(HttpVerbs.Post)]
        public virtual ActionResult SaveChartAsWidget(long dashboardId = 0, long filterId = 0, long viewId = 0)
        {
            // Logs the referring page before the save. Unlike the grid variant, this method logs
            // no filter or view names.
            Logger.LogMessage("Save " + this.GetAHrefForReferer() + " as widget");

            string answer = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                EntityControllerActionMd model = CacheOfTaskItems.GetNotSecureTask<EntityControllerActionMd>(this.GetType(), "index");
                // Path.GetRandomFileName gives a random 8.3-style name, and dropping the dot
                // leaves an 11-character key. That key names this widget's parameter on the chart
                // portlet, so repeated saves add separate widgets instead of overwriting one.
                string widgetParamId = Path.GetRandomFileName().Replace(".", string.Empty);
                // The widget settings are serialized to JSON. They hold the filter and view ids as
                // invariant text, the ChartWidget grid mode, and a reportUrl of
                // /Area/Controller/LoadChartWidget for this controller.
                string chartWidgetParameters = MiroLin.BL.Serialization.JSON.ToJson(new
                {
                    filterId = filterId.ToStringInvariant(),
                    b = GridShowMode.ChartWidget.ToStringEnum(),
                    viewId = viewId.ToStringInvariant(),
                    reportUrl = "/" + model.AreaName + "/" + model.ControllerName + "/LoadChartWidget"
                });
                Dashboard dashboard;
                // For dashboardId zero a new one-column dashboard is built. Unlike
                // SaveGridAsPortlet, it is not marked default and ignores any column number.
                if (dashboardId == 0)
                {
                    dashboard = new Dashboard
                    {
                        Columns = 1,
                        Name = SR.NewDashboard,
                        Portlets = new HashSet<Portlet>(),
                        IsDefault = false,
                        ModuleName = model.AreaName,
                        Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile
                    };
                }
                else
                {
                    // An existing dashboard is loaded by id. An unknown id ends the lambda with an
                    // empty string, the same as in SaveGridAsPortlet.
                    dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Get(dashboardId);
                    if (dashboard == null)
                    {
                        return string.Empty;
                    }
                }

                IocContainer.Get<IDashboardHelper>().CheckDashboardModificationRights(dashboard);

                // Every saved widget switches the dashboard's widget bar on, whether the dashboard
                // was new or loaded.
                dashboard.HasWidgetsBar = true;

                // Widgets share one chart portlet per dashboard. The first portlet of type Chart
                // receives the new parameter, and a new portlet is created only when the dashboard
                // has none.
                Portlet portlet = dashboard.Portlets.FirstOrDefault(x => x.Type == PortletType.Chart);
                if (portlet != null)
                {
                    portlet.Params.Add(new ParameterP
                    {
                        Name = widgetParamId,
                        Owner = portlet,
                        Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(chartWidgetParameters))
                    });
                }
                else
                {
                    // A new chart portlet is placed in the column after the dashboard's last
                    // column, at position 1. For example, a three-column dashboard gets its chart
                    // portlet in column 4.
                    portlet = new Portlet
                    {
                        Name = model.Localization.GetLocalizedName("lk:Chart"),
                        Column = dashboard.Columns + 1,
                        Position = 1,
                        IsMimimised = false,
                        Owner = dashboard,
                        Type = PortletType.Chart,
                        Params =
                        {
                            new ParameterP
                            {
                                Name = widgetParamId,
                                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(chartWidgetParameters))
                            }
                        }
                    };

                    // Owner links are set after construction for the same reason as for the grid
                    // portlet. The portlet is then added to the dashboard's set.
                    portlet = portlet.With(p =>
                    {
                        foreach (ParameterP itm in p.Params)
                        {
                            itm.Owner = p;
                        }
                    });
                    dashboard.Portlets.Add(portlet);
                }

                // The dashboard is updated once, whether a parameter was added to an existing
                // chart portlet or a whole new portlet was added.
                IocContainer.Get<IRepository<Dashboard, long>>().Update(dashboard);
                DashboardModel.ClearDashboardHelper();

                return MiroLin.BL.Serialization.JSON.SerializeObject(
                    new { status = "succeed", message = string.Format(Cult.Inv(), MiroLin.Web.SR.NotifJobDoneMsgTemplate, SR.SaveChartAsWidget) },
                    new StringEnumConverter());
            });

            return Content(answer, "application/json");
        }

        /// <summary>
        /// Сохранение ссылки на текущую страницу с таблицей как портлет на дашборде.
        /// </summary>
        /// <param name="portletId">Id портлета</param>
        /// <param name="dashboardId">Id Дашборда</param>
        /// <param name="filterId">Id Фильтра</param>
        /// <param name="viewId">Id Вида</param>
        /// <param name="filterName">Название фильтра</param>
        /// <param name="viewName">Название вида</param>
        /// <param name="columnNum">номер колонки</param>
        /// <returns>Результат сохранения</returns>
        [AcceptVerbs(HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.Modify)]
        public virtual ActionResult SaveGridLinkToFavorites(long portletId = 0, long dashboardId = 0, long filterId = 0, long viewId = 0, string filterName = "DEFFLTR", string viewName = "DEFVIEW", int columnNum = 1)
        {
            // Task metadata of the index action gives the link's localized name, its reference id,
            // the module lookup area and the menu code.
            var task = CacheOfTaskItems.GetNotSecureTask<EntityControllerActionMd>(GetType(), "index");

            string answer;
            // The favorites link records the grid's filter and layout (view) by both id and name,
            // the module mapped from the task's area, and the task's menu code. Ids are stored
            // here as plain invariant text, not as Base64 as they are for portlets.
            LinkOfListP link = new LinkOfListP()
            {
                Name = task.Localization.GetLocalizedName("lk:Link"),
                ReferenceTaskId = task.AreaName + "/" + task.ControllerName + "#" + task.EntityTypeName,
                Params =
                { 
                    new ParameterL
                    { 
                        Name = "FilterId",
                        Value = filterId.ToStringInvariant()
                    },
                    new ParameterL
                    { 
                        Name = "FilterName",
                        Value = filterName
                    },
                    new ParameterL
                    { 
                        Name = "LayoutId",
                        Value = viewId.ToStringInvariant()
                    },
                    new ParameterL
                    { 
                        Name = "LayoutName",
                        Value = viewName
                    },
                    new ParameterL
                    { 
                        Name = "ModuleName",
                        Value = GetModuleByArea(task.AreaName)
                    },
                    new ParameterL
                    { 
                        Name = "MenuId",
                        Value = task.Code
                    }
                },
                IsChecked = true
            };

            // The link is built before DoActionWithJsonStatus runs. So any failure while building
            // it, including in GetModuleByArea, happens outside that call.
            answer = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                // The task's area name is passed as the module here. The card-link actions pass
                // the route's current module instead.
                SaveLinkToFavorites(link, task.AreaName, portletId, dashboardId, columnNum);
                return MiroLin.BL.Serialization.JSON.SerializeObject(new { status = "succeed", message = string.Format(Cult.Inv(), MiroLin.Web.SR.NotifJobDoneMsgTemplate, SR.SaveGridToFavorites) },
                    new StringEnumConverter());
            });

            return Content(answer, "application/json");
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.Modify)]
        public virtual ActionResult SaveReportLinkToFavorites(string reportUrl, long portletId = 0, long dashboardId = 0, int columnNum = 1)
        {
            // Report links are named from the index task's localization and the referring report
            // action's display attribute.
            var task = CacheOfTaskItems.GetNotSecureTask<EntityControllerActionMd>(GetType(), "index");
            // The report action's name is taken from the last path segment of the referring URL.
            // For example, a referrer ending in /Orders/SalesReport gives SalesReport.
            string actionName = Request.UrlReferrer.Segments.Last();
            // Reflection looks up a public method of that name on this controller. When none
            // exists, actionMethod is null and the display-name lookup below yields null.
            MethodInfo actionMethod = GetType().GetMethod(actionName);
            // The display name comes from the action's DisplayEntityName attribute, searched on
            // inherited declarations too. With no attribute, displayName stays null.
            string displayName = ((DisplayEntityNameAttribute)actionMethod?.GetCustomAttributes(typeof(DisplayEntityNameAttribute), true).FirstOrDefault())?.GetEntityDisplayName();
            // The link name is the report word, a colon, the localized report name and, only when
            // a display name exists, a dash followed by that name.
            string reportName = string.Concat(SR.Report, ": ", task.Localization.GetLocalizedName("lk:Report"), string.IsNullOrEmpty(displayName) ? string.Empty : string.Concat(" - ", displayName));
            string answer;
            // The reference id reads area/entity-controller#entityType#reportLink#suffix. The
            // controller is resolved from the entity type, and the suffix is the last 16 of a new
            // GUID's 32 hex digits. new Uri(reportUrl) requires an absolute URL, and only its path
            // and query are kept, so an address ending in /Area/Ctrl/Report?x=1 is stored as
            // /Area/Ctrl/Report?x=1.
            LinkOfListP link = new LinkOfListP
            {
                Name = reportName,
                ReferenceTaskId = string.Format(Cult.Inv(), "{0}/{1}#{2}#{3}#{4}", task.AreaName, ControllerTools.GetEntityControllerName(task.EntityType), task.EntityTypeName, "reportLink", Guid.NewGuid().ToString("N").ToLowerInvariant().Substring(16)),
                Params = { new ParameterL { Name = "ReportUrl", Value = new Uri(reportUrl).PathAndQuery } },
                IsChecked = true
            };

            answer = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                SaveLinkToFavorites(link, task.AreaName, portletId, dashboardId, columnNum);
                return MiroLin.BL.Serialization.JSON.SerializeObject(new { status = "succeed", message = string.Format(Cult.Inv(), MiroLin.Web.SR.NotifJobDoneMsgTemplate, SR.SaveReportToFavorites) },
                    new StringEnumConverter());
            });

            return Content(answer, "application/json");
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [DisplayEntityName("GetGridPdf", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Modify)]
        /// <summary>
        /// Сохранение ссылки на карточку объекта с расширителями.
        /// </summary>
        /// <param name="portletId">Идентификатор существующего портлета, в который сохраняется ссылкас расширителями на данный момент.</param>
        /// <param name="dashboardId">Идентификатор данного дашборд</param>
        /// <param name="entityId">Идентификатор объекта, по которому переходим</param>
        /// <param name="columnNum">Колонка дашборда в представлении, олицетворяющем его.</param>
        /// <returns>Json-результат выполнения операции.</returns>
        public virtual ActionResult SaveCardLinkToFavorites(long portletId = 0, long dashboardId = 0, TId entityId = default, int columnNum = 1)
        {
            // The default id, for example 0 for a numeric TId, means no entity is open. A link to
            // the create action is saved instead, and this method returns at once.
            if (EqualityComparer<TId>.Default.Equals(entityId, default(TId)))
            {
                return Content(this.SaveCreateEntityLinkToFavorites(portletId, dashboardId, columnNum), "application/json");
            }
            // Index-task metadata provides the localization and the area, controller and entity
            // names used in the link name and reference id.
            EntityControllerActionMd actionModel = CacheOfTaskItems.GetNotSecureTask<EntityControllerActionMd>(GetType(), "index");
            // Loading through GetEntityById turns an id with no entity into a 404 HttpException
            // before any link is built.
            TEntity entity = GetEntityById(entityId).Entity;

            // Two property paths are probed: pathInfoDescription is non-null when TEntity has
            // Code, and descrPath when it has Description. The code variable holds the Description
            // value as text, and it is empty when that property is absent or null.
            var pathInfoDescription = PropertyPathInfo.TryCreatePropertyPathInfo(typeof(TEntity), "Code");
            var descrPath = PropertyPathInfo.TryCreatePropertyPathInfo(typeof(TEntity), "Description");
            string captionId = null;
            string code = descrPath is null ? string.Empty : (TypeReflection.GetPropertyOrRaise(typeof(TEntity), "Description").GetValue(entity)?.ToString() ?? string.Empty);

            // An EntityDisplayText attribute on the entity type, when present, gives the first
            // choice of caption.
            var displayTextAtt = TypeDescriptor.GetAttributes(typeof(TEntity)).OfType<EntityDisplayTextAttribute>().FirstOrDefault();

            if (displayTextAtt != null)
            {
                // Any failure while building the display text is swallowed and leaves captionId
                // null, so the fallbacks below take over.
                try
                {
                    captionId = displayTextAtt.GetEntityDisplayTextForDynamic(entity);
                }
                catch
                {
                }
            }

            // The caption is chosen in this order: the display-text attribute, then the Code
            // property's value when Code exists, then the entity id. For example, an entity with
            // no attribute and no Code is captioned with its Id.
            if (pathInfoDescription is not null)
            {
                if (captionId == null)
                {
                    var property = typeof(TEntity).GetProperty("Code");
                    captionId = property != null ? property.GetValue(entity).ToString() : entity.Id.ToString();
                }
            }
            else if (captionId == null)
            {
                {
                    captionId = entity.Id.ToString();
                }
            }

            // The name joins the localized card name, a backslash, the caption, the links-card
            // text and, when code is not empty, the Description in parentheses. An example is
            // "<card>\A-17 <text> (Main store)".
            string cardLinkDescription = actionModel.Localization.GetLocalizedName("lk:Card") + "\\" + captionId + " " + SR.LinksPortletCard + " " + (string.IsNullOrEmpty(code) ? string.Empty : "(" + code + ")");
            string answer;
            // The card-link reference id follows the report-link layout,
            // area/controller#entityType#cardLink#suffix. It uses this controller's name and a
            // fresh 16-hex-digit GUID suffix, and only the entity id, as TId.ToString(), is stored
            // as its parameter.
            LinkOfListP link = new LinkOfListP
            {
                Name = cardLinkDescription,
                ReferenceTaskId = string.Format(Cult.Inv(), "{0}/{1}#{2}#{3}#{4}", actionModel.AreaName, actionModel.ControllerName, actionModel.EntityTypeName, "cardLink", Guid.NewGuid().ToString("N").ToLowerInvariant().Substring(16)),
                Params =
                {
                    new ParameterL
                    {
                        Name = "EntityId",
                        Value = entityId.ToString()
                    }
                },
                IsChecked = true
            };

            answer = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                // The module comes from the current route data, with the literal "homem" as the
                // fallback. This is the same default that GetModuleByArea uses for an empty area.
                string module = this.Request.RequestContext.RouteData.GetCurrentModule() ?? "homem";
                SaveLinkToFavorites(link, module, portletId, dashboardId, columnNum);
                return MiroLin.BL.Serialization.JSON.SerializeObject(new { status = "succeed", message = string.Format(Cult.Inv(), MiroLin.Web.SR.NotifJobDoneMsgTemplate, MiroLin.Web.SR.SaveCardToFavorites) },
                    new StringEnumConverter());
            });

            return Content(answer, "application/json");
        }

        /// <summary>
        /// Сохранение ссылки на действие создания объекта с расширителями.
        /// </summary>
        /// <param name="portletId">Идентификатор существующего портлета, в который сохраняется ссылкас расширителями на данный момент.</param>
        /// <param name="dashboardId">Идентификатор данного дашборд.</param>
        /// <param name="columnNum">Колонка дашборда в представлении, олицетворяющем его.</param>
        /// <returns>Json-результат выполнения операции.</returns>
        private string SaveCreateEntityLinkToFavorites(long portletId = 0, long dashboardId = 0, int columnNum = 1)
        {
            // Used only for the default-id case of SaveCardLinkToFavorites. It returns the JSON
            // text and leaves wrapping it in a content result to the caller.
            EntityControllerActionMd actionModel = CacheOfTaskItems.GetNotSecureTask<EntityControllerActionMd>(GetType(), "index");
            string actionName = SR.Create;
            // The name is the localized card name, a backslash, and the localized create word in
            // parentheses.
            string cardLinkDescription = actionModel.Localization.GetLocalizedName("lk:Card") + "\\(" + actionName + ")";
            // Unlike card links, the reference id adds the Create action:
            // area/controller/Create#entityType#actionLink#suffix. The EntityId parameter is fixed
            // at "0".
            LinkOfListP link = new LinkOfListP
            {
                Name = cardLinkDescription,
                ReferenceTaskId = string.Format(Cult.Inv(), "{0}/{1}/{2}#{3}#{4}#{5}", actionModel.AreaName, actionModel.ControllerName, "Create", actionModel.EntityTypeName, "actionLink", Guid.NewGuid().ToString("N").ToLowerInvariant().Substring(16)),
                Params =
                {
                    new ParameterL
                    {
                        Name = "EntityId",
                        Value = "0"
                    }
                },
                IsChecked = true
            };

            return CustomTaskController.DoActionWithJsonStatus(() =>
            {
                // As for card links, the route's current module, falling back to "homem", decides
                // where the link is saved.
                string module = this.Request.RequestContext.RouteData.GetCurrentModule() ?? "homem";
                SaveLinkToFavorites(link, module, portletId, dashboardId, columnNum);
                return MiroLin.BL.Serialization.JSON.SerializeObject(new { status = "succeed", message = string.Format(Cult.Inv(), MiroLin.Web.SR.NotifJobDoneMsgTemplate, MiroLin.Web.SR.SaveCardToFavorites) },
                    new StringEnumConverter());
            });
        }

        private static string GetModuleByArea(string areaName)
        {
            // A null or empty area maps to "homem". Any other area is looked up by name in
            // SXALicense.Area2ModuleMap.
            return string.IsNullOrEmpty(areaName) ? "homem" : SXALicense.Area2ModuleMap[areaName];
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ReadOnlyContextAttribute]
        public virtual ActionResult GridPortletConfig(string id)
        {
            // Renders the grid portlet configuration partial with this grid's predefined views and
            // filters for the given portlet id.
            return PartialView("Configuration/GridPortletConfig", GetGridPortletPredefinedConfigModel(id));
        }

        /// <summary>
        /// Вьюха для карточки, встроенной в другую карточку.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="prefix">Префикс для предотвращения дублирования идентификаторов в случае нескольких встроенных карточек на одной родительской. Не может быть null.</param>
        /// <returns>Частичное представление встроенной карточки.</returns>
        public virtual ActionResult EmbeddedDetails(TId id, string prefix, int? revisionNumber)
        {
            object entity;
            try
            {
                // The id is boxed once so that ShadowCopyManager.IsShadowCopyId and
                // RepositoryHelper.Get can both take it as object.
                object checkId = id;
                if (ShadowCopyManager.IsShadowCopyId(checkId))
                {
                    // For a shadow-copy id, the shadow-copy NHibernate filter is disabled and the
                    // card entity is read inside ISecurityManager.ExecWitoutSBy. The entity is
                    // then restored from its copy before rendering.
                    ShadowCopyNhibFilter.Disable();

                    using (IocContainer.Get<ISecurityManager>().ExecWitoutSBy)
                        entity = GetEntityForDetails(id);

                    if (entity is EntityWithExtenders<TEntity, TId> entityWithExt)
                    {
                        // For a view-model card, the business entity type is the IViewModel<>
                        // interface's type argument. It is loaded by the shadow-copy id, restored,
                        // evicted from the session and used to initialize the view model.
                        // Otherwise the card entity itself is restored and evicted.
                        IViewModel viewModel = entityWithExt.Entity as IViewModel;
                        if (viewModel != null)
                        {
                            IEntity copyVersion = (IEntity)RepositoryHelper.Get(typeof(TEntity).ExtractGenericInterface(typeof(IViewModel<>)).GetGenericArguments()[0], checkId);
                            IocContainer.Get<IShadowCopyManager>().Restore(copyVersion);
                            IocContainer.Get<ISessionHelper>().Evict(copyVersion);
                            viewModel.Initialize(copyVersion);
                        }
                        else
                        {
                            IocContainer.Get<IShadowCopyManager>().Restore(entityWithExt.Entity);
                            IocContainer.Get<ISessionHelper>().Evict(entityWithExt.Entity);
                        }
                    }

                    // The filter is enabled again here, after restoring. The other two branches
                    // never change it.
                    ShadowCopyNhibFilter.Enable();
                }
                else if (revisionNumber.HasValue && revisionNumber.Value != 0)
                {
                    // For a non-zero revision the current entity is still loaded, only so its
                    // rights check runs. The card then shows the audited state at that revision,
                    // and the revision date and user are discarded.
                    GetEntityForDetails(id); //for rights check only
                    entity = AuditHelper<TEntity, TId>.GetAuditedEntity(id, revisionNumber.Value, out DateTime date, out object userId);
                }
                else
                    entity = GetEntityForDetails(id);
            }
            catch (HttpException exc) when (exc.GetHttpCode() == (int)HttpStatusCode.NotFound)
            {
                // A 404 raised while loading, for example by GetEntityById for a missing id,
                // becomes a bare 404 status result. Other HttpExceptions are not caught here.
                return new HttpStatusCodeResult(HttpStatusCode.NotFound);
            }

            // A fresh card model only supplies the view configuration. The prefix in ViewData
            // keeps element ids apart when several embedded cards share one parent.
            TCardModel cardModel = new TCardModel();
            ViewData["Prefix"] = prefix;
            SetViewModelConfiguratorInfo(cardModel.GetViewConfiguration());
            return PartialView("_EmbeddedEntityCard", entity);
        }

        [NonAction]
        public virtual GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id)
        {
            // Each call builds a model helper for this grid's saved-config suffix and
            // context-dependent filters, then reads the predefined views and filters from it.
            TModel modelHelper = BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters);

            return new GridPortletConfigModel(EntityType, SavedConfigSuffix, id,
                modelHelper.GetPredefinedViews(),
                modelHelper.GetPredefinedFilters());
        }

        [NonAction]
        public IEnumerable<EntityFilterParameters> GetPredefinedFiltersList()
        {
            // Uses the same helper construction as the portlet config model, but returns the
            // filter parameter list alone.
            TModel modelHelper = BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters);
            return modelHelper.GetPredefinedFiltersList();
        }

        /// <summary>
        /// Генерируется ли карточка или будет сразу взято view.
        /// </summary>
        protected virtual bool IsCardGenerated()
        {
            // Returning false in a derived controller makes SetCardGenerationOff mark the card
            // view as already rendered.
            return true;
        }

        protected override void Execute(RequestContext requestContext)
        {
            // The flag is set before base.Execute runs the action, so ViewData carries it for the
            // whole request.
            SetCardGenerationOff();
            base.Execute(requestContext);
        }

        protected void SetCardGenerationOff()
        {
            // Only the false case writes the flag. With card generation on, ViewData is left
            // unchanged.
            if (IsCardGenerated())
                return;

            ViewData["IsCardViewAlreadyRendered"] = true;
        }

        protected TCardModel CreateCardViewModel(bool isForInsert = false, Type vmConfiguratorType = null)
        {
            // Fixes the base card-model factory to TCardModel. isForInsert and the configurator
            // type are passed through unchanged.
            return base.CreateCardViewModel<TCardModel>(isForInsert, vmConfiguratorType);
        }

        public override ActionResult ProcessBatchTaskErrors(IDictionary<TId, string> fullErrorMessagesList, string redirectUrl)
        {
            // Batch-task errors keyed by entity id are turned into the ledger warnings result,
            // using the given redirect URL.
            return GetWarningsForLedger(fullErrorMessagesList, redirectUrl);
        }


        #region Batch tasks

        /// <summary>
        /// Заполняет действие пакетной задачи для dropdown-списка.
        /// </summary>
        /// <param name="model">Модель с действиями.</param>
        /// <param name="jobH">Обработчик задачи.</param>
        /// <param name="isDisabled">Отключено ли дейстие.</param>
        /// <param name="isDisabledReason">Причина почему отключено действие.</param>
        protected virtual void FillBatchTaskAction(
                UserActionsModel model,
                IJobHandler jobH,
                bool isDisabled,
                string isDisabledReason)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            if (jobH == null)
            {
                throw new ArgumentNullException(nameof(jobH));
            }

            // A handler without a submenu name becomes a toolbar button captioned with its short
            // caption. A handler with a submenu name becomes an entry in that submenu, ordered by
            // its group and subgroup z-indexes and labeled with its subgroup name. Both kinds
            // start as Filtered and get the run-batch icon and a title made of the execution
            // caption plus the batch-task note.
            UserActionDescriptor action = string.IsNullOrEmpty(jobH.SubMenuName) ?
                model.AddToolBarAction(
                    () => RunBatchTaskWithParams(null, null),
                    ActionSelectionType.Filtered,
                    false,
                    ControllerNamespace,
                    ControllerName,
                    ButtonType.Tetriary,
                    jobH.ShortCaption,
                    true,
                    true,
                    -2147483647,
                    jobH.GroupZIndex,
                    null,
                    null)
                    .SetIconClasses("k-icon k-i-rotate icon-run-batchtask")
                    .SetTitleText(() => (jobH.ExecutionCaption + " (" + SR.RunInBatchTask + ")")) :
                model.AddSubmenuAction(
                    () => RunBatchTaskWithParams(null, null),
                    ActionSelectionType.Filtered,
                    jobH.SubMenuName,
                    false,
                    false,
                    null,
                    true,
                    int.MinValue,
                    jobH.GroupZIndex,
                    jobH.SubGroupZIndex,
                    null,
                    ControllerNamespace,
                    ControllerName,
                    ButtonType.Tetriary,
                    null,
                    null,
                    true)
                    .SetSubGroupName(() => jobH.SubGroupName)
                    .SetDisplayText(() => jobH.ShortCaption)
                    .SetTitleText(() => (jobH.ExecutionCaption + " (" + SR.RunInBatchTask + ")"))
                    .SetIconClasses("k-icon k-i-rotate icon-run-batchtask");


            // The overload below then sets the selection type, the disabled state and the client
            // payload. Actions built here always show the schedule dialog.
            FillBatchTaskAction(model, jobH, action, true, isDisabled, isDisabledReason);
        }


        /// <summary>
        /// Генерирование действия пакетной задачи для dropdown-списка.
        /// </summary>
        /// <param name="model">Модель с действиями.</param>
        /// <param name="jobH">Обработчик задачи.</param>
        /// <param name="action">Действие.</param>
        /// <param name="isShowScheduleDialogue">True, если необходимо показывать диалоговое окно для расписания.</param>
        /// <param name="isDisabled">Отключено ли дейстие.</param>
        /// <param name="isDisabledReason">Причина почему отключено действие.</param>
        protected virtual void FillBatchTaskAction(
                UserActionsModel model,
                IJobHandler jobH,
                UserActionDescriptor action,
                bool isShowScheduleDialogue,
                bool isDisabled,
                string isDisabledReason)
        {
            // The handler is required. A null action, however, is accepted and means the caller
            // wants nothing configured.
            if (jobH == null)
            {
                throw new ArgumentNullException(nameof(jobH));
            }
            if (action == null)
            {
                // Если null, то действие показывать не нужно вообще.
                return;
            }

            // A handler with no cardinality is treated as Single. Flags are tested in the order
            // Filtered, then Single/Multiple, then None. So Filtered|Multiple yields Filtered,
            // Single|Multiple yields Multiple, and Single alone yields Single.
            HeavyJobCardinality cardinality = jobH.Cardinality ?? HeavyJobCardinality.Single;
            ActionSelectionType batchActionType = ActionSelectionType.None;
            // Filtered handlers work on the filtered rows, Single handlers only when exactly one
            // row is selected, Multiple handlers on the selected rows, and None handlers always.
            if (cardinality.HasFlags(HeavyJobCardinality.Filtered))
            {
                batchActionType = ActionSelectionType.Filtered;
            }
            else if (cardinality.HasFlags(HeavyJobCardinality.Single) || cardinality.HasFlags(HeavyJobCardinality.Multiple))
            {
                batchActionType = cardinality.HasFlags(HeavyJobCardinality.Multiple)
                                  ? ActionSelectionType.Multiple
                                  : ActionSelectionType.Single;
            }
            else if (cardinality.HasFlags(HeavyJobCardinality.None))
            {
                batchActionType = ActionSelectionType.None;
            }

            // A disabled action's title is replaced by the disable reason, which overrides the
            // caption title set when the action was built.
            if (isDisabled)
            {
                action.SetIsDisabled(isDisabled).SetTitleText(() => isDisabledReason);
            }

            // Устанавливаем глобальную клиентскую функцию.
            IEnumerable<ParamMetaData> batchTaskParamMetaData = GetBatchTaskParamsMetadata(jobH);
            // Clicking the action calls the named client-side function. Params carries the JSON it
            // needs: the visible parameter metadata, the cardinality as text (empty when null,
            // since Nullable.ToString gives an empty string), the caption, the handler's
            // assembly-qualified type name, the server-preprocessing flag, and whether to show the
            // schedule dialog.
            action.SetSelectionType(batchActionType).SetClientFunction("braderex.moduleData[\"braderex.actions\"].generateBatchTask")
                .Params = MiroLin.BL.Serialization.JSON.SerializeObject(new
                {
                    parameters = batchTaskParamMetaData,
                    cardinality = jobH.Cardinality.ToString(),
                    TaskName = jobH.ExecutionCaption,
                    ClassName = jobH.GetType().AssemblyQualifiedName,
                    PreprocessParamsOnServer = jobH.PreprocessParamsOnServer,
                    isShowScheduleDialogue = isShowScheduleDialogue
                });
        }

        /// <summary>
        /// Получает метаданные необходимые для выполнения задачи на клиенте.
        /// </summary>
        /// <param name="jobH">Обработчик задачи.</param>
        /// <exception cref="ArgumentNullException"></exception>
        protected virtual List<ParamMetaData> GetBatchTaskParamsMetadata(IJobHandler jobH)
        {
            if (jobH == null)
            {
                throw new ArgumentNullException(nameof(jobH));
            }

            // Parameters marked to be ignored in the grid, or in the grid and card, are dropped.
            // Only those shown for a grid run are sent to the client.
            return jobH.ParamsMetaData.Where(p => p.IgnoreIn != ParamMetaData.ParamGuiLocation.GridCard &&
                                                  p.IgnoreIn != ParamMetaData.ParamGuiLocation.Grid).ToList();
        }

        /// <summary>
        /// Добавление пакетных задач в грид.
        /// </summary>
        /// <param name="model">Модель, в которую помещаются задачи.</param>
        protected virtual void FillBatchTasksActions(UserActionsModel model)
        {
            // Handlers are looked up for the business entity type behind TEntity, so a view-model
            // controller offers its entity's batch tasks.
            IReadOnlyCollection<IJobHandler> handlers = JobHandlerHelper.GetJobHandlersForType(typeof(TEntity).GetBusinessEntityTypeFromViewModel());
            if (handlers.Count == 0)
                return;

            // Only handlers with a set cardinality that can run from the grid, or from the grid
            // and card, are offered.
            IEnumerable<IJobHandler> relevantHandlers = handlers.Where(h => h.Cardinality.HasValue &&
                    (h.AvailableForRunIn == ParamMetaData.ParamGuiLocation.Grid ||
                     h.AvailableForRunIn == ParamMetaData.ParamGuiLocation.GridCard));
            foreach (IJobHandler jobH in relevantHandlers)
            {
                if (jobH.RequiredRightsTypes.Count > 0)
                {
                    // Rights are checked only for the handler's required right types that
                    // TFRContainer declares, matched by type name. For example, a handler needing
                    // rights A and B on a container that declares only A is checked for A alone. A
                    // refused check hides the handler.
                    List<string> declRights = IocContainer.Get<TFRContainer>().GetDeclaredRights().Select(r => r.SimpleRight.GetType().Name).ToList();
                    Type[] jobRequredRights = jobH.RequiredRightsTypes.Where(rt => declRights.Contains(rt.Name)).ToArray();
                    if (!IocContainer.Get<IFunctionalRightProcessor>().IsRightsGranted<TFRContainer>(out _, jobRequredRights).Granted)
                        continue;
                }

                // Each handler starts enabled. The two export checks below may hide it or collect
                // a reason to disable it.
                bool mustBeDisabled = false;
                string disableReason = null;
                // Handlers whose parameter type derives from ExportParameters need an export
                // endpoint. When no reason is given, the handler is hidden. When a reason is
                // given, it is shown disabled, with that reason followed by a line break.
                bool isNeedStructureImport = typeof(ExportParameters).IsAssignableFrom(jobH.GetJobParamsType());
                if (isNeedStructureImport)
                {
                    if (!IsExportEndpointsAvailable(out string message))
                    {
                        if (message.IsNullOrEmpty())
                        {
                            //invisible for grid
                            continue;
                        }

                        mustBeDisabled = true;
                        disableReason = message + Environment.NewLine;
                    }
                }

                //Export export
                if (jobH.GetType() == typeof(RunEndPointExportHandler) && !StructureHelper.IsExportStructuresAvailable(EntityType, out string messageStrc))
                {
                    if (messageStrc.IsNullOrEmpty())
                    {
                        //invisible for grid
                        continue;
                    }

                    mustBeDisabled = true;
                    disableReason += messageStrc;
                }

                FillBatchTaskAction(model, jobH, mustBeDisabled, disableReason);
            }
        }

        protected bool IsExportEndpointsAvailable(out string reason)
        {
            // The reason stays empty unless endpoints are merely missing. An empty reason tells
            // FillBatchTasksActions to hide the action instead of disabling it.
            reason = string.Empty;
            // Entity types not registered in ClassesByIdRegistry have no export endpoints at all.
            if (!ClassesByIdRegistry.IdByType.ContainsKey(EntityType))
            {
                return false;
            }

            // Read rights on export folders and on outgoing mail are checked separately. With
            // neither right, the result is false with an empty reason.
            bool hasTargetFoldersRead = IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<ExportFolderRights>(typeof(ReadRight), (object)null, true).Granted;
            bool hasMailRead = IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<OutgoingMailRights>(typeof(ReadRight), (object)null, true).Granted;
            if (!hasTargetFoldersRead && !hasMailRead)
            {
                return false;
            }

            // Each repository is queried only when its right is granted. One existing folder or
            // outgoing mail entry is enough to return true. Granted rights with no rows give false
            // with the missing-endpoints reason.
            bool isAnyFolderExist = hasTargetFoldersRead && IocContainer.Get<IRepository<ExportFolder, long>>().Queryable.NCacheable().Any();
            bool isAnyMailExist = hasMailRead && IocContainer.Get<IRepository<OutgoingMail, long>>().Queryable.NCacheable().Any();
            if (!isAnyFolderExist && !isAnyMailExist)
            {
                reason = SR.ExportEndpointsMissed;
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Дополняет список доступных действий в методе Index действиями, которые можно выполнять
        /// над данными одного объекта при работе с секциями в источнике данных секций карточки объекта.
        /// </summary>
        /// <param name="model">Модель действий.</param>
        protected override void FillActions(UserActionsModel model)
        {
            // Actions are added in this order: base actions, configuration and batch tasks, the
            // audit flag, the More > Management details entry, the select-all toolbar button, and
            // finally the dashboard entries.
            base.FillActions(model);
            FillConfigurationActions(model);
            FillBatchTasksActions(model);
            // Auditing is looked up for the business entity behind TEntity, as it is for batch
            // tasks.
            model.IsAudited = MappingConvention.IsEntityAudited(typeof(TEntity).GetBusinessEntityTypeFromViewModel());
            // The Details entry is placed in the More submenu under the Management subgroup and
            // works on the filtered rows.
            model.AddSubmenuAction(
                    () => Details(default(TId)),
                    ActionSelectionType.Filtered,
                    MiroLin.Web.SR.More,
                    false,
                    false,
                    null,
                    true,
                    int.MinValue,
                    -2147483644,
                    null,
                    null,
                    ControllerNamespace,
                    ControllerName,
                    ButtonType.Tetriary,
                    null,
                    null,
                    false)
                .SetSubGroupName(() => MiroLin.Web.SR.Management);

            // The select-all button needs no row selection. Its click calls a client-side function
            // that loads and selects the grid's rows.
            model.AddToolBarAction(
                    () => SelectAll(null, null, null, null, null, null, null),
                    ActionSelectionType.None,
                    false,
                    ControllerNamespace,
                    ControllerName,
                    ButtonType.Tetriary,
                    null,
                    false,
                    true,
                    -2147483647,
                    int.MinValue,
                    null,
                    null)
                .SetClientFunction("braderex.moduleData[\"braderex.gridOptions\"].loadAndSelectAll");

            FillDashboardActions(model);
        }

        /// <summary>
        /// Дополняет список доступных действий в методе Lookup действиями, которые можно выполнять
        /// над данными одного объекта при работе с секциями в источнике данных секций карточки объекта.
        /// </summary>
        /// <param name="model">Модель действий.</param>
        /// <exception cref="ArgumentNullException"></exception>
        protected override void FillActionsLookup(UserActionsModel model)
        {
            // The model is required. After the base lookup actions, the lookup grid gets the same
            // select-all button as the index grid.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            base.FillActionsLookup(model);

            model.AddToolBarAction(
                    () => SelectAll(null, null, null, null, null, null, null),
                    ActionSelectionType.None,
                    false,
                    ControllerNamespace,
                    ControllerName,
                    ButtonType.Tetriary,
                    null,
                    false,
                    true,
                    -2147483647,
                    int.MinValue,
                    null,
                    null)
                .SetClientFunction("braderex.moduleData[\"braderex.gridOptions\"].loadAndSelectAll");
        }

        /// <summary>
        /// Добавлет действия к панели действий, кот. позволяют добавлять вид в favorites и на дашборды.
        /// </summary>
        /// <param name="model">Панель действий к кот. добавляем указанные действия.</param>
        protected void FillDashboardActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // Declared outside the try so the finally block can release whatever was resolved,
            // including null if resolving failed.
            HomeController userController = null;
            try
            {
                // A HomeController is resolved from the container through its cached handler info.
                // It renders the three dashboard-selection dialogs with this request's HTTP and
                // controller contexts.
                userController = (HomeController)IocContainer.Get(ControllerTools.GetCachedControllerHandlerInfo(typeof(HomeController)).ControllerType);
                string saveGridtoFavoritesDialog = userController.SelectDashboardDialog(HttpContext, ControllerContext, SelectDashboardDialogType.SaveGridAsLink);
                string saveGridAsPortletDialog = userController.SelectDashboardDialog(HttpContext, ControllerContext, SelectDashboardDialogType.SaveGridAsPortlet);
                string saveChartAsWidgetDialog = userController.SelectDashboardDialog(HttpContext, ControllerContext, SelectDashboardDialogType.SaveChartAsWidget);
                // All three entries sit under More > CustomizeUI and need no row selection. Each
                // opens a dialog with its rendered dashboard chooser, and each Save button calls a
                // client-side handler named after its save action.
                model.AddSubmenuAction(() => SaveGridLinkToFavorites(0, 0, 0, 0, default(string), default(string), default(int)),
                                ActionSelectionType.None,
                                MiroLin.Web.SR.More,
                                false,
                                false,
                                null,
                                true,
                                int.MinValue,
                                -2147483644,
                                null,
                                null,
                                ControllerNamespace,
                                ControllerName,
                                ButtonType.Tetriary,
                                null,
                                null,
                                false)
                        .SetDialogTitle(() => SR.SaveGridToFavorites)
                        .SetDialogText(() => saveGridtoFavoritesDialog)
                        .SetDialogButton(() => SR.Save, false, "braderex.moduleData[\"braderex.actions\"].onSaveGridLinkToFavorites", ButtonOrderPriority.Major)
                        .SetDialogButton(() => SR.Cancel, false, null, ButtonOrderPriority.Major)
                        .SetDialogChoosing(true, true, null)
                        .SetDisplayText(() => SR.SaveToFavorites)
                        .SetSubGroupName(() => MiroLin.Web.SR.CustomizeUI);

                model.AddSubmenuAction(() => SaveGridAsPortlet(0, 0, 0, default(string), default(string), default(int)),
                                ActionSelectionType.None,
                                MiroLin.Web.SR.More,
                                false,
                                false,
                                null,
                                true,
                                int.MinValue,
                                -2147483644,
                                null,
                                null,
                                ControllerNamespace,
                                ControllerName,
                                ButtonType.Tetriary,
                                null,
                                null,
                                false)
                        .SetDialogTitle(() => SR.SaveGridToPortlet)
                        .SetDialogText(() => saveGridAsPortletDialog)
                        .SetDialogButton(() => SR.Save, false, "braderex.moduleData[\"braderex.actions\"].onSaveGridLinkAsPortlet", ButtonOrderPriority.Major)
                        .SetDialogButton(() => SR.Cancel, false, null, ButtonOrderPriority.Major)
                        .SetDialogChoosing(true, true, null)
                        .SetDisplayText(() => SR.SaveAsPortlet)
                        .SetSubGroupName(() => MiroLin.Web.SR.CustomizeUI);

                model.AddSubmenuAction(() => SaveChartAsWidget(0, 0, 0),
                                ActionSelectionType.None,
                                MiroLin.Web.SR.More,
                                false,
                                false,
                                null,
                                true,
                                int.MinValue,
                                -2147483644,
                                null,
                                null,
                                ControllerNamespace,
                                ControllerName,
                                ButtonType.Tetriary,
                                null,
                                null,
                                false)
                        .SetDialogTitle(() => SR.SaveAsWidget)
                        .SetDialogText(() => saveChartAsWidgetDialog)
                        .SetDialogButton(() => SR.Save, false, "braderex.moduleData[\"braderex.actions\"].onSaveChartAsWidget", ButtonOrderPriority.Major)
                        .SetDialogButton(() => SR.Cancel, false, null, ButtonOrderPriority.Major)
                        .SetDialogChoosing(true, true, null)
                        .SetDisplayText(() => SR.SaveChartAsWidget)
                        .SetSubGroupName(() => MiroLin.Web.SR.CustomizeUI);
            }
            finally
            {
                // The home controller is resolved from the container only to build dialog markup,
                // and it is released even if building the actions fails. All three dialogs are
                // rendered at once, before it is released.
                IocContainer.Release(userController);
            }
        }

        /// <summary>
        /// Перенаправляет на расширенный объект, если переданный объект этого контроллера имеет расширитель <see cref="IEntityToExtendLong"/>.
        /// </summary>
        /// <param name="redirectResult">Адрес, куда следует перейти, если объект имеет расширитель <see cref="IEntityToExtendLong"/>.</param>
        /// <returns>true, если объект имеет расширитель <see cref="IEntityToExtendLong"/>.
        /// Иначе false.</returns>
        protected bool TryRedirectToExtendedEntityAction(out ActionResult redirectResult)
        {
            redirectResult = null;
            // Entities without an entity-to-extend type are shown by this controller, and no
            // redirect is made.
            if (!EntityExtenderHelperEx.TryGetEntityToExtendType(typeof(TEntity), out Type entityType))
            {
                return false;
            }

            // The extended type must map to an area and controller. Otherwise the request ends
            // with a 404 HttpException.
            if (!ControllerTools.GetAreaAndControllerNameForProperty(entityType, out string area, out string controller))
            {
                throw new HttpException((int)HttpStatusCode.NotFound, MiroLin.BL.SR.EntityNotFound);
            }

            // The redirect keeps the current action name and route id and changes only the area
            // and controller. For example, Details with id 5 here goes to Details with id 5 on the
            // extended entity's controller.
            string action = this.ControllerContext.RouteData.Values["action"].ToString();
            RouteValueDictionary routeValues = new RouteValueDictionary
                {
                    { "area", area },
                    { "controller", controller },
                    { "action", action },
                    { "id", this.ControllerContext.RouteData.Values["id"] }
                };

            redirectResult = this.RedirectToAction(action, controller, routeValues);

            return true;
        }

        #region View's related methods


        /// <summary>
        /// Выводит карточку объекта в режиме просмотра.
        /// </summary>
        /// <param name="id">Id объекта, данные которого будут представлены в карточке.</param>
        /// <returns>Представление с карточкой для просмотра указанного объекта.</returns>
        [DisplayEntityName("Details", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Read)]
        [ReadOnlyContext]
        [AllowFramesFilter]
        public virtual ActionResult Details(TId id)
        {
            // An extended entity's card is shown by its own controller, so a redirect ends the
            // action before anything is logged.
            if (TryRedirectToExtendedEntityAction(out ActionResult actionResult))
                return actionResult;

            // Logs the opening of the card with a link to the current URL captioned as details.
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.Details));

            ActionResult res = null;
            // A derived action may set CurrentMethod so that its own method drives the card
            // builder. Otherwise this Details method is used.
            MethodBase currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            // The card is built inside a transaction. InitializeDetails sets view-mode data,
            // GetEntityForDetails loads the entity by id, and GetResultForDetails picks the view.
            // This overload passes isDoExceptionHandling as false to the builder.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() => res = CardHandledActionBuilder(
                   currentMethod,
                   InitializeDetails, // Инициализировать данные для формы просмотра при первом заходе на форму(не из кнопки "Назад")
                   GetEntityForDetails, //Получить объекта для формы просмотра
                   id,
                   GetResultForDetails)); //Получить вид

            // res is only assigned inside the transaction delegate, so it reflects whatever the
            // builder produced there.
            return res;
        }
        
        protected virtual void InitializeScriptsForDetails()
        {
            // Registers the comments and extenders card scripts and the grid helper's scripts. It
            // also adds an inline script that sets window.url.propertyTreeLegend to this
            // controller's GetLegendForPropertyTree link.
            ViewData.AddCardScript("comments");
            ViewData.AddCardScript("extenders");

            this.GridControllerHelper.InitializeScriptsForDetails(ViewData);

            ViewData.AddCustomCardScript("BaseGridCustomUrl", (@"window.url = window.url || { };
                window.url.propertyTreeLegend = """ + ControllerTools.GetControllerActionLink(this.GetType(), "GetLegendForPropertyTree") + @""";
                "));
        }

        protected virtual void InitializeDetails()
        {
            // The title and the SBModel and ViewMode flags mark a read-only card. All three are
            // set before its scripts are added.
            ViewData["Title"] = SR.View;
            ViewData["SBModel"] = ViewData["ViewMode"] = true;

            InitializeScriptsForDetails();
        }

        /// <summary>
        /// Получает объект, данные которого будут представлены в карточке.
        /// Когда карточка выбирается из гридов в компонетнах, а не открывается напрямую. 
        /// </summary>
        /// <param name="id">Id объекта.</param>
        /// <returns>Объект, данные которого будут представлены в карточке.</returns>
        protected virtual object GetEntityForDetails(TId id)
        {
            // Details reads through this hook, and so do the error paths of ProcessCardError and
            // DoActionWithExceptionsHandling. Overriding it changes what all of them load.
            return GetViewEntity(id);
        }

        /// <summary>
        /// Получает вид, в который будут помещены данные представляемого объекта.
        /// </summary>
        /// <param name="cardModel">Модель отображения карточки.</param>
        /// <param name="entity">Объект, данные которого будут представлены в карточке.</param>
        /// <returns>Вид, в который будут помещены данные представляемого объекта.</returns>
        protected virtual ActionResult GetResultForDetails(TCardModel cardModel, object entity)
        {
            // Full page loads always get the card view with its layout. AJAX requests get that
            // view only when isAction is true, and otherwise get the TaskItemPartialView rendered
            // with the entity.
            if (!Request.IsAjaxRequest())
            {
                return GetResultForAction(cardModel, entity);
            }

            return IsAction()
                ? GetResultForAction(cardModel, entity)
                : View("TaskItemPartialView", entity);
        }

        /// <summary>
        /// Получает вью-модель объекта с расширителями, данные которого будут представлены в карточке, по его Id.
        /// </summary>
        /// <param name="id">Id объекта.</param>
        /// <returns>Вью-модель объекта с расширителями, данные которого будут представлены в карточке.</returns>
        protected virtual object GetViewEntity(TId id)
        {
            // By default the view entity is the entity-with-extenders loaded by GetEntityById.
            return GetEntityById(id);
        }

        protected virtual EntityWithExtenders<TEntity, TId> GetEntityById(TId id)
        {
            // The entity is loaded with its extenders and cascaded detail eager loading. A null
            // result and a null inner entity both become a 404 HttpException, which
            // DoActionWithExceptionsHandling turns into a redirect with a warning.
            var entity = IocContainer.Get<IViewRepository<TEntity, TId>>().GetWithExtenders(id, EagerLoadingMode.CascadeDetails);

            if (entity?.Entity != null)
            {
                return entity;
            }

            throw new HttpException((int)HttpStatusCode.NotFound, MiroLin.BL.SR.EntityNotFound);
        }

        [NonAction]
        public ActionResult DoActionWithExceptionsHandling(Func<ActionResult> action, TId id, bool isToRethrowUnklownHttpException = false)
        {
            // The entity is read lazily through GetEntityForDetails, only when an error path needs
            // it. Its result must be an IEntityWithExtenders, or the cast fails on that path.
            return DoActionWithExceptionsHandling(action, () => (IEntityWithExtenders)GetEntityForDetails(id), isToRethrowUnklownHttpException);
        }

        [NonAction]
        public ActionResult DoActionWithExceptionsHandling(Func<ActionResult> action, IEntityWithExtenders entity, bool isToRethrowUnklownHttpException = false)
        {
            // Wraps an already loaded entity so that every error path re-renders that same
            // instance.
            return DoActionWithExceptionsHandling(action, () => entity, isToRethrowUnklownHttpException);
        }

        [NonAction]
        public ActionResult DoActionWithExceptionsHandling(Func<ActionResult> action, Func<IEntityWithExtenders> getEntity, bool isToRethrowUnklownHttpException = false)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // This stays null when an HttpException other than 404 is caught and not rethrown, so
            // the method can return null.
            ActionResult actionResult = null;

            try
            {
                // A card posted on from its warnings' dialog (skipOptionalValidation) is saved with its warnings.
                using (ViewHelper.IsToSkipOptionalValidation(ControllerContext) ? IocContainer.Get<IOprnContext>().AddContext(MiroLin.BL.Validation.EntityValidationContext.SkipOptionalValidation) : null)
                    actionResult = action();
            }
            catch (ValidationException ex)
            {
                // The results are kept for the card's warnings dialog (GetOptionalValidationWarningDialogHtml).
                foreach (var entityResult in ex.InvalidEntities)
                    foreach (var validationResult in entityResult.Value.Where(r => r.PropertyName != null || !string.IsNullOrEmpty(r.Message)))
                    {
                        ModelState.AddModelError(validationResult.PropertyName ?? string.Empty, validationResult.Message);
                        ViewHelper.InitializeOptionalValidation(ControllerContext, validationResult);
                    }
                if (ex.InvalidEntities.Count == 0)
                    ModelState.AddModelError(string.Empty, ex.GetMessageToDisplay(true));

                // Errors with neither a property name nor a message are skipped. Errors without a
                // property name are attached to the model as a whole, under an empty key; a refusal
                // made with a message only (no invalid entities) shows that message the same way.
                actionResult = GetValidatedView(getEntity().UnproxyProperties());
            }
            catch (ConstraintViolationExException ex)
            {
                //Чтобы данные с сессии не считались и
                //отобразилась ошибка об уникальности кода в карточке (the entity read again after it: a failed commit closes the session).
                RepositoryHelper.GetSession().GetTransactionHelper().Clear();
                // The entity is fetched after the clear and then reloaded by id inside a nested
                // handled call. A second failure while rendering is handled the same way,
                // including by another constraint-violation pass.
                IEntityWithExtenders entity = getEntity();
                return DoActionWithExceptionsHandling(() =>
                {
                    EntityWithExtenders<TEntity, TId> entityWithExtenders = GetEntityById((entity.Entity as IEntity<TId>).Id);
                    ModelState.AddModelError("Entity", ex.GetMessageToDisplay(true));
                    return GetValidatedView(entityWithExtenders);
                }, entity);
            }
            catch (HttpException exc)
            {
                // Outside a card action, a non-404 HttpException clears the result and is rethrown
                // when the caller asked for that. Inside a card action it leaves the result null.
                if (!IsAction() && exc.GetHttpCode() != (int)HttpStatusCode.NotFound)
                {
                    actionResult = null;
                    if (isToRethrowUnklownHttpException)
                        throw;
                }

                // A 404 always becomes a redirect to GetRedirect, with the not-found warning kept
                // in TempData for the next request.
                if (exc.GetHttpCode() == (int)HttpStatusCode.NotFound)
                {
                    // Сохраняем сообщение для TempData
                    TempData["warning"] = MiroLin.BL.SR.EntityNotFound;

                    actionResult = RedirectTo(GetRedirect());
                }

            }
            catch (StaleObjectStateException ex)
            {
                // Stale-state failures force the session to be cleared before the entity is read
                // again.
                actionResult = ProcessCardError(getEntity, ex.GetMessageToDisplay(true), true);
            }
            catch (AggregateException ex)
            {
                // An aggregate that wraps a stale-state failure is treated like the stale case and
                // shows the inner message. Other aggregates show their own message and clear the
                // session only when the transaction was rolled back on commit.
                bool isToClearSession = ex.InnerException is StaleObjectStateException;
                string msg = isToClearSession ? ex.InnerException.GetMessageToDisplay(true) : ex.GetMessageToDisplay(true);
                actionResult = ProcessCardError(getEntity, msg, isToClearSession);
            }
            catch (Exception ex)
            {
                // Any other failure clears the session and re-renders the card with the failure's
                // display message.
                actionResult = ProcessCardError(getEntity, ex.GetMessageToDisplay(true), true);
            }

            return actionResult;
        }
        /// <summary>
        /// Обработка карточки в случае ошибки: заново получает объект с таким Id и отображает его в карточке
        /// вместе с ошибкой.
        /// </summary>
        /// <param name="id">Id объекта.</param>
        /// <param name="errorMessage">Текст ошибки.</param>
        /// <param name="doClearSession">Очищать ли сессию. В зависимости от сессии и типа ощибки, в кооторую
        /// завернут вышедший из сессии объект, очистка может быть необходима.</param>
        /// <returns>Карточка объекта с ошибкой.</returns>
        [FRSecurity]
        public ActionResult ProcessCardError(TId id, string errorMessage, bool doClearSession = false)
        {
            // Entry point for a known id. The entity is read again through GetEntityForDetails,
            // and the session is cleared only when doClearSession is set or the commit was rolled
            // back.
            return ProcessCardError(() => GetEntityForDetails(id), errorMessage, doClearSession);
        }

        private ActionResult ProcessCardError<T>(Func<T> getEntity, string errorMessage, bool doClearSession) where T : class
        {
            T entity = default(T);
            ITransactionHelper transactionHelper = null;
            try
            {
                // With no open session, NoSessionException leaves transactionHelper null, and the
                // entity is read without clearing.
                transactionHelper = RepositoryHelper.GetSession().GetTransactionHelper();
            }
            catch (NoSessionException) { }
            
            if (transactionHelper != null && (doClearSession || transactionHelper.IsRolbackedByExceptionOnCommit))
            {
                // Clearing before the reread keeps it from using the session's earlier state, as
                // in the constraint-violation case.
                transactionHelper.Clear();
                entity = getEntity();
            }
            else
            {
                try
                {
                    entity = getEntity();
                }
                catch (Exception ex)
                {
                    // Recovery is retried only for disposed-session and stale-state failures, and
                    // only with a session to clear. The recursive call forces the session to be
                    // cleared, so the second attempt goes through the branch that clears before
                    // reading. Any other failure leaves the entity null and the card is rendered
                    // with whatever the cast below yields.
                    doClearSession = ex is ObjectDisposedException || ex is StaleObjectStateException || ex.InnerException is StaleObjectStateException;
                    if (doClearSession && transactionHelper != null)
                    {
                        return ProcessCardError(getEntity, errorMessage, true);
                    }
                }
            }
            // The card is set up as a details view. The message is attached to the Entity key so
            // that it is shown with the card.
            InitializeDetails();
            ModelState.AddModelError("Entity", errorMessage);

            
            // A typed entity-with-extenders goes through the generic view overload. Anything else
            // is cast to IEntityWithExtenders, and a null entity reaches the untyped overload,
            // which throws ArgumentNullException.
            if (entity is EntityWithExtenders<TEntity, TId> entityWithExtenders)
                return GetValidatedView(entityWithExtenders);
            else
                return GetValidatedView((IEntityWithExtenders)entity);
        }

        public ActionResult GetValidatedView(IEntityWithExtenders entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));

            // An existing title, such as View from InitializeDetails, is kept. Only a missing
            // title becomes Details.
            ViewData["Title"] = ViewData["Title"] ?? SR.Details;

            // Model-state errors, the layout-less flag and the redirect target are put in ViewData
            // for the card view.
            ViewData["ModelState"] = GetErrorsFromModelState();
            ViewData["CardWithoutLayout"] = true;
            ViewData["RedirectUrl"] = GetRedirect();

            // The master entity's id decides insert mode. The default id, for example 0, builds
            // the card model for a new record.
            bool isForInsert = EqualityComparer<TId>.Default.Equals((TId)entityWithExtenders.MasterEntity.Id, default(TId));
            TCardModel cardViewModel = CreateCardViewModel(isForInsert);
            // The card's layout is used unless the request is a POST carrying a RedirectUrl
            // parameter, with the key matched case-sensitively. Such a post gets the card view
            // without the explicit layout.
            if (!string.Equals(Request.HttpMethod, HttpMethods.Post, StringComparison.OrdinalIgnoreCase) || !Request.Params.AllKeys.Any(k => string.CompareOrdinal(k, "RedirectUrl") == 0))
            {
                return View(cardViewModel.GetCardName(), cardViewModel.GetLayoutName(), entityWithExtenders);
            }

            return View(cardViewModel.GetCardName(), entityWithExtenders);
        }

        public virtual ActionResult GetValidatedView<TViewModel>(EntityWithExtenders<TViewModel, TId> entityWithExtenders)
            where TViewModel : class, IEntity<TId>, new()
        {
            // Delegates to the base generic with TId and TCardModel fixed, for view-model entity
            // types.
            return GetValidatedView < TViewModel, TId, TCardModel>(entityWithExtenders);
        }

        #endregion

        #region Special actions


        protected UserCardActionsModel CardActionModel
        {
            // Built once per controller instance from the card's view-model configurator. A
            // configurator without actions leaves the field null, so the model is rebuilt on every
            // later access.
            get { return _cardActionModel ?? (_cardActionModel = GetCardActionModel()); }
        }

        /// <summary>
        /// Set by derived actions to the method that should drive the card. Details falls back to
        /// itself when this is null.
        /// </summary>
        protected MethodBase CurrentMethod { get; set; }

        /// <summary>
        /// Return name of Caption.Property for entity.
        /// </summary>
        public virtual string GetCaptionId(object entity)
        {
            // A configurator is created from a new card model's view configuration and this
            // request's variation parameters, then disposed. A configurator without caption
            // support gives null.
            using (var vmConfigurator = ViewModelFactory.CreateViewModelConfigurator(new TCardModel().GetViewConfiguration(), GetVMVariationParameters()))
                return (vmConfigurator as IViewModelConfiguratorWithCaptionId)?.GetCaptionId(entity);
        }

        private UserCardActionsModel GetCardActionModel()
        {
            // Same configurator construction as GetCaptionId. A configurator that does not offer
            // actions gives null.
            using (var vmConfigurator = ViewModelFactory.CreateViewModelConfigurator(new TCardModel().GetViewConfiguration(), GetVMVariationParameters()))
                return (vmConfigurator as IViewModelConfiguratorWithActions)?.GetActionsModel();
        }

        /// <summary>
        /// Gets a value indicating whether user agent made call to action from the card.
        /// </summary>
        /// <returns>True if there is parameter in the querystring, otherwise false.</returns>
        protected bool IsAction()
        {
            // Only a value that parses as boolean true counts. For example, isAction=True gives
            // true, while isAction=1 or a missing value gives false.
            var isAction = Request.Params[isCardAction];

            if (string.IsNullOrWhiteSpace(isAction))
            {
                return false;
            }

            bool.TryParse(isAction, out bool res);
            return res;
        }

        protected UserActionDescriptor GetActionBy(string actionName)
        {
            // Without a card actions model, no action can be found and null is returned.
            UserCardActionsModel question = CardActionModel;
            if (question == null)
                return null;

            string controllerName = this.ControllerName.TrimEnd("Controller");
            // Matches the card action whose Url equals the action name and whose controller route
            // value equals this controller's name with the Controller suffix trimmed. Both
            // comparisons ignore case.
            return question.UserActionsList.FirstOrDefault(d => string.Equals(d.Url, actionName, StringComparison.OrdinalIgnoreCase) &&
                                                                 string.Equals(d.ControllerRouteValues["controller"].ToString(), controllerName, StringComparison.OrdinalIgnoreCase));
        }

        protected int? GetActionAvailabilityMode(string actionName)
        {
            // A missing action yields null, which IsCardActionAvaible treats as available.
            return GetActionBy(actionName)?.AvailabilityMode;
        }

        private bool IsCardActionAvaible(string actionName, int? availabilityFilter)
        {
            // The check applies only when both values are known and the filter is at least 8; the
            // action is then available if they share any bit. For example, mode 12 and filter 8
            // share bit 8, giving true. Mode 4 and filter 8 share none, giving false. Filter 4
            // skips the check and gives true.
            int? availabilityMode = GetActionAvailabilityMode(actionName);
            return availabilityMode != null && availabilityFilter != null && availabilityFilter >= 8
                ? ((availabilityMode & availabilityFilter) != 0)
                : true;
        }

        /// <summary>
        /// Trys to do action.
        /// </summary>
        /// <typeparam name="TActionEntity">Entity type that is an action target.</typeparam>
        /// <param name="singleActionName">Name of the action.</param>
        /// <param name="entity">Entity instance that is an action target.</param>
        /// <param name="controllerAction">The controller action.</param>
        /// <param name="onDenyAction">The controller action that is performed in case of action is forbidden for given entity.</param>
        protected internal bool TryDoActionWithoutRedirect<TActionEntity>(
            string singleActionName,
            TActionEntity entity,
            Action<TActionEntity> controllerAction,
            Action<int?> onDenyAction)
            where TActionEntity : class
        {
            if (controllerAction == null)
            {
                throw new ArgumentNullException(nameof(controllerAction));
            }
            if (onDenyAction == null)
            {
                throw new ArgumentNullException(nameof(onDenyAction));
            }

            // A card is bound onto the session's stored entity: the check reads without flushing, and a refused action
            // evicts what the card posted, so that no later read writes it.
            var session = RepositoryHelper.GetSession();
            FlushMode prevFlushMode = session.FlushMode;
            session.FlushMode = FlushMode.Never;
            int? denyedAvailability = GetActionsAvailability(entity, null, singleActionName);
            var available = IsCardActionAvaible(singleActionName, denyedAvailability); // the card's actions' rights checks read too
            // The previous flush mode is restored before the action or deny delegate runs, so they
            // work with the session's usual flushing.
            session.FlushMode = prevFlushMode;
            if (available)
            {
                // An available action runs on the entity, and the method reports success.
                controllerAction(entity);
                return true;
            }

            session.Evict1stLevelCache();
            onDenyAction(denyedAvailability);
            return false;
        }

        /// <summary>
        /// Секвенцирует сущности.
        /// </summary>
        /// <typeparam name="TActionEntity">Тип сущностей.</typeparam>
        /// <typeparam name="TEntityId">Тип Id сущностей.</typeparam>
        /// <param name="getEntity">Метод получения сущности.</param>
        /// <param name="ids">Id'ы сущностей.</param>
        /// <param name="eagerLoading">Тип получения сущности.</param>
        /// <returns>Секвенция сущностей.</returns>
        protected IEnumerable<EntityWithExtenders<TActionEntity, TEntityId>> GetEntities<TActionEntity, TEntityId>(
            Func<TEntityId, EagerLoadingMode, EntityWithExtenders<TActionEntity, TEntityId>> getEntity,
            TEntityId[] ids,
            EagerLoadingMode eagerLoading = EagerLoadingMode.FirstLevelRelations)
            where TActionEntity : class, IEntity<TEntityId>, new()
            where TEntityId : IEquatable<TEntityId>
        {
            if (getEntity == null)
                throw new ArgumentNullException(nameof(getEntity));
            if (ids == null)
                throw new ArgumentNullException(nameof(ids));

            // The iterator is a local function, so the null checks above run when GetEntities is
            // called rather than on first enumeration. Each enumeration calls getEntity again for
            // every id and skips ids that return null.
            return EnumerateEntities();

            IEnumerable<EntityWithExtenders<TActionEntity, TEntityId>> EnumerateEntities()
            {
                for (int l = ids.Length, i = 0; i < l; i++)
                {
                    EntityWithExtenders<TActionEntity, TEntityId> entity = getEntity(ids[i], eagerLoading);
                    if (entity == null)
                        continue;

                    yield return entity;
                }
            }
        }

        /// <summary>
        /// Trys to do action.
        /// </summary>
        /// <typeparam name="TActionEntity">Entity type that is an action target.</typeparam>
        /// <param name="currentMethod">Controller current method, that defeines action.</param>
        /// <param name="entity">Entity instance that is an action target.</param>
        /// <param name="parameters">Parameters of the action.</param>
        /// <param name="controllerAction">The controller action.</param>
        /// <param name="onDenyAction">The controller action that is performed in case of action is forbidden for given entity.</param>
        /// <param name="result">Result of the controller action, or null if was fail.</param>
        protected bool TryDoAction<TActionEntity>(
            MethodBase currentMethod,
            TActionEntity entity,
            IReadOnlyCollection<object> parameters,
            Func<TActionEntity, ActionResult> controllerAction,
            Func<int?, ActionResult> onDenyAction,
            out ActionResult result)
            where TActionEntity : class
        {
            if (currentMethod == null)
            {
                throw new ArgumentNullException(nameof(currentMethod));
            }
            if (controllerAction == null)
            {
                throw new ArgumentNullException(nameof(controllerAction));
            }
            if (onDenyAction == null)
            {
                throw new ArgumentNullException(nameof(onDenyAction));
            }

            // A pending redirection for this method and its parameters takes priority over the
            // availability check and counts as success.
            if (TryAddRedirection(currentMethod, parameters, out RedirectResult redirection))
            {
                result = redirection;
                return true;
            }

            // The method's own name is the action name used to find the card action and its
            // availability.
            string singleActionName = currentMethod.Name;
            int? denyedAvailability = GetActionsAvailability(entity, null, singleActionName);
            if (IsCardActionAvaible(singleActionName, denyedAvailability))
            {
                result = controllerAction(entity);
                return true;
            }

            // A denied action's result comes from onDenyAction, which receives the availability
            // value that failed the check.
            result = onDenyAction(denyedAvailability);
            return false;
        }

        /// <summary>
        /// Trys to do action for many entities.
        /// </summary>
        /// <typeparam name="TActionEntity">Entity type that is an action target.</typeparam>
        /// <param name="singleActionName">Name of the action.</param>
        /// <param name="entities">Entities that are targets of the action, .</param>
        /// <param name="controllerAction">The controller action.</param>
        /// <param name="onDenyAction">The controller action that is performed for entites with denyed action.</param>
        /// <returns>True if all entities were successfuly processed, false if there is any deny.</returns>
        protected bool TryDoAction<TActionEntity>(
            string singleActionName,
            IEnumerable<TActionEntity> entities,
            Action<IEnumerable<TActionEntity>> controllerAction,
            Action<IDictionary<TActionEntity, int?>> onDenyAction)
            where TActionEntity : class
        {
            if (entities == null)
                throw new ArgumentNullException(nameof(entities));
            if (controllerAction == null)
                throw new ArgumentNullException(nameof(controllerAction));
            if (onDenyAction == null)
                throw new ArgumentNullException(nameof(onDenyAction));

            // Entities are first split into allowed and denied. Each entity may appear only once,
            // because Dictionary.Add throws on a repeated key.
            Dictionary<TActionEntity, int?> failures = new Dictionary<TActionEntity, int?>();
            List<TActionEntity> passedEntities = new List<TActionEntity>();
            bool isAnyDeny = false;
            foreach (TActionEntity deleteObj in entities)
            {
                int? denyedAvailability = GetActionsAvailability(deleteObj, null, singleActionName);
                if (IsCardActionAvaible(singleActionName, denyedAvailability))
                {
                    passedEntities.Add(deleteObj);
                }
                else
                {
                    failures.Add(deleteObj, denyedAvailability);
                    isAnyDeny = true;
                }
            }

            // controllerAction runs on the allowed entities even when some were denied, and it may
            // receive an empty list. The denied entities and their availability values go to
            // onDenyAction afterwards.
            if (isAnyDeny)
            {
                controllerAction(passedEntities);
                onDenyAction(failures);
                return false;
            }

            // With no denials, every entity is passed to one call of controllerAction.
            controllerAction(passedEntities);
            return true;
        }


        /// <summary>
        /// Trys to do action for many entities.
        /// </summary>
        /// <typeparam name="TActionEntity">Entity type that is an action target.</typeparam>
        /// <param name="singleActionName">Name of the action.</param>
        /// <param name="entities">Entities that are targets of the action, .</param>
        /// <param name="controllerAction">The controller action.</param>
        /// <param name="onDenyAction">The controller action that is performed on each action-denyed entity.</param>
        /// <returns>True if all entities were successfuly processed, false if there is any deny.</returns>
        protected bool TryDoAction<TActionEntity>(
            string singleActionName,
            IEnumerable<TActionEntity> entities,
            Action<TActionEntity> controllerAction,
            Action<TActionEntity, int?> onDenyAction)
            where TActionEntity : class
        {
            if (controllerAction == null)
            {
                throw new ArgumentNullException(nameof(controllerAction));
            }
            if (onDenyAction == null)
            {
                throw new ArgumentNullException(nameof(onDenyAction));
            }
            // A null sequence is reported here as a 404 HttpException rather than as an argument
            // error.
            if (entities == null)
            {
                throw new HttpException((int)HttpStatusCode.NotFound, MiroLin.BL.SR.EntityNotFound);
            }

            bool isAnyDeny = false;
            // Entities are handled one by one in order, and each allowed one is acted on at once.
            // So actions on earlier entities are already done when a later one is refused.
            foreach (TActionEntity deleteObj in entities)
            {
                int? denyedAvailability = GetActionsAvailability(deleteObj, null, singleActionName);
                if (IsCardActionAvaible(singleActionName, denyedAvailability))
                {
                    controllerAction(deleteObj);
                }
                else
                {
                    onDenyAction(deleteObj, denyedAvailability);
                    isAnyDeny = true;
                }
            }

            return !isAnyDeny;
        }

        /// <summary>
        /// Gets a message for dened action.
        /// </summary>
        protected string GetNotAllowedActionMessage(MethodBase currentMethod, int? denyedAvailability)
        {
            // Joins the action's not-allowed text with an optional deny reason. "Delete is not
            // allowed" and "Locked by user" give "Delete is not allowed. Locked by user", and a
            // reason starting in lowercase is joined with a space. When both are empty, the
            // unformatted ActionIsNotAllowed text is returned.
            string msg = GetActionNotAlowedMessage(currentMethod) ?? string.Empty;
            string aditionalReason = GetDenyReasonMessage(currentMethod, denyedAvailability) ?? string.Empty;

            if (!msg.IsNullOrEmpty() || !aditionalReason.IsNullOrEmpty())
            {
                return msg + (string.IsNullOrWhiteSpace(msg) || string.IsNullOrWhiteSpace(aditionalReason) ? string.Empty :
                    IsStartedFromUpperLetter(aditionalReason) ? ". " : " ") + aditionalReason;
            }

            return SR.ActionIsNotAllowed;
        }

        private static bool IsStartedFromUpperLetter(string str)
        {
            // Called only with a non-blank reason, so the first character exists. Characters
            // without case, such as digits, compare equal and count as uppercase.
            char c = str[0];
            return char.ToUpperInvariant(c) == c;
        }

        protected string GetActionNotAlowedMessage(MethodBase currentMethod)
        {
            // Without a DisplayEntityName attribute on the method, null is returned, and the
            // caller falls back to the deny reason or the generic text.
            DisplayEntityNameAttribute att = currentMethod.GetCustomAttribute<DisplayEntityNameAttribute>();
            if (att == null)
                return null;

            string entityName = att.GetEntityDisplayName() ?? string.Empty;
            return string.Format(MiroLin.Tools.Cult.Inv(), SR.ActionIsNotAllowed, entityName);
        }

        protected virtual string GetDenyReasonMessage(MethodBase currentMethod, int? denyedAvailability)
        {
            // Derived controllers override this to turn a denied availability value into a reason.
            // The base class gives none.
            return null;
        }

        protected bool IsInCard()
        {
            // A request counts as inside a card when it carries an isFromCard value or its route
            // has an id.
            return !string.IsNullOrWhiteSpace(Request.Params["isFromCard"]) || ControllerContext.RouteData.Values["id"] != null;
        }

        protected ActionResult OnExceptionAction(TId id, string message, string redirectUrl)
        {
            // Inside a card, the error is shown on the reread card without clearing the session.
            // Otherwise the message and warning buttons go to TempData and the user is redirected.
            if (IsInCard())
            {
                return ProcessCardError(id, message, false);
            }

            TempData["warning"] = message;
            TempData["warningUrl"] = GetWarningButtons(redirectUrl);
            return RedirectTo(redirectUrl);
        }

        protected ActionResult OnExceptionAction(TId id, MethodBase currentMethod, int? denyedAvailability, string redirectUrl)
        {
            // Builds the not-allowed message from the method's attribute and the deny reason, then
            // handles it like any other exception message.
            return OnExceptionAction(id, GetNotAllowedActionMessage(currentMethod, denyedAvailability), redirectUrl);
        }

        /// <summary>
        /// Строит метод действия для действий создания объекта в теле карточки объекта.
        /// </summary>
        /// <param name="currentMethod">Метод действия.</param>
        /// <param name="initialize">Инициализатор.</param>
        /// <param name="getNewEntity">Получает новый пустой объект для формы редактирования.</param>
        /// <param name="getActionResult">Делагат для получения вида, который будет возвращен действием.</param>
        /// <param name="isForInsert">Данные будут предоставлены в режиме добавления новых записей.</param>
        /// <param name="vmConfiguratorType">Тип конфигуратора.</param>
        /// <returns>Результат выполнения действия редактирования.</returns>
        protected ActionResult CardCreateActionBuilder(
            MethodBase currentMethod,
            Action initialize,
            Func<object> getNewEntity,
            Func<TCardModel, object, ActionResult> getActionResult,
            bool isForInsert = true,
            Type vmConfiguratorType = null)
        {
            // Create cards have no getter by id. getNewEntity supplies the entity, _defIdArray
            // supplies the default id, and the caller's delegate produces the result.
            return this.BaseCardActionBuilder<TId>(currentMethod, initialize, getNewEntity, null, getActionResult, null, _defIdArray, isForInsert, vmConfiguratorType);
        }

        /// <summary>
        /// Строит метод действия для действий создания объекта в теле карточки объекта.
        /// </summary>
        /// <param name="currentMethod">Метод действия.</param>
        /// <param name="initialize">Инициализатор.</param>
        /// <param name="getNewEntity">Получает новый пустой объект для формы редактирования.</param>
        /// <param name="isForInsert">Данные будут предоставлены в режиме добавления новых записей.</param>
        /// <param name="vmConfiguratorType">Тип конфигуратора.</param>
        /// <param name="cardName">Наименование карточки.</param>
        /// <returns>Результат выполнения действия редактирования.</returns>
        protected ActionResult CardCreateActionBuilder(
            MethodBase currentMethod,
            Action initialize,
            Func<object> getNewEntity,
            bool isForInsert = true,
            Type vmConfiguratorType = null,
            string cardName = null)
        {
            // Same as the overload above, except the view comes from GetResultForAction and an
            // optional card name can replace the card model's own.
            return this.BaseCardActionBuilder<TId>(currentMethod, initialize, getNewEntity, null, null, GetResultForAction, _defIdArray, isForInsert, vmConfiguratorType, cardName);
        }

        /// <summary>
        /// Строит метод действия для редактирования данных в теле карточки объекта.
        /// </summary>
        /// <param name="currentMethod">Метод действия.</param>
        /// <param name="initialize">Инициализатор.</param>
        /// <param name="getEntity">Делегат для получения объекта, данные которого редактируются.</param>
        /// <param name="idParam">Параметр действия (Id записи, с которой происходит действие).</param>
        /// <param name="getActionResult">Делагат для получения вида, который будет возвращен действием.</param>
        /// <param name="isForInsert">Данные будут предоставлены в режиме добавления новых записей.</param>
        /// <param name="vmConfiguratorType">Тип конфигуратора.</param>
        /// <param name="isDoExceptionHandling">Обрабатывать исключения?</param>
        /// <returns>Результат выполнения действия редактирования.</returns>
        protected ActionResult CardActionBuilder<TIdParam>(
            MethodBase currentMethod,
            Action initialize,
            Func<TIdParam, object> getEntity,
            TIdParam idParam,
            Func<TCardModel, object, ActionResult> getActionResult,
            bool isForInsert = false,
            Type vmConfiguratorType = null,
            bool isDoExceptionHandling = false)
        {
            // The single id parameter is wrapped in an array for the base builder, and
            // isDoExceptionHandling is passed through.
            return this.BaseCardActionBuilder(currentMethod, initialize, null, getEntity, getActionResult, null, new object[] { idParam }, isForInsert, vmConfiguratorType, null, isDoExceptionHandling);
        }


        /// <summary>
        /// Строит метод действия для редактирования данных в теле карточки объекта.
        /// </summary>
        /// <param name="currentMethod">Метод действия.</param>
        /// <param name="initialize">Инициализатор.</param>
        /// <param name="getEntity">Делегат для получения объекта, данные которого редактируются.</param>
        /// <param name="idParam">Параметр действия (Id записи, с которой происходит действие).</param>
        /// <param name="isForInsert">Данные будут предоставлены в режиме добавления новых записей.</param>
        /// <param name="vmConfiguratorType">Тип конфигуратора.</param>
        /// <param name="cardName">Наименование карточки.</param>
        /// <returns>Результат выполнения действия редактирования.</returns>
        protected ActionResult CardActionBuilder<TIdParam>(
            MethodBase currentMethod,
            Action initialize,
            Func<TIdParam, object> getEntity,
            TIdParam idParam,
            bool isForInsert = false,
            Type vmConfiguratorType = null,
            string cardName = null)
        {
            // Uses GetResultForAction for the view and lets a card name override the card model's
            // default.
            return this.BaseCardActionBuilder(currentMethod, initialize, null, getEntity, null, GetResultForAction, new object[] { idParam }, isForInsert, vmConfiguratorType, cardName);
        }

        protected ActionResult CardHandledActionBuilder(
            MethodBase currentMethod,
            Action initialize,
            Func<IReadOnlyCollection<TId>, object> getEntity,
            IReadOnlyCollection<TId> idParam,
            Func<TCardModel, object, ActionResult> getActionResult,
            bool isForInsert = false,
            Type vmConfiguratorType = null)
        {
            // The entity is read once, before the guarded action, for use by the error paths. A
            // failure in that read is therefore not caught by DoActionWithExceptionsHandling. The
            // true flag makes non-404 HttpExceptions outside card actions rethrow.
            return DoActionWithExceptionsHandling(() =>
                this.CardActionBuilder(currentMethod, initialize, getEntity, idParam, getActionResult, isForInsert, vmConfiguratorType),
                (IEntityWithExtenders)getEntity(idParam),
                true);
        }

        protected ActionResult CardHandledActionBuilder(
            MethodBase currentMethod,
            Action initialize,
            Func<TId, object> getEntity,
            TId idParam,
            Func<TCardModel, object, ActionResult> getActionResult,
            bool isForInsert = false,
            Type vmConfiguratorType = null,
            bool isDoExceptionHandling = false)
        {
            // Only forwards to CardActionBuilder. Exception handling is left to the
            // isDoExceptionHandling flag rather than to DoActionWithExceptionsHandling.
            return this.CardActionBuilder(currentMethod, initialize, getEntity, idParam, getActionResult, isForInsert, vmConfiguratorType, isDoExceptionHandling);
        }

        protected ActionResult CardHandledActionBuilder(
            MethodBase currentMethod,
            Action initialize,
            Func<IEnumerable<TId>, object> getEntity,
            IReadOnlyCollection<TId> idParam,
            bool isForInsert = false,
            Type vmConfiguratorType = null,
            string cardName = null)
        {
            // As with the other handled builders, the entity is read before the guarded action
            // starts. The card name passes through to GetResultForAction.
            return DoActionWithExceptionsHandling(() => this.CardActionBuilder<IEnumerable<TId>>(currentMethod, initialize, getEntity, idParam, isForInsert, vmConfiguratorType, cardName),
                (IEntityWithExtenders)getEntity(idParam),
                true);
        }

        protected ActionResult CardHandledActionBuilder(
            MethodBase currentMethod,
            Action initialize,
            Func<TId, object> getEntity,
            TId idParam,
            bool isForInsert = false,
            Type vmConfiguratorType = null,
            string cardName = null)
        {
            // Same shape for a single id. The entity read happens before the guard, and non-404
            // HttpExceptions outside card actions are rethrown.
            return DoActionWithExceptionsHandling(() => this.CardActionBuilder(currentMethod, initialize, getEntity, idParam, isForInsert, vmConfiguratorType, cardName),
                (IEntityWithExtenders)getEntity(idParam),
                true);
        }

        protected ActionResult GetResultForAction(TCardModel cardModel, object entity, string cardName = null)
        {
            if (cardModel == null)
                throw new ArgumentNullException(nameof(cardModel));

            // A given card name replaces the card model's default name. The layout always comes
            // from the card model.
            return View(cardName ?? cardModel.GetCardName(), cardModel.GetLayoutName(), entity);
        }

        #endregion

        /// <summary>
        /// Конфигурация репозитория правил безопаности контроллера.
        /// </summary>
        /// <param name="configurator">Репозиторий правил безопасности.</param>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }

            // наследуем действия родителя.
            base.ConfigSecurityRepo(configurator);
            
            // The portlet configuration and Details need only the TFRContainer ReadRight, applied
            // through ConfigureReadRights, which derived controllers can override.
            var actions = new Expression<Func<BaseReadOnlyController<TEntity, TId, TModel, TCardModel, TFRContainer>, object>>[]
                          {
                              x => x.GridPortletConfig(null),
                              x => x.Details(default(TId))
                          };

            foreach (var action in actions)
                ConfigureReadRights(configurator.For(GetType(), action));


            // The dashboard and favorites saves need the TFRContainer ReadRight and at least one
            // granted dashboard-management right. A user with read rights and only
            // ManagePrivateDashboardRight passes; a user with read rights and none of the three is
            // refused.
            var opActions = new Expression<Func<BaseReadOnlyController<TEntity, TId, TModel, TCardModel, TFRContainer>, object>>[]
                          {
                              x => x.SaveGridAsPortlet(0, 0, 0, null, null, 0),
                              x => x.SaveGridLinkToFavorites(0, 0, 0, 0, null, null, 0),
                              x => x.SaveChartAsWidget(0, 0, 0),
                              x => x.SaveCardLinkToFavorites(0, 0, default(TId), 0),
                              x => x.SaveReportLinkToFavorites(null, 0, 0, 0)
                          };

            foreach (var action in opActions)
            {
                configurator.For(GetType(), action)
                            .RequireFunctionalRight(
                                 state =>
                                 {
                                     // The state holds the rights listed in the dictionary below,
                                     // so only ReadRight and the three dashboard rights are looked
                                     // up here.
                                     var fr = state[typeof(TFRContainer)];
                                     var dr = state[typeof(DashboardManagementRights)];
                                     return fr[typeof(ReadRight)] && dr.Any(x => x.Value);
                                 },
                                 new Dictionary<Type, ISet<Type>>
                                 {
                                     {
                                         typeof(TFRContainer),
                                         new HashSet<Type> { typeof(ReadRight) }
                                     },
                                     {
                                         typeof(DashboardManagementRights),
                                         new HashSet<Type>
                                         {
                                             typeof(ManagePrivateDashboardRight),
                                             typeof(ManageGroupDashboardRight),
                                             typeof(ManagePublicDashboardRight)
                                         }
                                     }
                                 });
            }
        }

        protected virtual void ConfigureReadRights(IPolicyContainerConfiguration policyContainer)
        {
            // The default read policy requires the TFRContainer ReadRight. Override this method to
            // require a different policy.
            policyContainer.RequireFunctionalRight<TFRContainer>(typeof(ReadRight));
        }
    }
}

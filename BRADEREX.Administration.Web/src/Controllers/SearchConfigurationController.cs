/*
 * Manages the search configuration through one record, the first one the repository returns. Index
 * and the GET EditSearchConfig open that record's edit card, and the card warns when the
 * configuration is not active. The POST EditSearchConfig saves the record inside a transaction and
 * then goes back to the edit address. Create and both delete actions are refused with HTTP 405.
 * ReCreateIndex rebuilds the full-text index, fills it from the controller handlers' tasks, and
 * then redirects. ConfigSecurity gives the custom actions the same rights as the repository's
 * Update.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.UI;
using BRADEREX.Administration.Web.Models.SearchConfiguration;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(ConfigurationCategory), EntityUsage.None)]
    public class SearchConfigurationController :
        BaseEditController<SearchConfiguration, SearchConfiguration, int, SearchConfigurationIndexModel,
            ConfiguredCardModel<SearchConfigurationViewModelConfigurator>, SearchConfigurationRights>
    {
        #region Конструкторы

        public SearchConfigurationController(Lazy<IBaseEditControllerHelper<SearchConfiguration,
            SearchConfiguration, int>> controllerHelper) : base(controllerHelper)
        {
        }

        #endregion

        #region Методы

        /// <summary>
        /// The toolbar gets Details, Edit and a rebuild-index button that must be confirmed first.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            model.AddToolBarAction(() => Details(0));

            model.AddToolBarAction(() => Edit(0));

            // The default dialog button is turned off, and Yes and No are added explicitly, with
            // Yes passing true and No passing false.
            model.AddToolBarAction(() => this.ReCreateIndex(),
                    controllerNamespace: ControllerNamespace,
                    controllerName: ControllerName, setDefaultDialogButton: false)
                .SetDialogChoosing()
                .SetDialogText(() => SR.ReCreateIndexDialog)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Yes, true)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.No, false);
        }

        #endregion

        #region Экшены

        /// <summary>
        /// Создать сущность.
        /// </summary>
        [DisplayEntityName("Create", typeof(SR))]
        public override ActionResult Create()
        {
            // New configurations are never created here, so this action always fails with 405
            // Method Not Allowed and a message naming the refused action.
            throw new HttpException(405, GetActionNotAlowedMessage(MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Создать сущность.
        /// </summary>
        [HttpPost]
        [DisplayEntityName("Create", typeof(SR))]
        public override ActionResult Create(EntityWithExtenders<SearchConfiguration, int> entity)
        {
            throw new HttpException(405, GetActionNotAlowedMessage(MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Удалить одну сущность.
        /// </summary>
        [DisplayEntityName("Delete", typeof(SR))]
        public override ActionResult DeleteSingle(int id)
        {
            // Deleting is refused in the same way, with a 405 naming this action.
            throw new HttpException(405, GetActionNotAlowedMessage(MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Удалить сущности.
        /// </summary>
        [DisplayEntityName("Delete", typeof(SR))]
        public override ActionResult Delete(int[] ids)
        {
            // Bulk delete is refused like single delete.
            throw new HttpException(405, GetActionNotAlowedMessage(MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// The POST overload ignores id and runs the GET version, so the toolbar can reach the
        /// rebuild by either method.
        /// </summary>
        [HttpPost]
        [DisplayEntityName("ReCreateIndex", typeof(SR))]
        public virtual ActionResult ReCreateIndex(int id)
        {
            return ReCreateIndex();
        }

        [HttpGet]
        [DisplayEntityName("ReCreateIndex", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Other)]
        public virtual ActionResult ReCreateIndex()
        {
            // This action can also run under a POST when the overload above calls it. In that case
            // the request URL is the POST target, so the referrer is logged as the page the user
            // acted from.
            var url = string.Equals(Request.HttpMethod, "GET", StringComparison.InvariantCultureIgnoreCase)
                ? Request.Url
                : Request.UrlReferrer;
            Logger.LogMessage($"{SR.ReCreateIndex} on {GetAHref(url)}");
            var toUrl = Request.Params["RedirectUrl"];
            // A RedirectUrl is used only if it is a local address; a missing or external value
            // falls back to GetRedirect, so the redirect stays on this site.
            if (toUrl == null || !Url.IsLocalUrl(toUrl))
            {
                toUrl = GetRedirect();
            }

            // The index is recreated first and filled afterwards, with the tasks taken from all
            // controller handlers.
            FullTextHelper.ReCreateIndex();
            FullTextHelper.PopulateIndex(
                GuiTaskHelper.GetTasksToIndex(
                    IocContainerExt.GetControllerHandlers()));
            return RedirectTo(toUrl);
        }

        /// <summary>
        /// The return address is appended as the ret query value so the edit page can lead back to
        /// where the user came from. The configuration's id is in the address: the card posts back to it,
        /// so the post is bound onto the stored configuration (its read-only IsActive, not posted, keeps its value).
        /// </summary>
        private static string GetEditConfigUrl(string redirectUrl)
        {
            // The result is the EditSearchConfig link, then the first configuration's id with no
            // separator, then the encoded return address. For example, id 1 and "/Admin/Home" give
            // the link followed by "1?ret=%2fAdmin%2fHome". First throws InvalidOperationException
            // when no configuration exists.
            return
                ControllerTools.GetControllerActionLink<SearchConfigurationController>(
                    controller => controller.EditSearchConfig())
                + IocContainer.Get<ISearchConfigurationRepository>().GetAll().First().Id.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + "?ret=" + HttpUtility.UrlEncode(redirectUrl);
        }

        [MenuEntry]
        public override ActionResult Index(string filterId, string viewId, GridShowMode showMode = GridShowMode.Auto,
            int page = 1, int pageSize = -1, string filterValue = null, string filterPropertyPath = null,
            string filterOperator = null, bool filterEncoded = false,
            GridFilterModel filterModel = null, string filter = null)
        {
            // None of the grid parameters are used, because the list view is always replaced by
            // the edit card of the single configuration.
            return RedirectTo(GetEditConfigUrl(GetRedirect()));
        }

        /// <summary>
        /// Редактировать конфигурацию поисковика.
        /// </summary>
        [ActionTypeActivityLog(ActionType.Other)]
        public ActionResult EditSearchConfig()
        {
            // A GET opens the card and a POST saves it, so the log records an open with the
            // current URL or a save with the referrer.
            if (string.Equals(Request.HttpMethod, "GET", StringComparison.InvariantCultureIgnoreCase))
            {
                Logger.LogOpenMessage(GetAHrefForCurrentUrl());
            }
            else
            {
                Logger.LogSaveMessage(GetAHrefForReferer());
            }

            CurrentMethod = MethodInfo.GetCurrentMethod();

            // The edited configuration is always the first record; an empty repository makes First
            // throw.
            var config = IocContainer.Get<ISearchConfigurationRepository>().GetAll().First();
            if (!config.IsActive)
            {
                // TempData carries the warning to the rendered card, including across a redirect.
                TempData["warning"] = SR.ReCreateIndexWarning;
            }
            
            return Edit(config.Id);
        }

        /// <summary>
        /// Сохранить конфигурацию поисковика.
        /// </summary>
        [HttpPost]
        [ActionTypeActivityLog(ActionType.Other)]
        public ActionResult EditSearchConfig(EntityWithExtenders<SearchConfiguration, int> entityWithExtenders)
        {
            #region Проверка параметров

            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));

            #endregion

            var redirectUrl = GetRedirect();
            // The id comes from the posted entity, so the lock and the update below act on the
            // record the card was bound to.
            var id = entityWithExtenders.Entity.Id;
            if (ModelState.IsValid)
            {
                return
                    DoActionWithExceptionsHandling(() =>
                    {
                        // Reading and updating share one transaction, so the lock from the read is
                        // held until the update commits.
                        IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                        {
                            //блокируем сущность
                            IocContainer.Get<IRepository<SearchConfiguration, int>>().GetWithExtenders(id);
                            UpdateEntity(ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders));
                        });

                        // The lambda returns null on success, so the ?? moves on to the redirect
                        // back to the edit page. Any non-null result from the exception handler is
                        // returned instead.
                        return null;
                    }, entityWithExtenders, true) ?? RedirectTo(GetEditConfigUrl(redirectUrl));
            }

            // An invalid post redisplays the form, and RedirectUrl is kept in ViewData so the
            // return address survives another submit.
            ViewData["RedirectUrl"] = redirectUrl;
            return GetValidatedView(entityWithExtenders);
        }

        #endregion

        #region Методы

        /// <summary>
        /// The base rules are applied first. The arguments in the expressions below (null and 0)
        /// only pick the overloads, and each of the four actions gets the rights of the
        /// repository's Update.
        /// </summary>
        public override void ConfigSecurity(FluentSecurity.ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new ArgumentNullException(nameof(configurator));

            base.ConfigSecurity(configurator);
            foreach ( var expression in new Expression<Func<SearchConfigurationController, object>>[]
            {
                x => x.EditSearchConfig(),
                x => x.EditSearchConfig(null),
                x => x.ReCreateIndex(),
                x => x.ReCreateIndex(0),
            })    
            {
                configurator.For(expression)
                    .TheSameAsRepositoryMethod<IRepository<SearchConfiguration, int>>(x => x.Update(0));
            }
        }

        #endregion
    }
}

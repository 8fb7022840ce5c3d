/*
 * Grid and card controller for notifications that also gets delete support from its base. The
 * index page receives a notificationConsts object holding the GetUsers link, and FillActions adds
 * a multi-select toolbar button bound to a client function that opens a mark-as-read modal.
 * MarkAsRead then takes the selected notification ids and the chosen user ids and hands them to
 * the notification repository, returning its result as JSON. GetUsers supplies the user list as
 * Id/Text pairs.
 */
using BRADEREX.Administration.Web.Models.Notifications;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Binders;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MethodInfo = System.Reflection.MethodInfo;

namespace BRADEREX.Administration.Web.Controllers
{
    public class NotificationController : BaseDeleteController<Notification, NotificationVM, long, NotificationIndexModel, ConfiguredCardModel<NotificationVMConfigurator>, UserRights>
    {
        public NotificationController(Lazy<IBaseDeleteControllerHelper<Notification, NotificationVM, long>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // The link is concatenated into a single-quoted JavaScript string literal inside the
            // object.
            JavascriptHelper.AddCustomGridScript(ViewData, "notificationConstants", @"window.notificationConsts = {
                    getUsersUrl : '" + ControllerTools.GetControllerActionLink(GetType(), nameof(GetUsers)) + @"'
                 }");
            JavascriptHelper.AddGridScript(ViewData, "notification");
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            JavascriptHelper.AddCardScript(ViewData, "notification");
        }

        /// <summary> Пометить как прочитанные </summary>
        [HttpPost]
        [GridAction]
        [DisplayEntityName("MarkAsRead", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Execute)]
        public virtual JsonResult MarkAsRead(long[] ids, List<int> userIds)
        {
            // Only ids is required, and userIds may arrive null and is passed to the repository as
            // it is.
            if (ids == null)
                throw new ArgumentNullException(nameof(ids));
            return Json(IocContainer.Get<INotificationRepository>().MarkAsRead(userIds, ids));
        }

        [ReadOnlyContext]
        [HttpGet]
        public virtual JsonResult GetUsers()
        {
            // Loads every user on each call and sends only the Id and Code, with Code shown as
            // Text.
            return Json(IocContainer.Get<IRepository<User, int>>().GetAll().Select(u => new { Id = u.Id, Text = u.Code }).ToList());
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                    throw new ArgumentNullException(nameof(model));
            // The lambda names MarkAsRead as the toolbar action, the button needs multiple
            // selected rows, and SetClientFunction routes the click to the client-side modal
            // instead of calling the action directly; the custom action is added before the base
            // actions.
            model.AddToolBarAction(() => MarkAsRead(null, null), ActionSelectionType.Multiple, false, ControllerNamespace, ControllerName, ButtonType.Primary).SetClientFunction("braderex.moduleData[\"braderex.notification\"].instance.openModalMarkAsRead");
            base.FillActions(model);
        }
    }
}

/*
 * Returns one page of the current user's notifications as JSON and builds links to the
 * notification list views. The repository arrives as a Lazy, so it is only created when an action
 * first reads NotificationsRepo. Dispose drops the reference afterwards. The controller sits in a
 * hidden category and is fully excluded from user activity logging.
 */
using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;

namespace ALRIMEX.Web.Main.Controllers
{
    [ControllerTaskCategoryAttribute(typeof(MiroLin.Web.Modularity.HiddenCategory))]
    [IgnoreActivityLog(MiroLin.Tech.BL.Logging.UserActivity.IgnoreLogLevel.FullIgnore)]
    public class NotificationsController : MiroLin.Web.Controllers.BaseController.IxnedorBaseController
    {
        private Lazy<INotificationRepository> _notifsRepo;
        public INotificationRepository NotificationsRepo => _notifsRepo.Value;

        public NotificationsController(Lazy<INotificationRepository> notifsRepository)
        {
            _notifsRepo = notifsRepository;
        }

        protected override void Dispose(bool disposing)
        {
            _notifsRepo = null;
            base.Dispose(disposing);
        }

        [ReadOnlyContext]
        public ActionResult GetLastNotificationsForUser(int take, int skip, bool includeClosed = false)
        {
            // The code is null when no user is in the session, and that null is passed to the
            // repository unchanged.
            var curUserCode = IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser?.Entity.Code;

            // The repository takes skip before take, the reverse of this action's parameter order.
            // take=20, skip=40 asks for the third page of twenty.
            var notifs = NotificationsRepo.GetUserNotifications(
                curUserCode,
                skip,
                take,
                includeClosed,
                out int totalCount
            );

            // The response shape is {ViewData: [NotificationItem...], TotalCount: n}. The entities
            // are mapped to NotificationItem before serialization, so only the mapped fields reach
            // the client.
            var jsonNotifsAndCountData = MiroLin.BL.Serialization.JSON.ToJson(
                        new {
                            ViewData = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<System.Collections.Generic.IEnumerable<MiroLin.Tech.BL.SignalR.NotificationItem>>(notifs),
                            TotalCount = totalCount
                        }
                    );

            return Content(jsonNotifsAndCountData, "application/json");
        }

        public static string GetNewNotificationsUrl()
        {
            // The trailing slash is trimmed before the query is appended, so "/x/list/" becomes
            // "/x/list?menuId=notification_my". If the link helper returns null, concatenation
            // yields just "?menuId=notification_my".
            return ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.Notifications.Notification).FullName, "/")
                ?.TrimEnd('/')
                + "?menuId=notification_my";
        }

        public static string GetNotClosedNotificationsUrl()
        {
            // Same construction as above, with the query "?filterId=1" appended instead.
            return ControllerTools.GetListTaskLink(typeof(MiroLin.Tech.BL.Notifications.Notification).FullName, "/")
                ?.TrimEnd('/')
                + "?filterId=1";
        }
    }
}

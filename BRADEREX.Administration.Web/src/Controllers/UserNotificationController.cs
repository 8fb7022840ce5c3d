/*
 * Read-only grid and card for UserNotification records keyed by long, checked against UserRights
 * and placed in HiddenCategory through ControllerTaskCategory. All actions come from the base
 * read-only controller.
 */
using System;
using BRADEREX.Administration.Web.Models.UserNotifications;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory))]
    public class UserNotificationController : BaseReadOnlyController<UserNotification, long, UserNotificationIndexModel, ConfiguredCardModel<UserNotificationVMConfigurator>, UserRights>
    {
        public UserNotificationController(Lazy<IBaseGridControllerHelper<UserNotification, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }
}

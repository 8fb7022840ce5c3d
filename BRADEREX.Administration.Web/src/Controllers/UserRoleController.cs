/*
 * Exposes user roles through the shared edit controller with no overrides. Every action, view and
 * rights check comes from BaseEditController, with the role entity serving as its own view model
 * and keyed by int.
 */
using AutoMapper;

using BRADEREX.Administration.Web.Models.UserRole;

using MiroLin.BL;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;

using System;


namespace BRADEREX.Administration.Web.Controllers
{
    public class UserRoleController : BaseEditController<UserRole, UserRole, int, UserRoleIndexModel, ConfiguredCardModel<UserRoleViewModelConfigurator>, UserRoleRights>
    {
        public UserRoleController(Lazy<IBaseEditControllerHelper<UserRole, UserRole, int>> controllerHelper)
            : base(controllerHelper)
        {


        }
    }
}

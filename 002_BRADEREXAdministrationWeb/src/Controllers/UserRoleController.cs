using AutoMapper;

using BRADEREX.Administration.Web.Models.UserRole;

using MiroLin.BL;
using MiroLin.Common.Exceptions;
using MiroLin.Projections.Parsing;
using MiroLin.Projections.SemantycModels;
using MiroLin.Projections.SemantycModels.ClientModelTemplate.Editor;
using MiroLin.Tech.BL.PerssitedConstants;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.Controllers.ControllerHelpers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Models.GridModel;
using MiroLin.Web.Models.GridModel.Columns;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;

using System;

using Utils = MiroLin.Tech.BL.Users.Utils;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// All editing is left to the base controller; the generic arguments set the index, card and
    /// rights for user roles with int keys.
    /// </summary>
    public class UserRoleController : BaseEditController<UserRole, UserRole, int, UserRoleIndexModel, ConfiguredCardModel<UserRoleViewModelConfigurator>, UserRoleRights>
    {
        public UserRoleController(Lazy<IBaseEditControllerHelper<UserRole, UserRole, int>> controllerHelper)
            : base(controllerHelper)
        {


        }
    }
}

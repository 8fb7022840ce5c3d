/*
 * Provides editing of user validators through the generic edit controller, with UserValidator as
 * entity, UserValidatorVM as view model and long keys; the class adds nothing beyond its display
 * name attribute and constructor.
 */
using System;
using BRADEREX.Administration.Web.Models.UserValidator;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Validation;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers
{
    [DisplayEntityName("UserValidators", typeof(MiroLin.Tech.BL.SR))]
    public class UserValidatorController : BaseEditController<UserValidator, UserValidatorVM, long,
        UserValidatorIndexModel, ConfiguredCardModel<UserValidatorViewModelConfigurator>, UserValidatorRights>
    {
        public UserValidatorController(Lazy<IBaseEditControllerHelper<UserValidator, UserValidatorVM, long>> controllerHelper) : base(controllerHelper) { }
    }
}

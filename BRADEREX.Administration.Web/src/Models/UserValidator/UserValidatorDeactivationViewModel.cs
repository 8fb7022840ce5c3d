/*
 * Declares the deactivation view model and its configurator for UserValidator entities keyed by
 * long, with the generic base classes supplying the behaviour.
 */
using MiroLin.Tech.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModels;
using System.Web;

namespace BRADEREX.Administration.Web.Models.UserValidator
{
    public class UserValidatorDeactivationViewModel : DeactivationMainViewModel<MiroLin.Tech.BL.Validation.UserValidator, long, UserValidatorDeactivationModel>
    {
        /// <summary>
        /// Left empty, so mapping back copies nothing onto the entity.
        /// </summary>
        public override void MapToModel()
        {

        }
    }

    public class UserValidatorDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<UserValidatorDeactivationViewModel, MiroLin.Tech.BL.Validation.UserValidator, long>
    {

    }
}

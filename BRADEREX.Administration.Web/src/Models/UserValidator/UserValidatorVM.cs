/*
 * Defines a view model that is itself a UserValidator. Initialize copies an entity's values into
 * it, and MapToModel copies them back onto Owner; both go through the shared ViewModelHelper
 * mapper and the profile's maps.
 */
using MiroLin.Tech.BL.Validation;
using AutoMapper;
using MiroLin.Web.ViewModels;
using MiroLin.BL;
using System.Web;

namespace BRADEREX.Administration.Web.Models.UserValidator
{
    public class UserValidatorVMProfile : BaseViewModelProfile<MiroLin.Tech.BL.Validation.UserValidator, UserValidatorVM>
    {
        public UserValidatorVMProfile()
        {
        }
    }

    public class UserValidatorVM : MiroLin.Tech.BL.Validation.UserValidator,
        IViewModel<MiroLin.Tech.BL.Validation.UserValidator>
    {
        public bool Default { get; set; }
        public IEntity Owner { get; set; }
        public bool WithExtenders { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as MiroLin.Tech.BL.Validation.UserValidator, this);
        }

        public void MapToModel()
        {
            // Owner must hold a UserValidator before this call; otherwise the target handed to Map
            // is null.
            ViewModelHelper.Mapper.Map(this, Owner as MiroLin.Tech.BL.Validation.UserValidator);
        }
    }
}

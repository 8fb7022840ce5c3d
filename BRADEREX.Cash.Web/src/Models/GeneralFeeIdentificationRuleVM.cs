using BRADEREX.Cash.BL.Setup;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// View model for a general fee rule. It inherits the entity, so the entity's fields bind
    /// directly, and adds the fee's flow subcategory.
    /// </summary>
    [DisplayEntityName("GeneralFeeIdentificationRule", typeof(SR))]
    public class GeneralFeeIdentificationRuleVM : GeneralFeeIdentificationRule, IViewModel<GeneralFeeIdentificationRule>
    {
        /// <summary>
        /// Filled from Fee.FlowSubcategory.Id when mapping from the entity, as set in
        /// GeneralFeeIdentificationRuleVMProfile.
        /// </summary>
        public int FlowSubcategoryId { get; set; }

        /// <summary>
        /// Владелец представления.
        /// Для декомпозированных представлений - поле будет заполняться во время инициализации представления.
        /// Для не декомпозированных представлений - вычисляемое поле.
        /// </summary>
        public IEntity Owner { get; set; }

        /// <summary>
        /// Признак, того что данная ViewModel использует в методе TryValidateModel contextHelper.Mapper.Map(model.vm, model.entity).
        /// Тем самым зануляя поля ValidationInfo.DetailsWithErrors и ValidationInfo.HasErrors.
        /// Для корректной работы, задать значение false в конструкторе наследника.
        /// <see cref="IViewModel.UseVMValidationOnModelBind"/> 
        /// </summary>                       
        public bool UseVMValidationOnModelBind { get; set; }

        /// <summary>
        /// Copies the entity's values into this view model. The argument must be a
        /// GeneralFeeIdentificationRule, because a different type is cast to null by the "as" cast.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as GeneralFeeIdentificationRule, this);
        }

        /// <summary>
        /// Writes the edited values back into Owner. Owner must be set and be a
        /// GeneralFeeIdentificationRule before this is called.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as GeneralFeeIdentificationRule);
        }

        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }
}

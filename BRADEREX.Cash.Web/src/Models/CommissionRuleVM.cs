/*
 * View model for CommissionRule that inherits the entity's members and copies values in both
 * directions through ViewModelHelper.Mapper. Initialize fills this object from an entity, and
 * MapToModel writes it back into whatever Owner holds when it is called.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    [DisplayEntityName("CommissionRule", typeof(SR))]
    public class CommissionRuleVM : CommissionRule, IViewModel<CommissionRule>
    {
        public CommissionRuleVM() { }
        /// <summary>
        /// This property is not a CommissionRule member; CommissionRuleVMProfile fills it from
        /// Commission.FlowSubcategory.Id.
        /// </summary>
        public int FlowSubcategoryId { get; set; }
        public IEntity Owner { get; set; }
        public bool Default { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; }
        public bool WithExtenders { get; set; } = true;

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as CommissionRule, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as CommissionRule);
        }
    }
}

/*
 * Extends the base CommissionRule mapping so that, when an entity is mapped to a view model,
 * FlowSubcategoryId is read from the rule's Commission.FlowSubcategory.Id.
 */
using MiroLin.Web.ViewModels;

using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models
{
    public class CommissionRuleVMProfile : BaseViewModelProfile<CommissionRule, int, CommissionRuleVM>
    {
        public CommissionRuleVMProfile()
            : base()
        {
            MapEntitytoVM
                .ForMember(e => e.FlowSubcategoryId, opt => opt.MapFrom(src => src.Commission.FlowSubcategory.Id));
        }
    }
}

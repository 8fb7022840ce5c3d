/*
 * Comparison operators for reconciliation rule conditions, stored as bytes 1 to 7 with localized
 * display names; it mirrors DependencyOperation but adds NotEqual and LIKE, so the same operator
 * has different numeric codes in the two enums, for example GreaterThan is 2 there and 3 here.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum RcnRuleOperator : byte
    {
        [Display(Name = SR.Keys_SR.RcnRuleOpator_Equal, ResourceType = typeof(SR))]
        Equal = 1,
        [Display(Name = SR.Keys_SR.RcnRuleOpator_NotEqual, ResourceType = typeof(SR))]
        NotEqual = 2,
        [Display(Name = SR.Keys_SR.RcnRuleOpator_GreaterThan, ResourceType = typeof(SR))]
        GreaterThan = 3,
        [Display(Name = SR.Keys_SR.RcnRuleOpator_LessThan, ResourceType = typeof(SR))]
        LessThan = 4,
        [Display(Name = SR.Keys_SR.RcnRuleOpator_GreaterThanOrEqual, ResourceType = typeof(SR))]
        GreaterThanOrEqual = 5,
        [Display(Name = SR.Keys_SR.RcnRuleOpator_LessThanOrEqual, ResourceType = typeof(SR))]
        LessThanOrEqual = 6,
        [Display(Name = SR.Keys_SR.RcnRuleOpator_LIKE, ResourceType = typeof(SR))]
        LIKE = 7
    }
}

/*
 * Defines the five comparison operations a rule dependency can use, each stored as a byte and
 * shown through a localized display name from the SR resources.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Values start at 1, so a zero byte matches no member.
    /// </summary>
    public enum DependencyOperation : byte
    {
        [Display(Name = SR.Keys_SR.RcnRuleDependencyOperation_Equal, ResourceType = typeof(SR))]
        Equal = 1,
        [Display(Name = SR.Keys_SR.RcnRuleDependencyOperation_GreaterThan, ResourceType = typeof(SR))]
        GreaterThan = 2,
        [Display(Name = SR.Keys_SR.RcnRuleDependencyOperation_LessThan, ResourceType = typeof(SR))]
        LessThan = 3,
        [Display(Name = SR.Keys_SR.RcnRuleDependencyOperation_GreaterThanOrEqual, ResourceType = typeof(SR))]
        GreaterThanOrEqual = 4,
        [Display(Name = SR.Keys_SR.RcnRuleDependencyOperation_LessThanOrEqual, ResourceType = typeof(SR))]
        LessThanOrEqual = 5
    }
}

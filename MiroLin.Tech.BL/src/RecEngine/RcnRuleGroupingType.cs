/*
 * Lists the grouping kinds for a reconciliation rule, each with a caption looked up in SR by its
 * Display key.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Implicit values start at 0: One 0, Group 1, Exact 2.
    /// </summary>
    public enum RcnRuleGroupingType : byte
    {
        [Display(Name = SR.Keys_SR.RcnRuleGroupingType_One, ResourceType = typeof(SR))]
        One,
        /// <summary>
        /// Inserting a member here would shift the implicit value of Exact.
        /// </summary>
        [Display(Name = SR.Keys_SR.RcnRuleGroupingType_Group, ResourceType = typeof(SR))]
        Group,
        [Display(Name = SR.Keys_SR.RcnRuleGroupingType_Exact, ResourceType = typeof(SR))]
        Exact
    }
}

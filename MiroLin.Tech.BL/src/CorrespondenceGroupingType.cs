/*
 * Byte-backed grouping modes for correspondence rules, with display names taken from SR resource
 * keys.
 */
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL
{
    /// <summary>
    /// Группировка.
    /// </summary>
    public enum CorrespondenceGroupingType : byte
    {
        /// <summary>
        /// Одним платежом.
        /// </summary>
        [Display(Name = "RcnRuleGroupingType_One", ResourceType = typeof(SR))]
        One,

        /// <summary>
        /// Группами.
        /// </summary>
        [Display(Name = "RcnRuleGroupingType_Group", ResourceType = typeof(SR))]
        Group,
        /// <summary>
        /// Exact is implicitly 2; the values follow declaration order, so reordering the members
        /// changes their numeric values.
        /// </summary>
        [Display(Name = "RcnRuleGroupingType_Exact", ResourceType = typeof(SR))]
        Exact,
    }
}

/*
 * Kinds of reconciliation result, stored as bytes 0 to 3 with localized names, plus an extension
 * that separates made results from propositions.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum RcnType : byte
    {
        [Display(Name = SR.Keys_SR.Reconciliation, ResourceType = typeof(SR))]
        Reconciliation = 0,
        [Display(Name = SR.Keys_SR.Cancellation, ResourceType = typeof(SR))]
        Cancellation = 1,
        [Display(Name = SR.Keys_SR.ReconProposition, ResourceType = typeof(SR))]
        ReconProposition = 2,
        [Display(Name = SR.Keys_SR.CancellProposition, ResourceType = typeof(SR))]
        CancellProposition = 3
    }
}

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Under this numbering IsRcnOrCancelResult returns true for 0 and 1, false for 2 and 3, and
    /// false for any value outside the enum.
    /// </summary>
    public static class RcnTypeExtensions
    {
        /// <summary>A reconciliation or a cancellation made, not a proposition.</summary>
        public static bool IsRcnOrCancelResult(this RcnType type) => type == RcnType.Reconciliation || type == RcnType.Cancellation;
    }
}

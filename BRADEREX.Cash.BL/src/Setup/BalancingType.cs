using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Which determine the balancing mechanism
/// </summary>
public enum BalancingType : byte
{
    /// <summary>
    /// Difference between transferred entity's amount and balance - to be retain
    /// </summary>
    [Display(Name = nameof(SR.BalancingTolerance), ResourceType = typeof(SR))]
    BalancingTolerance,

    /// <summary>
    /// Balance to retain after each transfer
    /// </summary>
    [Display(Name = nameof(SR.BalanceToRetain), ResourceType = typeof(SR))]
    BalanceToRetain
}

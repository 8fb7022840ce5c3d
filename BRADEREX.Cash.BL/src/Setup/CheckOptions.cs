using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Notification of options
/// </summary>
public enum CheckOptions : byte
{
    /// <summary>
    /// Amounts alignment
    /// </summary>
    [Display(Name = nameof(SR.AmountsAlignment), ResourceType = typeof(SR))]
    Align = 0,

    /// <summary>
    /// Round amount
    /// </summary>
    [Display(Name = nameof(SR.Round), ResourceType = typeof(SR))]
    Round = 1,

    /// <summary>
    /// Minimum transfer amounts
    /// </summary>
    [Display(Name = nameof(SR.MinimumTransferAmounts), ResourceType = typeof(SR))]
    Compare = 2
}

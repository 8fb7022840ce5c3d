#region Usings

using System.ComponentModel.DataAnnotations;

#endregion

namespace BRADEREX.Cash.BL.Reporting.Filters;
/// <summary>
/// Defines the behavior of cash balance provider
/// </summary>
public enum CashBalanceType : byte
{
    /// <summary>
    /// Get flows only from treasury registry
    /// </summary>
    [Display(Name = nameof(SR.Treasury), ResourceType = typeof(SR))]
    Treasury,
    /// <summary>
    /// Get flows both from treasury registry and from operation flows registry
    /// </summary>
    [Display(Name = nameof(SR.EstimatedTreasury), ResourceType = typeof(SR))]
    EstimatedTreasury
}

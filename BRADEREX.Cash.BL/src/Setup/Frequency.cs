using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Frequency retrieval review
/// </summary>
public enum Frequency : byte
{
    /// <summary>
    /// Monthly
    /// </summary>
    [Display(Name = nameof(SR.Monthly), ResourceType = typeof(SR))]
    Monthly = 0,
    /// <summary>
    /// Quarterly
    /// </summary>
    [Display(Name = nameof(SR.Quarterly), ResourceType = typeof(SR))]
    Quarterly = 1,
    /// <summary>
    /// Biannually
    /// </summary>
    [Display(Name = nameof(SR.Biannually), ResourceType = typeof(SR))]
    Biannually = 2
}

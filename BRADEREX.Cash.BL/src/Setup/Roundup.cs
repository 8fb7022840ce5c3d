using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Rounding
/// </summary>
public enum Roundup : byte
{
    /// <summary>
    /// Up to cent
    /// </summary>
    [Display(Name = nameof(SR.Cent), ResourceType = typeof(SR))]
    Cent,
    /// <summary>
    /// Up to unit
    /// </summary>
    [Display(Name = nameof(SR.Unit), ResourceType = typeof(SR))]
    Unit,
    /// <summary>
    /// Up to ten
    /// </summary>
    [Display(Name = nameof(SR.Tens), ResourceType = typeof(SR))]
    Tens,
    /// <summary>
    /// Up to hundred
    /// </summary>
    [Display(Name = nameof(SR.Hundreds), ResourceType = typeof(SR))]
    Hundreds,
    /// <summary>
    /// To the nearest thousand
    /// </summary>
    [Display(Name = nameof(SR.Thousands), ResourceType = typeof(SR))]
    Thousands,
    /// <summary>
    /// To the nearest million
    /// </summary>
    [Display(Name = nameof(SR.Millions), ResourceType = typeof(SR))]
    Millions
}

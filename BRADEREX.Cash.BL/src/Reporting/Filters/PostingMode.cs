using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Define how the commission flows should be posted: totalized with the premium (TBAA: Total Bank Account Analysis) or separated
/// </summary>
public enum PostingMode : byte
{
    /// <summary>
    /// TBAA posts commission flows totalled with the premium; Separated posts them as their own
    /// flows.
    /// </summary>
    [Display(Name = nameof(SR.TBAA), ResourceType = typeof(SR))]
    TBAA,

    [Display(Name = nameof(SR.SeparatedPremiums), ResourceType = typeof(SR))]
    Separated,
}

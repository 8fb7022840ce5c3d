/*
 * Declares the byte-backed subperiod lengths for report filters, each labelled from SR resources.
 * None is zero, so an unset subperiod field means no subperiod.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Specify the length of subperiodj
/// </summary>
public enum SubPeriod : byte
{
    [Display(Name = nameof(SR.None), ResourceType = typeof(SR))]
    None,

    [Display(Name = nameof(SR.Month), ResourceType = typeof(SR))]
    Month,

    [Display(Name = nameof(SR.Quarter), ResourceType = typeof(SR))]
    Quater,

    [Display(Name = nameof(SR.SixMonths), ResourceType = typeof(SR))]
    SixMonth,

    [Display(Name = nameof(SR.Year), ResourceType = typeof(SR))]
    Year,
}

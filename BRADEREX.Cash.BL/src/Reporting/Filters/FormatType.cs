using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Format type for report
/// </summary>
public enum FormatType : byte
{
    /// <summary>
    /// Format type is standard
    /// </summary>
    [Display(Name = nameof(SR.FormatType_Standard), ResourceType = typeof(SR))]
    Standard,
    /// <summary>
    /// Format type is with accured gain/loss
    /// </summary>
    [Display(Name = nameof(SR.FormatType_Accrued), ResourceType = typeof(SR))]
    Accrued,
    /// <summary>
    /// Format type is with detailed view
    /// </summary>
    [Display(Name = nameof(SR.FormatType_Detailed), ResourceType = typeof(SR))]
    Detailed
}

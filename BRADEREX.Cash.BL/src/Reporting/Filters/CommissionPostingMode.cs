using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// How the commissions are shown in the bank account analysis: as one total or one entry per commission.
/// </summary>
public enum CommissionPostingMode : byte
{
    [Display(Name = nameof(SR.Totalized), ResourceType = typeof(SR))]
    Totalized,

    [Display(Name = nameof(SR.Separated), ResourceType = typeof(SR))]
    Separated,
}

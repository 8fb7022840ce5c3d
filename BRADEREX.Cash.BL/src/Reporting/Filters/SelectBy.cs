using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Specify if we need that user selects accounts or banks for report
/// </summary>
public enum SelectBy : byte
{
    /// <summary>
    /// Values follow declaration order starting at zero; inserting a member shifts every later
    /// stored value.
    /// </summary>
    [Display(Name = nameof(SR.Accounts), ResourceType = typeof(SR))]
    Accounts,

    [Display(Name = nameof(SR.Banks), ResourceType = typeof(SR))]
    Banks,

    [Display(Name = nameof(SR.Companies), ResourceType = typeof(SR))]
    Companies,

    [Display(Name = nameof(SR.Currencies), ResourceType = typeof(SR))]
    Currencies
}

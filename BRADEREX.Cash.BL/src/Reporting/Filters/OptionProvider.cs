using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Option provider which he uses to select parameters for report
/// </summary>
public enum OptionProvider : byte
{
    /// <summary>
    /// To select parameters for report without linking with existing contracts
    /// </summary>
    [Display(Name = nameof(SR.OptionProvider_Standard), ResourceType = typeof(SR))]
    Standard,
    /// <summary>
    /// To select parameters for reports and link parameters to existing contracts
    /// </summary>
    [Display(Name = nameof(SR.OptionProvider_InRelationToContract), ResourceType = typeof(SR))]
    InRelationToContract,
}

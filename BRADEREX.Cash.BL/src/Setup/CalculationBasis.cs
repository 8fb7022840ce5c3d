using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Whether calculations for such fees will be calculated relative to 360 days или 365 days or other
/// </summary>
public enum CalculationBasis : byte
{
    /// <summary>
    /// 360 calculation basis
    /// </summary>
    [Display(Name = nameof(SR.CalculationBasisEnumBasis360), ResourceType = typeof(SR))]
    Basis360,
    /// <summary>
    /// 365 calculation basis
    /// </summary>
    [Display(Name = nameof(SR.CalculationBasisEnumBasis365), ResourceType = typeof(SR))]
    Basis365,
    /// <summary>
    /// define number of number of days relative to 360 days or 365 days
    /// </summary>
    [Display(Name = nameof(SR.CalculationBasisEnumBasisCustom), ResourceType = typeof(SR))]
    BasisCustom
}

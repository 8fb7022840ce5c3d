using BRADEREX.GeneralSetup.BL;
using System.ComponentModel.DataAnnotations;
namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Periodicity
/// </summary>
public enum Periodicity : byte
{
    /// <summary>
    /// Одномесячное
    /// </summary>
    [Display(Name = nameof(SR.Month), ResourceType = typeof(SR))]
    Month = 0,

    /// <summary>
    /// Трехмесячное
    /// </summary>
    [Display(Name = nameof(SR.Quarter), ResourceType = typeof(SR))]
    Quarter = 1,

    /// <summary>
    /// Полугодовое
    /// </summary>
    [Display(Name = nameof(SR.SixMonths), ResourceType = typeof(SR))]
    SixMonths = 2,

    /// <summary>
    /// Годовое
    /// </summary>
    [Display(Name = nameof(SR.Year), ResourceType = typeof(SR))]
    Year = 3
}

using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Тип процентной ставки (комиссии)
/// </summary>
public enum FeeCalculationType : byte
{
    /// <summary>
    /// Уровень
    /// </summary>
    [Display(Name = nameof(SR.FeeLevel), ResourceType = typeof(SR))]
    Level,
    /// <summary>
    /// Ступенька
    /// </summary>
    [Display(Name = nameof(SR.FeeStep), ResourceType = typeof(SR))]
    Step
}

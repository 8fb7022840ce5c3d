using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Тип комиссии
/// </summary>
public enum CommissionFeeType
{
    /// <summary>
    /// Номер
    /// </summary>
    [Display(Name = nameof(SR.Number), ResourceType = typeof(SR))]
    Number,
    /// <summary>
    /// Cума коммиссии
    /// </summary>
    [Display(Name = nameof(SR.CommissionAmount), ResourceType = typeof(SR))]
    Amount
}

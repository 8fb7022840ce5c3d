using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Тип остатка(стандартный или средний) при отрицательном балансе - переменная @Balance.
/// </summary>
public enum NotUsedFeeBalancesType : byte
{
    /// <summary>
    /// Стандартный
    /// </summary>
    [Display(Name = nameof(SR.Standard), ResourceType = typeof(SR))]
    Standard,
    /// <summary>
    /// Средний
    /// </summary>
    [Display(Name = nameof(SR.Average), ResourceType = typeof(SR))]
    Average
}

using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Определяет как определять сумму неиспользованного овердрафта
/// </summary>
public enum DebitAmountProvider : byte
{
    /// <summary>
    /// Автоматически вычислить как разницу между оверрафтным лимитом и отрицательным лимитом отзыва средств
    /// ( для счетов в стратегии "Овердрафт" и "Кредит" )
    /// </summary>
    [Display(Name = nameof(SR.Custom), ResourceType = typeof(SR))]
    Custom,

    /// <summary>
    /// Из полученный в системе остатков.(для счетов в стратегии "Только Дебет")
    /// </summary>
    [Display(Name = nameof(SR.FromAuthorizationLimit), ResourceType = typeof(SR))]
    AuthorizationLimit
}

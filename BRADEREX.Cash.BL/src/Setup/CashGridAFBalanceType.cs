using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Values are explicit; the delta and percentage kinds compare period k against period k-1, and the
/// percentage kinds divide by the period k-1 value, which can be zero.
/// </summary>
public enum CashGridAFBalanceType : byte
{
    /// <summary>
    /// Прогноз
    /// </summary>
    [Display(Name = nameof(SR.AFBalanceTypeForecast), ResourceType = typeof(SR))]
    Forecast = 0,
    /// <summary>
    /// Факт
    /// </summary>
    [Display(Name = nameof(SR.AFBalanceTypeActual), ResourceType = typeof(SR))]
    Actual = 1,
    /// <summary>
    /// Факт(k) - Прогноз(k-1)
    /// </summary>
    [Display(Name = nameof(SR.AFBalanceTypeDeltaFA), ResourceType = typeof(SR))]
    DeltaFA = 2,
    /// <summary>
    /// Прогноз(k) - Факта(k-1)
    /// </summary>
    [Display(Name = nameof(SR.AFBalanceTypeDeltaAF), ResourceType = typeof(SR))]
    DeltaAF = 3,
    /// <summary>
    /// (Факт(k) - Прогноз(k-1)) / Прогноз(k-1)
    /// </summary>
    [Display(Name = nameof(SR.AFBalanceTypeDeltaFApct), ResourceType = typeof(SR))]
    DeltaFApct = 4,
    /// <summary>
    /// (Прогноз(k) - Факта(k-1)) / Факта(k-1)
    /// </summary>
    [Display(Name = nameof(SR.AFBalanceTypeDeltaAFpct), ResourceType = typeof(SR))]
    DeltaAFpct = 5
}

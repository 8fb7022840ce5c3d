using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Определение типа Cash Point
/// </summary>
public enum CashGridType : byte
{
    /// <summary>
    /// Explicit values: Flow is 0 and Budget is 1; keep them stable for stored settings.
    /// </summary>
    [Display(Name = nameof(SR.Flow), ResourceType = typeof(SR))]
    Flow = 0,

    /// <summary>
    /// Прогноз движения средств
    /// </summary>
    [Display(Name = nameof(SR.Budget), ResourceType = typeof(SR))]
    Budget = 1
}

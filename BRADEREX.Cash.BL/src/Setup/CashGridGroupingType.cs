using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Группировка строк таблицы по типу Сash Point
/// </summary>
public enum CashGridGroupingType : byte
{
    /// <summary>
    /// Группировка по типу флоу транзакции
    /// </summary>
    [Display(Name = nameof(SR.FlowSubcategory), ResourceType = typeof(SR))]
    SubCategory,
    /// <summary>
    /// Группировка по Статусу транзакции
    /// </summary>
    [Display(Name = nameof(SR.Status), ResourceType = typeof(SR))]
    Status,
    /// <summary>
    /// Группировка по Классификационному коду транзакции
    /// </summary>
    [Display(Name = nameof(SR.Code), ResourceType = typeof(SR))]
    Code
}

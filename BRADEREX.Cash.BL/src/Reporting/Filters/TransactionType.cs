using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Data retrieval type
/// </summary>
public enum TransactionType : byte
{
    /// <summary>
    /// Activities recorded as Strike date
    /// </summary>
    [Display(Name = nameof(SR.TransactionType_Actual), ResourceType = typeof(SR))]
    Actual,
    /// <summary>
    /// All Transaction are taken according to their settlement date
    /// </summary>
    [Display(Name = nameof(SR.TransactionType_All), ResourceType = typeof(SR))]
    All,
}

using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Peculiarities of owner fees of account
/// </summary>
public enum AccountFeeAnalysis
{
    /// <summary>
    /// Transaction date
    /// </summary>
    [Display(Name = nameof(SR.Transaction), ResourceType = typeof(SR))]
    TrxDate,

    /// <summary>
    /// Value date
    /// </summary>
    [Display(Name = nameof(SR.Value), ResourceType = typeof(SR))]
    ValueDate
}

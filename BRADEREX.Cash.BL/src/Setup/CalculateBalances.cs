using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// How to calculate the balances for interest and charges
/// </summary>
public enum CalculateBalances : byte
{
    /// <summary>
    /// Daily
    /// </summary>
    [Display(Name = nameof(SR.Daily), ResourceType = typeof(SR))]
    Daily,
    /// <summary>
    ///  Average of number of debit days
    /// </summary>
    [Display(Name = nameof(SR.AvrgOfNmbr), ResourceType = typeof(SR))]
    AvrgOfNmbr,
    /// <summary>
    /// Balance average
    /// </summary>
    [Display(Name = nameof(SR.BalAvrg), ResourceType = typeof(SR))]
    BalAvrg
}

#region Usings

using System.ComponentModel.DataAnnotations;

#endregion

namespace BRADEREX.Cash.BL.Reporting.Filters;

public enum BankBalanceProvider : byte
{
    /// <summary>
    /// Final Balance of File(s)
    /// </summary>
    [Display(Name = nameof(SR.FileFinalBalance), ResourceType = typeof(SR))]
    FileFinalBalance,
    /// <summary>
    /// Calculated Balance
    /// </summary>
    [Display(Name = nameof(SR.CalculatedBalance), ResourceType = typeof(SR))]
    CalculatedBalance
}

using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Values are explicit; the two delta kinds are the same difference taken in opposite directions.
/// </summary>
public enum CashGridBalanceType : byte
{
    /// <summary>
    /// Баланс(касса)
    /// </summary>
    [Display(Name = nameof(SR.CPWBalanceTypeCash), ResourceType = typeof(SR))]
    Cash = 0,
    /// <summary>
    /// Баланс(банк)
    /// </summary>
    [Display(Name = nameof(SR.CPWBalanceTypeBank), ResourceType = typeof(SR))]
    Bank = 1,
    /// <summary>
    /// Счет(банк) - Сч(касса)
    /// </summary>
    [Display(Name = nameof(SR.CPWBalanceTypeDeltaCfBnk), ResourceType = typeof(SR))]
    DeltaCfBnk = 2,
    /// <summary>
    /// Сч(касса) - Сч(банк)
    /// </summary>
    [Display(Name = nameof(SR.CPWBalanceTypeDeltaBnkCf), ResourceType = typeof(SR))]
    DeltaBnkCf = 3
}

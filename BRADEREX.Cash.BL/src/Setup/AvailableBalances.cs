using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Которое определят алгоритм расчета остатка на счете
/// </summary>
public enum AvailableBalances : byte
{
    /// <summary>
    /// Standard computed booked balances
    /// </summary>
    [Display(Name = nameof(SR.Standard), ResourceType = typeof(SR))]
    Standard,
    /// <summary>
    /// The bank sent available and booked balances
    /// </summary>
    [Display(Name = nameof(SR.Bank), ResourceType = typeof(SR))]
    Bank
}

using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Flags enum: values combine bitwise, so Available | NotAvailable equals 3; no zero member exists.
/// </summary>
[System.Flags]
public enum BankBalanceAvailability : byte
{
    /// <summary>
    /// Closing balance type attribute is available - (ac. CL+)
    /// </summary>
    [Display(Name = nameof(SR.Available), ResourceType = typeof(SR))]
    Available = 1,
    /// <summary>
    /// Closing balance type attribute is not available; CL+ is calculated within the system
    /// </summary>
    [Display(Name = nameof(SR.NotAvailable), ResourceType = typeof(SR))]
    NotAvailable = 2
}

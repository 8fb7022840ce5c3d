using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Setup;
/// <summary>
/// Choose one or both transaction matching type
/// </summary>
[ClassId("3FB91397-0845-497D-8566-02AED7C1E07F")]
[System.Flags]
public enum CashDiscrepancyApplicability : byte
{
    /// <summary>
    /// Automatic transaction matching
    /// </summary>
    [Display(Name = nameof(SR.Automatic), ResourceType = typeof(SR))]
    Automatic = 1,

    /// <summary>
    /// Manual transaction matching
    /// </summary>
    [Display(Name = nameof(SR.Manual), ResourceType = typeof(SR))]
    ManualRec = 2,
}

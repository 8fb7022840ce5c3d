/*
 * Defines byte-backed posting settings with localized names: whether reversed amounts are posted
 * as negative values or with the direction inverted, and which date-continuity rule applies to
 * balances.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Represents what do with reverse amounts during posting process
    /// </summary>
    public enum ReversAmountsPost : byte { [Display(Name = "ReversAmountsPostNegative", ResourceType = typeof(SR))] Negative = 0, [Display(Name = "ReversAmountsPostInvertDirection", ResourceType = typeof(SR))] InvertDirection }

    /// <summary>
    /// Values are set explicitly from None at 0 to EqualOnly at 3, so stored bytes keep their
    /// meaning if members are reordered.
    /// </summary>
    public enum BalancesDatesContinuityCheck : byte
    {
        [Display(Name = "BalancesDatesContinuityCheckNone", ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = "BalancesDatesContinuityCheckLaterOrEqual", ResourceType = typeof(SR))]
        LaterOrEqual = 1,
        [Display(Name = "BalancesDatesContinuityCheckLaterOnly", ResourceType = typeof(SR))]
        LaterOnly = 2,
        [Display(Name = "BalancesDatesContinuityCheckEqualOnly", ResourceType = typeof(SR))]
        EqualOnly = 3
    }
}

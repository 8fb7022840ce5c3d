/*
 * Byte-backed cash flow status stored as 0 to 2, each displayed through an SR resource referenced
 * with nameof, so renaming that resource breaks this file's build.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data
{
    public enum CashFlowStatus : byte
    {
        [Display(Name = nameof(SR.CashFlowStatus_Original), ResourceType = typeof(SR))]
        Original = 0,

        [Display(Name = nameof(SR.CashFlowStatus_Confirmed), ResourceType = typeof(SR))]
        Confirmed = 1,

        [Display(Name = nameof(SR.CashFlowStatus_Actual), ResourceType = typeof(SR))]
        Actual = 2
    }
}

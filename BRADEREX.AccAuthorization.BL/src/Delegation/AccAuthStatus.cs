/*
 * Defines the byte-backed lifecycle states of a delegation, each with a Display attribute that
 * supplies its label.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using FastEnumUtility;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    public enum AccAuthStatus : byte
    {
        [Display(Name = "Submitted", ResourceType = typeof(SR))]
        Submitted = 0,
        [Display(Name = "PreValidated", ResourceType = typeof(SR))]
        PreValidated = 1,
        [Display(Name = "Validated", ResourceType = typeof(SR))]
        Validated = 2,
        [Display(Name = "Cancelled", ResourceType = typeof(SR))]
        Cancelled = 4,
    }
}

/*
 * Byte-backed commission setup states stored as 0 to 2, whose display names are looked up by name
 * in the SR resources.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public enum CommissionSetup : byte
    {
        [Display(Name = "NotCommunicated", ResourceType = typeof(SR))]
        NotCommunicated = 0,

        [Display(Name = "Exempted", ResourceType = typeof(SR))]
        Exempted = 1,

        [Display(Name = "NotExempted", ResourceType = typeof(SR))]
        NotExempted = 2
    }
}

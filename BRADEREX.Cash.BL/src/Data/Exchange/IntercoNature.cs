/*
 * Defines the byte-backed IntercoNature values None, Mirroring and Mirrored, each with a localized
 * Display name.
 */
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    public enum IntercoNature : byte
    {
        [Display(Name = "None", ResourceType = typeof (SR))]
        None = 0,
        [Display(Name = "Mirroring", ResourceType = typeof (SR))]
        Mirroring = 1,
        [Display(Name = "Mirrored", ResourceType = typeof (SR))]
        Mirrored = 2
    };
}

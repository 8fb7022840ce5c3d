/*
 * Which side of a string to trim, as bytes 1 to 3 with localized names; Both equals Left | Right
 * numerically.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum StrTrimOption : byte
    {
        [Display(Name = SR.Keys_SR.Left, ResourceType = typeof(SR))]
        Left = 1,
        [Display(Name = SR.Keys_SR.Right, ResourceType = typeof(SR))]
        Right = 2,
        [Display(Name = SR.Keys_SR.Both, ResourceType = typeof(SR))]
        Both = 3
    }
}

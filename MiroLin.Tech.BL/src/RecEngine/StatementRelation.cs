/*
 * Lists the statement relation kinds, each captioned from SR through its Display key, with values
 * fixed explicitly from 0 to 2.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// 0 Explicit is the default for unset values.
    /// </summary>
    public enum StatementRelation : byte
    {
        [Display(Name = SR.Keys_SR.Explicit, ResourceType = typeof(SR))]
        Explicit = 0,
        [Display(Name = SR.Keys_SR.Paramaters, ResourceType = typeof(SR))]
        Paramaters = 1,
        [Display(Name = SR.Keys_SR.UseSetup, ResourceType = typeof(SR))]
        UseSetup = 2
    }
}

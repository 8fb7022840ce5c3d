/*
 * Return value kinds as bytes from 1 with localized names; Decimal is labelled with the Numeric
 * key and DateTime with the Date key.
 */
using MiroLin.BL.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum ReturnType : byte
    {
        [Display(Name = SR.Keys_SR.String, ResourceType = typeof(SR))]
        String = 1,
        [Display(Name = SR.Keys_SR.Numeric, ResourceType = typeof(SR))]
        Decimal = 2,
        [Display(Name = SR.Keys_SR.Date, ResourceType = typeof(SR))]
        DateTime = 3,
        [Display(Name = SR.Keys_SR.Boolean, ResourceType = typeof(SR))]
        Boolean = 4
    }
}

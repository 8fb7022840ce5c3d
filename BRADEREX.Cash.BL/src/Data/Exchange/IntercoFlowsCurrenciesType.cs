/*
 * Defines which currencies interco flows use: the initial currency, the countervalue (member
 * Cntrv) or both, stored in a byte with localized names.
 */
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    public enum IntercoFlowsCurrenciesType : byte
    {
        [Display(Name = "Initial", ResourceType = typeof(SR))]
        Initial = 0,
        [Display(Name = "Countervalue", ResourceType = typeof (SR))]
        Cntrv = 1,
        [Display(Name = "Both", ResourceType = typeof (SR))]
        Both = 2
    };
}

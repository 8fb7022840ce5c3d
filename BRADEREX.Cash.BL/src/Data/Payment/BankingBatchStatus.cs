/*
 * Defines the byte-backed status of a banking batch with localized names. None is 3 rather than 0,
 * so a field left at its default value reads as Error.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public enum BankingBatchStatus : byte
    {
        [Display(Name = "Error", ResourceType = typeof (SR))]
        Error = 0,
        [Display(Name = "Sent", ResourceType = typeof(SR))]
        Sent = 1,
        [Display(Name = "Generated", ResourceType = typeof (SR))]
        Generated = 2,
        [Display(Name = "None", ResourceType = typeof(SR))]
        None = 3
    

    }
}

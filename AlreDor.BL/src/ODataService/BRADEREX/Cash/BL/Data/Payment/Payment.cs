/*
 * Byte-backed enums for banking batch states and send-rights settings, each tied to its OData
 * name.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment {

    /// <summary>
    /// Error is 0, so a default-initialized field of this type reads as Error, not as Generated or
    /// Sent.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BankingBatchStatus")]
    public enum BankingBatchStatus : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Error")]
        Error = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Sent")]
        Sent = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Generated")]
        Generated = 2,
    }


    [global::Microsoft.OData.Client.OriginalNameAttribute("SendRights")]
    public enum SendRights : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("AllAuthorized")]
        AllAuthorized = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("NotAuthorNotChecker")]
        NotAuthorNotChecker = 1,
    }
}

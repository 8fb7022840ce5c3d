/*
 * A flags set of cash transaction categories on the single bits 1, 2 and 4. For example, Balancing
 * | Payment is 5, and 0, which has no named member, prints as "0".
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction {

    [global::System.Flags]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashTransactionCategory")]
    public enum CashTransactionCategory : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Balancing")]
        Balancing = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Intercompany")]
        Intercompany = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Payment")]
        Payment = 4,
    }
}

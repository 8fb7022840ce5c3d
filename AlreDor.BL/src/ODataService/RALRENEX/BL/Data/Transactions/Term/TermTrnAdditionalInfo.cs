/*
 * Maps the service type TermTrnAdditionalInfo to a client class that adds nothing to its base.
 */
namespace AlreDor.BL.ODataService.RALRENEX.BL.Data.Transactions.Term
{
    [global::Microsoft.OData.Client.OriginalNameAttribute("TermTrnAdditionalInfo")]
    public class TermTrnAdditionalInfo : global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Transaction.TransactionAdditionalInfo
    {
    }
}

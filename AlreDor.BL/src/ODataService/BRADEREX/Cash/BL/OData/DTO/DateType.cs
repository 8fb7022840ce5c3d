/*
 * Int-based date type choice, with Value 0 and Transaction 1, the same numbers as the byte-based
 * CashDateType.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.OData.DTO {

    [global::Microsoft.OData.Client.OriginalNameAttribute("DateType")]
    public enum DateType {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Value")]
        Value = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Transaction")]
        Transaction = 1,
    }
}

/*
 * Byte-backed enums for cash balances, flow statuses and statement origins, each mapped to the
 * OData service's names through OriginalNameAttribute.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data {

    /// <summary>
    /// TransTp is 0 and ValueTp 1, the reverse of CashDateType, where Value is 0, so a numeric cast
    /// between the two swaps them.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalTypeCashBnk")]
    public enum BalTypeCashBnk : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("TransTp")]
        TransTp = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueTp")]
        ValueTp = 1,
    }


    /// <summary>
    /// Transaction-based and value-based members alternate: even values start with Trans and odd
    /// ones with Value, so TransBudget is 2 and ValueBudget 3.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalTypeCashCf")]
    public enum BalTypeCashCf : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("TransFlow")]
        TransFlow = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueFlow")]
        ValueFlow = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("TransBudget")]
        TransBudget = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueBudget")]
        ValueBudget = 3,
    }


    /// <summary>
    /// Plain ordinals from 0 to 2 with no Flags attribute, so combining them yields numbers no
    /// member names, such as Confirmed | Actual = 3.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashFlowStatus")]
    public enum CashFlowStatus : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Original")]
        Original = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Confirmed")]
        Confirmed = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Actual")]
        Actual = 2,
    }


    /// <summary>
    /// Ten origins are numbered 0 to 9 with no gaps, well inside byte range; a stored 10 or more
    /// casts without error but names no member.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("StatementOriginCash")]
    public enum StatementOriginCash : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Imported")]
        Imported = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedEdtMisc")]
        ImportedEdtMisc = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedEdtAmount")]
        ImportedEdtAmount = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ManualCreated")]
        ManualCreated = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Balancing")]
        Balancing = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("InitialOrCorrection")]
        InitialOrCorrection = 5,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ReconciliationCreated")]
        ReconciliationCreated = 6,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ZBA")]
        ZBA = 7,

        [global::Microsoft.OData.Client.OriginalNameAttribute("AutomaticBalancing")]
        AutomaticBalancing = 8,

        [global::Microsoft.OData.Client.OriginalNameAttribute("IntercoPayment")]
        IntercoPayment = 9,
    }
}

/*
 * General setup enums for basis, directions and lock state, mostly byte-backed, each mapped to its
 * OData service name.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL {

    /// <summary>
    /// Year is 0 and Month 1, so the default basis is Year.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Basis")]
    public enum Basis : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Year")]
        Year = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Month")]
        Month = 1,
    }


    [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCategoryDirection")]
    public enum BudgetCategoryDirection : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Credit")]
        Credit = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Debit")]
        Debit = 1,
    }

    /// <summary>
    /// Int-based because no underlying type is declared, unlike the byte enums around it; Unlocked
    /// is 0 and is the default.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("LockStateEnum")]
    public enum LockStateEnum {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Unlocked")]
        Unlocked = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Locked")]
        Locked = 1,
    }


    /// <summary>
    /// Uses the same numbers as BudgetCategoryDirection and TrxDirection: Credit is 0 and Debit 1.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RateDirection")]
    public enum RateDirection : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Credit")]
        Credit = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Debit")]
        Debit = 1,
    }


    /// <summary>
    /// Adds Undefined = 2 to the Credit 0 / Debit 1 pair, so casting a TrxDirection to
    /// RateDirection can yield a value no RateDirection member names.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TrxDirection")]
    public enum TrxDirection : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Credit")]
        Credit = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Debit")]
        Debit = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Undefined")]
        Undefined = 2,
    }
}

/*
 * Byte-backed enums for reporting filters: balance source, balance type, format, grouping, option
 * source, selection basis, sub-period and transaction scope. Each member's OriginalNameAttribute
 * gives the name the OData client uses on the wire.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.Filters {

    /// <summary>
    /// FileFinalBalance is 0, so it is what an unset field of this type holds.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BankBalanceProvider")]
    public enum BankBalanceProvider : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("FileFinalBalance")]
        FileFinalBalance = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("CalculatedBalance")]
        CalculatedBalance = 1,
    }


    /// <summary>
    /// Treasury is 0 and EstimatedTreasury 1, so the default is Treasury.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBalanceType")]
    public enum CashBalanceType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Treasury")]
        Treasury = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("EstimatedTreasury")]
        EstimatedTreasury = 1,
    }


    /// <summary>
    /// Three formats numbered 0 to 2 with no Flags attribute, so a field holds only one of them at
    /// a time.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FormatType")]
    public enum FormatType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Standard")]
        Standard = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Accrued")]
        Accrued = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Detailed")]
        Detailed = 2,
    }


    /// <summary>
    /// Account is 0, Entity 1 and Total 2, so a default field groups by Account.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("GroupingType")]
    public enum GroupingType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        Account = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Entity")]
        Entity = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Total")]
        Total = 2,
    }


    [global::Microsoft.OData.Client.OriginalNameAttribute("OptionProvider")]
    public enum OptionProvider : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Standard")]
        Standard = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("InRelationToContract")]
        InRelationToContract = 1,
    }


    /// <summary>
    /// Selection bases run from Accounts (0) to Currencies (3). There is no Flags attribute, so
    /// Banks | Companies gives 3, which reads as Currencies.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("SelectBy")]
    public enum SelectBy : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        Accounts = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Banks")]
        Banks = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Companies")]
        Companies = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Currencies")]
        Currencies = 3,
    }

    /// <summary>
    /// None is 0, so an unset field has no sub-period. Month is 1 here but 4 in CashDateStep and 0
    /// in Periodicity, so map by name, not by number. The spelling Quater is also the wire name in
    /// its attribute.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("SubPeriod")]
    public enum SubPeriod : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Month")]
        Month = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Quater")]
        Quater = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("SixMonth")]
        SixMonth = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Year")]
        Year = 4,
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("TransactionType")]
    public enum TransactionType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Actual")]
        Actual = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("All")]
        All = 1,
    }
}

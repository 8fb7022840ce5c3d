/*
 * Byte-backed import states for bank file entries and statements, each mapped to its OData name.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea {

    /// <summary>
    /// Six entry states are numbered 0 to 5 with no gaps; New is 0 and is the default.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FileEntryImportState")]
    public enum FileEntryImportState : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("New")]
        New = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Rejected")]
        Rejected = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Imported")]
        Imported = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Validated")]
        Validated = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("RejectedOnStatementLevel")]
        RejectedOnStatementLevel = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Excluded")]
        Excluded = 5,
    }


    /// <summary>
    /// Values 0 to 4 are plain ordinals, then 8, 16, 32 and 64 are single bits. CompletelyImported
    /// is 96, the sum of ImportedBalanceControlOverridden (32) and Imported (64). Without a Flags
    /// attribute, ToString still prints the single name CompletelyImported for 96, but a bitwise
    /// test for 64 also matches 96.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FileStatementImportState")]
    public enum FileStatementImportState : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("New")]
        New = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("RejectedOnStatementLevel")]
        RejectedOnStatementLevel = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("RejectedOnEntryLevel")]
        RejectedOnEntryLevel = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Rejected")]
        Rejected = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Validated")]
        Validated = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("NotPosted")]
        NotPosted = 8,

        [global::Microsoft.OData.Client.OriginalNameAttribute("PartlyImported")]
        PartlyImported = 16,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportedBalanceControlOverridden")]
        ImportedBalanceControlOverridden = 32,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Imported")]
        Imported = 64,

        [global::Microsoft.OData.Client.OriginalNameAttribute("CompletelyImported")]
        CompletelyImported = 96,
    }
}

/*
 * Enums for correspondence setup: a flags set saying where a correspondence applies, and a single
 * choice of its type.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable {

    /// <summary>
    /// Flags with no zero member: Automatic | ManualRec is 3, and a value of 0 matches neither
    /// member and prints as "0".
    /// </summary>
    [global::System.Flags]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CorrespondenceApplicability")]
    public enum CorrespondenceApplicability : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Automatic")]
        Automatic = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ManualRec")]
        ManualRec = 2,
    }

    [global::Microsoft.OData.Client.OriginalNameAttribute("CorrespondenceType")]
    public enum CorrespondenceType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Reconciliation")]
        Reconciliation = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Generation")]
        Generation = 1,
    }
}

/*
 * Defines the byte-backed options for correspondence rules: the rule kind, and the cases where a
 * rule applies for generation or for reconciliation.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public enum CorrespondenceType : byte
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Reconciliation", ResourceType = typeof(SR))]
        Reconciliation = 0,
        [System.ComponentModel.DataAnnotations.Display(Name = "Generation", ResourceType = typeof(SR))]
        Generation = 1
    }

    /// <summary>
    /// This is a flags type, so AutomaticGen and ManualGen combine: both set gives 1 | 2 = 3. It
    /// has no named zero value.
    /// </summary>
    [System.Flags]
    public enum CorrespondenceApplicabilityGen : byte
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "AutomaticGen", ResourceType = typeof(SR))]
        AutomaticGen = 1,
        [System.ComponentModel.DataAnnotations.Display(Name = "ManualGen", ResourceType = typeof(SR))]
        ManualGen = 2
    }

    /// <summary>
    /// This is not a flags type, and None = 0 has no Display attribute, so only AutomaticRec gets a
    /// label.
    /// </summary>
    public enum CorrespondenceApplicabilityRec : byte
    {
        None = 0,
        [System.ComponentModel.DataAnnotations.Display(Name = "AutomaticRec", ResourceType = typeof(SR))]
        AutomaticRec = 1
    }
}

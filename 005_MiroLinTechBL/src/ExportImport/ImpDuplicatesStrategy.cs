namespace MiroLin.Tech.BL.ExportImport;

/// <summary>
/// Reject = 0 is the default, so duplicates are rejected unless another strategy is set.
/// </summary>
public enum ImpDuplicatesStrategy
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.ImportDuplicatesStrategyEnumReject, ResourceType = typeof(Tech.SR))]
	Reject = 0,
    
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.ImportDuplicatesStrategyEnumUpdate, ResourceType = typeof(Tech.SR))]
	Update = 1,

	/// <summary>
	/// Updates the duplicate and then halts the import.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.ImportDuplicatesStrategyEnumUpdateAndHalt, ResourceType = typeof(Tech.SR))]
	UpdateAndHalt = 2
}

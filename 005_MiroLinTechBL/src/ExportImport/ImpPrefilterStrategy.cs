namespace MiroLin.Tech.BL.ExportImport;

/// <summary>
/// Reject = 0 is the default for rows the prefilter catches.
/// </summary>
public enum ImpPrefilterStrategy
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.ImportPrefilterStrategyEnumReject, ResourceType = typeof(Tech.SR))]
	Reject = 0,
    
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.ImportPrefilterStrategyEnumImport, ResourceType = typeof(Tech.SR))]
	Import = 1,

	/// <summary>
	/// Ignore skips the row instead of rejecting it.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.ImportPrefilterStrategyEnumIgnore, ResourceType = typeof(Tech.SR))]
	Ignore = 2
}

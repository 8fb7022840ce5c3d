/*
 * Import strategy chosen for a prefilter: Reject (0, the default), Import (1) or Ignore (2), each
 * named from SR.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum ImpPrefilterStrategy
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ImportPrefilterStrategyEnumReject, ResourceType = typeof(SR))]
	Reject = 0,
    
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ImportPrefilterStrategyEnumImport, ResourceType = typeof(SR))]
	Import = 1,

	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ImportPrefilterStrategyEnumIgnore, ResourceType = typeof(SR))]
	Ignore = 2
}
